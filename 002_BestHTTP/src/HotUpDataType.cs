/*
 * Data shapes for an md5 manifest: the global version line, one entry per file with its path, md5
 * and size in bytes, and the whole manifest with its files keyed by path.
 */
using UnityEngine;
using System.Collections.Generic;


//MD5 中Global信息
public class HotVersionGlobalInfo
{
    public string version;
    public string versionName;
    public string md5;
    public int md5Size;
}

//MD5中每个文件信息
public class HotFileMD5Info
{
    public string path;
    public string md5;
    public int size;
}

//MD5信息
public class HotVersionMD5Info
{
    //第一行
    public HotVersionGlobalInfo versionInfo;

    //其余文件信息
    public Dictionary<string, HotFileMD5Info> lst = new Dictionary<string, HotFileMD5Info>();
}
