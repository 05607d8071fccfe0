/*
 * Static table from each build package type to its server address and port, with a reverse lookup
 * by address.
 */
using UnityEngine;
using System.Collections.Generic;

//分包工具
public class PackageUtil
{
    //存储各个包的配置参数
    public static Dictionary<PackageType, PackageData> PackageIps = new Dictionary<PackageType, PackageData>() { 
        //外网测试包
        {PackageType.外网测试,new PackageData("203.0.113.10",10090) },
        //港澳台正式服
        {PackageType.港澳台ios_ucloud服务器,new PackageData("hk.sample.example",10090)},
        //港澳台测试服
        {PackageType.港澳台Test_ios_ucloud,new PackageData("src.sample.example",10090)},
        //基础包
        {PackageType.商务包,new PackageData("login.sample.example",10090)},
        //渠道First包
        {PackageType.渠道First包,new PackageData("t.sample.example",10089)},
        //内网包
        {PackageType.内网包,new PackageData("172.31.100.224",10090,true)},
        {PackageType.固平包,new PackageData("172.31.100.211",10090,true)}

    };

    /// <summary>
    /// Both strings must match exactly; the port is compared as the text of WebPort, so "10090"
    /// matches but "010090" does not. The first match in dictionary enumeration wins, and no match
    /// returns PackageType.外网测试.
    /// </summary>
    public static PackageType GetPackageTypeByIp(string ip, string port)
    {
        PackageType type = PackageType.外网测试;
        foreach (var item in PackageIps)
        {
            string curip = item.Value.WebIp;
            string curport = item.Value.WebPort.ToString();
            if (curip == ip && curport == port)
            {
                type = item.Key;
                break;
            }
         
        }

        return type;

    }
}
