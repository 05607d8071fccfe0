/*
 * Converts between dotted version strings and packed integers, two decimal digits per part, and
 * compares versions by their packed values.
 */
using UnityEngine;

public class VersionUtil
{
    public static string GetVersionStr(int version)
    {
        // 格式化新版本
        string versionStr = version.ToString();
        string lastNum = int.Parse(versionStr.Substring(versionStr.Length - 2, 2)).ToString();
        string middleNum1 =int.Parse( versionStr.Substring(versionStr.Length - 4, 2)).ToString();
        string middleNum2 =int.Parse( versionStr.Substring(versionStr.Length - 6, 2)).ToString();
        string firstNum = int.Parse(versionStr.Substring(0, 1)).ToString();

        return firstNum + "." + middleNum2 + "." + middleNum1 + "." + lastNum;
    }
    
    
    public static int GetVersionValue(string version)
    {
        if (string.IsNullOrEmpty(version))
                return 0;

        int result = 0;
        string[] versions = version.Split(new char[]{'.'});
        if(versions == null || versions.Length == 0)
            return result;
        for (int i = 0 ; i < versions.Length; i++)
        {
            result += int.Parse(versions[i]) * (int)Mathf.Pow(100, versions.Length - 1 - i);
        }
        return result;
    }

    /// <summary>
    /// 返回version是否大于target
    /// </summary>
    public static bool BiggerVersion(string version, string target, bool equal = false)
    {
        if (equal)
        {
            return GetVersionValue(version) >= GetVersionValue(target) ? true : false;
        }
        return GetVersionValue(version) > GetVersionValue(target) ? true : false;
    }
}
