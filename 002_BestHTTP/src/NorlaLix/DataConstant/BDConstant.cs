namespace NorlaLix.DataConstant
{
}
