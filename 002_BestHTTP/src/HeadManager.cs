/*
 * Caches player head icons as sprites keyed by player id and downloads missing ones one at a time.
 * GetIcon broadcasts at once when the sprite is cached and otherwise queues the id. StartDownload
 * takes the next id only while the download helper is idle, and DownloadCallback turns the bytes
 * into a sprite and starts the next download whether or not this one succeeded. AddIcon stores or
 * replaces the sprite and broadcasts the head update message with the player id, so listeners can
 * then read it through GetIconSprite. PostIcon uploads a local file under the same Head path.
 */
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using UnityEngine;

public class HeadManager : Singleton<HeadManager>
{
	/// <summary>
	/// Id of the download in progress; only one download runs at a time, so the callback can read
	/// it safely as the current one.
	/// </summary>
	private string _curPlayerId;

	DownloadHelper _downloadHelper = new DownloadHelper();

	Queue<string> idQueue = new Queue<string>();
	Dictionary<string, Sprite> headDic = new Dictionary<string, Sprite>();

	public override void Init()
	{
		base.Init();
		_downloadHelper.Init();
	}

	public void GetIcon(string playerId)
	{
		//如果已经有了，直接广播
		if (headDic.ContainsKey(playerId))
		{
			Messenger.Broadcast<string>(MSG_HEAD.UPDATE.ToString(), playerId);
			return;
		}

		// An id requested again before its download finishes is queued a second time, because only
		// the cache is checked.
		idQueue.Enqueue(playerId);
		StartDownload();
	}

	public Sprite GetIconSprite(string playerId)
	{
		return (headDic.ContainsKey(playerId)) ? headDic[playerId] : null;
	}

	public void AddIcon(string playerId,byte[] datas,int width = 128,int height = 128)
	{
		if (string.IsNullOrEmpty(playerId))
		{
			RENMERIODebuger.LogALNOZO("玩家id为空");
			return;
		}

		if (datas == null || datas.Length <= 0)
		{
			RENMERIODebuger.LogALNOZO("头像数据为空");
			return;
		}

		
		// Width and height are only starting values: LoadImage resizes the texture to the decoded
		// image.
		Texture2D texture = new Texture2D(width, height);
		texture.LoadImage(datas);
		
		AddIcon(playerId,texture);
	}

	public void AddIcon(string playerId, Texture2D texture)
	{
		if (string.IsNullOrEmpty(playerId))
		{
			RENMERIODebuger.LogALNOZO("玩家id为空");
			return;
		}

		if (texture == null)
		{
			RENMERIODebuger.LogALNOZO("头像贴图为空");
			return;
		}

		
		// The sprite covers the whole texture with a centred pivot.
		Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height),new Vector2(0.5f, 0.5f));
		if (headDic.ContainsKey(playerId))
		{
			headDic[playerId] = sprite;
		}
		else
		{
			headDic.Add(playerId, sprite);
		}

		Messenger.Broadcast<string>(MSG_HEAD.UPDATE.ToString(), playerId);
	}

	private void StartDownload()
	{
		//下载中或者队列中没有待下载的玩家，则不进行
		if (_downloadHelper.Using || idQueue.Count <= 0)
		{
			return;
		}

		_curPlayerId = idQueue.Dequeue();
		// The URL is the upload address with the upload script name removed, plus an optional
		// Test/ folder, Head/ and the icon file name; for id 42 with no test path it ends in
		// Head/42.png.
		string url = GameConfigInfo.Instance.PostHeadWebIp().Replace("upload_head_icon.php",string.Empty) + (GameConfigInfo.Instance.TestCDNPath ? "Test/":string.Empty) + "Head/" + HeadUtil.GetIconStr(_curPlayerId);
		_downloadHelper.StartDownload("下载头像：" + _curPlayerId, url, 0, DownloadCallback, false);
	}

	private void DownloadCallback(bool result,byte[] datas)
	{
		bool ok = result && datas != null && datas.Length > 0;
		if (ok)
		{
			RENMERIODebuger.LogALNOZO("下载头像成功, " + _curPlayerId);
			AddIcon(_curPlayerId, datas);
			StartDownload();
		}
		else
		{
			RENMERIODebuger.LogALNOZO("下载头像失败");
			// A failed id is neither retried nor cached, so a later GetIcon call queues it again.
			StartDownload();
		}
	}

	public void PostIcon(string fileName)
	{
		string path = Application.persistentDataPath + "/" + fileName;
		// Needs a logged-in player, since it reads the login uid and the player data. The file is
		// read from persistentDataPath.
		ToolUtils.PostFile(GameConfigInfo.Instance.PostHeadWebIp(),path,(GameConfigInfo.Instance.TestCDNPath ? "Test/":string.Empty) + "Head/" + fileName,PostFileFinish,Singleton<ProxyLogin>.Instance.LoginMsg.uid,Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
	}

	private void PostFileFinish(HTTPRequest originalRequest, HTTPResponse response)
	{
		bool result = ToolUtils.CheckSucess(response);
		if (result)
		{
			TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip,TextUtil.PostIconSucess);
		}
		else
		{
			TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.PostIconFail);
		}
	}
}
