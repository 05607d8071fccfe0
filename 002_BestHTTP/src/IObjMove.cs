/// <summary>
/// 物体移动 (implemented by ObjMove).
/// </summary>
public interface IObjMove
{
}
