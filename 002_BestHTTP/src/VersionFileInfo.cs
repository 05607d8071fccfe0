/// <summary>
/// 资源版本信息
/// 版本/文件名/文件版本/大小
/// 1.0.0/Resource/Prefab/GameObject.ab/1.0.1/123123/aerae32523
/// </summary>
public class VersionFileInfo
{
    /// <summary>
    /// 文件路径
    /// </summary>
    public string Path;

    /// <summary>
    /// 版本
    /// </summary>
    public string Version;

    /// <summary>
    /// 大小
    /// </summary>
    public int Size;
    
    /// <summary>
    /// MD5值
    /// </summary>
    public string MD5;
}
