/*
 * Builds a head icon file name by appending .png to a player id, using the logged-in player when
 * no id is given.
 */
using UnityEngine;

public static class HeadUtil
{
	public static string GetIconStr()
	{
		return GetIconStr(Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
	}

	public static string GetIconStr(string id)
	{
		return id + ".png";
	}
}
