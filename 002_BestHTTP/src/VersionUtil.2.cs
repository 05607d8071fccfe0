/*
 * Compares version strings by mapping each one to a single number and comparing those numbers.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

public class VersionUtil
{
	/// <summary>
	/// 指定大小使用指定的比较方式比较
	/// </summary>
	/// <param name="clientVersion"></param>
	/// <param name="serverVersion"></param>
	/// <param name="larger">true 使用大于，false使用大于等于</param>
	/// <returns></returns>
	public static bool BiggerVersion(float clientVersion, float serverVersion, bool larger)
	{
		if (larger)
		{
			return clientVersion > serverVersion;
		}

		return clientVersion >= serverVersion;
	}

	/// <summary>
	/// 指定大小使用指定的比较方式比较
	/// </summary>
	/// <param name="client"></param>
	/// <param name="server"></param>
	/// <param name="larger">true 使用大于，false使用大于等于</param>
	/// <returns></returns>
	public static bool BiggerVersion(string client, string server, bool larger)
	{
		// Both strings go through GetVersionValue, so a version with no x.y.z part counts as 0 and
		// ranks the same as 0.0.0.
		float clientVersion = GetVersionValue(client);
		float serverVersion = GetVersionValue(server);
		
		return BiggerVersion(clientVersion, serverVersion, larger);
	}

	public static float GetVersionValue(string str)
	{
		// Takes the first x.y.z group anywhere in the string and weights the parts by 10,000,000,
		// 100,000 and 1; for example, 1.2.3 gives 10,200,003.
		Regex reg = new Regex(@"(\d+)\.(\d+)\.(\d+)");
		Match m = reg.Match(str);
		if (!m.Success)
		{
			return 0;
		}
		string[] versionInfo = m.Groups[0].Value.Split('.');
        float[] versions = new float[3];
		for (int i = 0; i < 3; i++)
		{
			versions[i] = float.Parse(versionInfo[i]);
		}

		return versions[0] * 10000000 + versions[1] * 100000 + versions[2];
	}
}
