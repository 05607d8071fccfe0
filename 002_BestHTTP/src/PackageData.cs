/*
 * Server address and port for one package type, plus a flag set for internal-network entries.
 */
using UnityEngine;

//包数据
public class PackageData
{
    public PackageData(string webIp,int webport,bool local=false)
    {
        WebIp = webIp;
        WebPort = webport;
        IsLocal = local;
    }
    //web访问ip
    public string WebIp;
    //web访问端口
    public int WebPort;

    public bool IsLocal;

}
