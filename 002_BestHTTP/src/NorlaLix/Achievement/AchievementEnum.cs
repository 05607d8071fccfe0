using System.Security.AccessControl;

namespace NorlaLix.Achievement
{
}
