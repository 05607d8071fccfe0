/*
 * Renders one feed post from DynamicInfos and handles the actions on it. SetData stores the post
 * and poster ids and fills the common fields: likes, comments, time, delete button and name. It
 * then builds the head frame and picks a layout by d_type before showing the friend-relation
 * buttons. The link field of a post is a "~"-separated list whose pieces each layout reads by
 * position. Messenger events keep the relation buttons and the comment red mark up to date. Clicks
 * lead through ProxyDynamic, ProxyFriend, ProxyStore and the UI manager to card views, stores,
 * battle playback, likes, deletion and comments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MSG;
using UnityEngine;
using UnityEngine.UI;

public class DynamicattentionItem : UIItemBase<DynamicInfos>
{
	public Transform HeadFrameParent;
	private HeadAndFrameItem _headFrame;	
	public Text playername;
	public Text time;
	public Transform love;
	public Text commentnum;
	public Button shareTypeIcon;
	public Text titleInfo;
	public Text titlefream;
	public Image msgBg;
	public Image line;
	public Image miniline;
	public Text titlename;
	public GameObject loading;
	public GameObject CanAddBtn;
	public GameObject AddedBtn;
	public GameObject EachAddedBtn;
	public Text player1name;
	public Text playe2name;

	public Image rank1;
	public Image rank2;
	public Transform battle;
	public Image comment;
	
	/// <summary>
	/// The post id as a string; it is turned into an int with int.Parse wherever one is needed, so
	/// it must be numeric.
	/// </summary>
	private string _dynamicId;
	private List<int> _cardlist;
	/// <summary>
	/// The poster's player id; goto_ByType compares it with the local player to choose between the
	/// player's own store and another player's store.
	/// </summary>
	private string UID;
	private Image loveicon;
	/// <summary>
	/// Created once under miniline by InitCardsItem and reused; the other layouts hide it.
	/// </summary>
	private DynamicCardItem _CardItem;
	/// <summary>
	/// Built by InitCardsItem and opened by goto_ByType for card posts (d_type 1).
	/// </summary>
	private List<Card> cards;

	private int _ItemIndex = -1;

	public int ItemIndex
	{
		get
		{
			return _ItemIndex;
		}
	}

	/// <summary>
	/// Each subscription here is removed in ReleaseListener with the same handler, so the two lists
	/// must be changed together.
	/// </summary>
	protected override void AddListener()
	{
		base.AddListener();
		Messenger.AddListener<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_ADD.ToString(), OnFriendAdd);
		Messenger.AddListener<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_REMOVE.ToString(), OnFriendRemove);
		Messenger.AddListener<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_RELATION_UPDATE.ToString(), OnFriendUpdate);
		Messenger.AddListener<int>(MSG_UI.MSG_UI_RED_COMMENT_HUD.ToString(), RefreshlistRedPoint);
	}

	protected override void ReleaseListener()
	{
		base.ReleaseListener();
		Messenger.RemoveListener<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_ADD.ToString(), OnFriendAdd);
		Messenger.RemoveListener<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_REMOVE.ToString(), OnFriendRemove);
		Messenger.RemoveListener<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_RELATION_UPDATE.ToString(), OnFriendUpdate);
		Messenger.RemoveListener<int>(MSG_UI.MSG_UI_RED_COMMENT_HUD.ToString(), RefreshlistRedPoint);
	}
	
	protected override void OnLoad()
	{
		base.OnLoad();
	}
	
	
	/// <summary>
	/// The head frame item is created once and reused. When comerdata is null, it is filled with
	/// the local player's id, icon, frame and name, so the post is shown as the player's own.
	/// </summary>
	protected void _UpdateHeadFrame(DynamicInfos data)
	{
		if (_headFrame == null)
		{
			_headFrame = ToolUtils.CreateItem<HeadAndFrameItem>(HeadFrameParent.gameObject);
		}
	
		if (_headFrame != null )
		{
			CommenterData cmdt = _data.comerdata;
			if (cmdt == null)
			{
				_data.comerdata = new CommenterData();
				_data.comerdata._id = Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id;
				_data.comerdata._icon = Singleton<ProxyUser>.Instance.SyncCharMsg.icon.ToString();
				_data.comerdata._frame = Singleton<ProxyUser>.Instance.SyncCharMsg.head_frame.ToString();
				_data.comerdata._name = Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_name;
			}
			// For the local player, the current icon and frame are read from SyncCharMsg. For
			// others, the stored strings are used, and Int32.Parse needs them to be numeric.
			if (_data.comerdata._id == Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id)
			{
				_headFrame.SetData(Singleton<ProxyUser>.Instance.SyncCharMsg.icon, Singleton<ProxyUser>.Instance.SyncCharMsg.head_frame, _data.comerdata._id);
			}
			else
			{
				_headFrame.SetData(System.Int32.Parse(_data.comerdata._icon), System.Int32.Parse(_data.comerdata._frame), _data.comerdata._id);
			}
		}
	}
	
	public void Invoke_Head_Click()
	{
		if (_data != null)
		{
			FriendInfoUI.Instance.Show(int.Parse(_data.dynamicdata.player_id), false, 0);
		}
	}

	/// <summary>
	/// Later steps read _data, so base.SetData runs first. The relation buttons are updated last,
	/// after the layout for the type.
	/// </summary>
	public override void SetData(DynamicInfos data)
	{
		base.SetData(data);
		UID = data.dynamicdata.player_id;
		_dynamicId = _data.dynamicdata.id;
		InitItemBase();
		_UpdateHeadFrame(_data);
		// Types 5 and 6 both use InitTextItem, 2 uses InitBourseItem, 1 uses InitCardsItem and 3
		// uses InitBattleItem. Any other d_type keeps only the common fields.
		if (int.Parse(data.dynamicdata.d_type) == 5 || int.Parse(data.dynamicdata.d_type) == 6)
		{
			InitTextItem();
		}
		else if (int.Parse(data.dynamicdata.d_type) == 2)
		{
			InitBourseItem();
		}
		else if (int.Parse(data.dynamicdata.d_type) == 1)
		{
			InitCardsItem();
		}
		else if (int.Parse(data.dynamicdata.d_type) == 3)
		{
			InitBattleItem();
		}
		_UpdateRelation();
	}
	
	/// <summary>
	/// All three buttons are hidden first and at most one is shown. On the player's own post none
	/// is shown, but the comment icon switches to chat_icon_40 when the post id is in
	/// getredpointlist. For other posters, relation 3 shows EachAddedBtn, 1 shows AddedBtn and any
	/// other value, such as 0 or 2, shows CanAddBtn.
	/// </summary>
	private void _UpdateRelation()
	{
		if (CanAddBtn == null || AddedBtn == null || EachAddedBtn == null)
		{
			return;
		}
		CanAddBtn.gameObject.SetActive(false);
		AddedBtn.gameObject.SetActive(false);
		EachAddedBtn.gameObject.SetActive(false);
		int commentid = int.Parse(_dynamicId);
		if (_data.dynamicdata.player_id == Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id)
		{
			if (Singleton<ProxyDynamic>.Instance.getredpointlist.Contains(commentid))
			{
				if (comment != null)
				{
					comment.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_Common", "chat_icon_40");
				}
			}
		}
		else
		{
			int r = Singleton<ProxyFriend>.Instance.GetFriendRelation(int.Parse(_data.dynamicdata.player_id));
			if (r == 3)
			{
				EachAddedBtn.gameObject.SetActive(true);
			}
			else if (r == 1)
			{
				AddedBtn.gameObject.SetActive(true);
			}
			else
			{
				CanAddBtn.gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Friend events reach every listening item; each item refreshes only when the event's
	/// player_id matches its own poster.
	/// </summary>
	private void OnFriendAdd(MSG.msg_FriendData data)
	{
		if (data.player_id == int.Parse(_data.dynamicdata.player_id))
		{
			_UpdateRelation();
		}
	}
	
	private void OnFriendRemove(MSG.msg_FriendData data)
	{
		if (data.player_id == int.Parse(_data.dynamicdata.player_id))
		{
			_UpdateRelation();
		}
	}
	
	private void OnFriendUpdate(MSG.msg_FriendData data)
	{
		if (data.player_id == int.Parse(_data.dynamicdata.player_id))
		{
			_UpdateRelation();
		}
	}
    /// <summary>
    /// The red comment mark is set only on the item whose post id matches the id in the event.
    /// </summary>
    private void RefreshlistRedPoint(int dynamicId)
    {
        if (dynamicId == System.Int32.Parse(_dynamicId) && comment != null)
        {
			comment.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_Common", "chat_icon_40");
        }
    }
	public void Invoke_ClickAddFriend()
	{
		if (_data != null)
		{
			Singleton<ProxyFriend>.Instance.REQ_FellowFriend(int.Parse(_data.dynamicdata.player_id));
		}
	}
	
	public void Invoke_ClickUnAddFriend()
	{
		if (_data != null)
		{
			Singleton<ProxyFriend>.Instance.REQ_UnfellowFriend(int.Parse(_data.dynamicdata.player_id));
		}
	}

	/// <summary>
	/// Resets the parts that all layouts share. The comment icon goes back to chat_icon_39, and the
	/// card tile is hidden until InitCardsItem shows it.
	/// </summary>
	private void InitItemBase()
	{
		if ((love.Find("likenum") != null))
		{
			love.Find("likenum").GetComponent<Text>().text = _data.dynamicdata.like_num;
		}
		if (commentnum != null)
		{
			commentnum.text = _data.dynamicdata.comment_num;
		}
		loveicon = love.Find ("Icon").GetComponent<Image> ();
        if (loveicon != null)
        {
            // An is_like of 0 shows chat_icon_37; any other value shows chat_icon_36.
            int isLike = int.Parse(_data.dynamicdata.is_like);
            loveicon.sprite = isLike == 0 ? NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_Common", "chat_icon_37") :
                                          NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_Common", "chat_icon_36");
        }
        if (comment != null)
        {
			comment.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_Common", "chat_icon_39");
        }
		time.text = ToolUtils.PhpTimetransition(_data.dynamicdata.publish_time);
		GameObject mel = time.transform.Find("delete").gameObject;
		if (mel != null)
		{
			// The delete button is visible only on the player's own posts.
			mel.SetActive(_data.dynamicdata.player_id == Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
		}
		// This runs before _UpdateHeadFrame fills a missing comerdata, so a null comerdata falls
		// back to the local player's name here.
		playername.text = (_data.comerdata == null) ? Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_name : _data.comerdata._name;
		
		if (_CardItem != null)
		{
			_CardItem.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Text posts only resize the bubble and the item to fit the text.
	/// </summary>
	private void InitTextItem()
	{
		titleInfo.text = _data.dynamicdata.d_content;

		setTexthight(titleInfo);
		if (_CardItem != null)
		{
			_CardItem.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// If link is empty, the title fields keep whatever text they already had. The share icon is
	/// set to chat_icon_33 and shown either way.
	/// </summary>
	private void InitBourseItem()
	{
		battle.gameObject.SetActive(false);
		if (_data.dynamicdata.link != string.Empty)
		{
			titlefream.text = _data.dynamicdata.d_content;
			// RemoveEmptyEntries drops empty pieces, so indexes shift: "a~~b" gives ["a","b"], not
			// ["a","","b"].
			string[] sa = _data.dynamicdata.link.Split(new string[] { "~" }, StringSplitOptions.RemoveEmptyEntries);
			titlename.text = sa[0];
			titlename.gameObject.SetActive(true);
		}
		shareTypeIcon.GetComponent<Image>().sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_Common", "chat_icon_33"); 
		shareTypeIcon.gameObject.SetActive(true);
		if (_CardItem != null)
		{
			_CardItem.gameObject.SetActive(false);
		}
		setIconhight(titlefream);
	}
	/// <summary>
	/// For battle posts the link holds the playback id at [0], the two player names at [1] and [2],
	/// and optional arena ids at [3] and [4]. Each arena's tournament config rankType picks a rank
	/// sprite under Picture/BattleRecord/. For example, "p1~Ann~Bob~7" sets rank1 from arena 7 and
	/// leaves rank2 unchanged.
	/// </summary>
	private void InitBattleItem()
	{
		battle.gameObject.SetActive(true);
		titlename.gameObject.SetActive(false);
		if (_data.dynamicdata.link != string.Empty)
		{
			titlefream.text = _data.dynamicdata.d_content;
			string[] sa = _data.dynamicdata.link.Split(new string[] { "~" }, StringSplitOptions.RemoveEmptyEntries);
			string playbackID = sa[0];

			if (player1name != null)
			{
				player1name.text = sa[1];
			}
			if (playe2name != null)
			{
				playe2name.text = sa[2];
			}
			if (rank1 != null && sa.Length > 3)
			{
				int arenaId = int.Parse(sa[3]);

				var config = TournamentConfig.FindtournamentById(arenaId, true);
				if (config != null)
				{
					rank1.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + config.rankType);
				}
			}

			if (rank2 != null && sa.Length > 4)
			{
				int arenaId = int.Parse(sa[4]);

				var config = TournamentConfig.FindtournamentById(arenaId, true);
				
				if (config != null)
				{
					rank2.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + config.rankType);
				}
			}

			if (_CardItem != null)
			{
				_CardItem.gameObject.SetActive(false);
			}
		}
		shareTypeIcon.GetComponent<Image>().sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_Common", "chat_icon_41");

        shareTypeIcon.gameObject.SetActive(true);
		setIconhight(titlefream);
	}
	/// <summary>
	/// sa[1] is turned into card ids by ToolUtils.ToHexCardGroup and mapped through
	/// findCardDateByStrID, and each id is wrapped as a Card with count 1. The tile is created once
	/// under miniline and receives the list with the title from sa[0].
	/// </summary>
	private void InitCardsItem()
	{
		battle.gameObject.SetActive(false);
		titlefream.text = _data.dynamicdata.d_content;
        shareTypeIcon.GetComponent<Image>().sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_Common", "chat_icon_35");

        shareTypeIcon.gameObject.SetActive(false);
		if (_data.dynamicdata.link != string.Empty)
		{
			string[] sa = _data.dynamicdata.link.Split(new string[] { "~" }, StringSplitOptions.RemoveEmptyEntries);
			titlename.text = sa[0];
			titlename.gameObject.SetActive(true);
	        if (sa.Length > 1)
	        {
	            _cardlist = ToolUtils.ToHexCardGroup(sa[1]);
	        }
	        cards = new List<Card>();
	        List<int> tmp = Singleton<ProxyDynamic>.Instance.findCardDateByStrID(_cardlist);
	        for (int i = 0; i < tmp.Count; i++)
	        {
	            Card card = new Card(tmp[i], 1);
	            cards.Add(card);
	        }
			
			if (_CardItem == null)
			{
				_CardItem = ToolUtils.CreateItem<DynamicCardItem>(miniline.gameObject);
			}

			if (_CardItem != null)
			{
				_CardItem.InitItem(cards,titlename.text);
				_CardItem.gameObject.SetActive(true);
			}
		}
		setIconhight(titlefream);
	}
	
	/// <summary>
	/// The bubble is made 40 wider than the text and 20 taller than its preferred height. The item
	/// height starts at 148 and grows by 32 per preferred-height band: up to 30 gives 148, up to 58
	/// gives 180, up to 92 gives 212, up to 126 gives 244, and above that 276. For example, a
	/// preferred height of 70 gives an offset of 212 and puts the line at y -217.
	/// </summary>
	private float setTexthight(Text textInfo)
	{
		Vector2 sssss;
		sssss.x = textInfo.GetComponent<RectTransform>().sizeDelta.x + 40f;
		sssss.y = textInfo.preferredHeight + 20f;
		msgBg.GetComponent<RectTransform>().sizeDelta = sssss;
		RectTransform adim = gameObject.GetComponent<RectTransform>();
		float offset = 148f;
		if (textInfo.preferredHeight <= 30f)
		{
		}
		else if (textInfo.preferredHeight <= 58f)
		{
			offset += 32f;
		}
		else if (textInfo.preferredHeight <= 92f)
		{
			offset += 64f;
		}
		else if (textInfo.preferredHeight <= 126f)
		{
			offset += 96f;
		} 
		else
		{
			offset += 128f;
		}
		if (line != null)
		{
			line.transform.localPosition = new Vector3(line.transform.localPosition.x, -offset - 5f, line.transform.localPosition.z);
		}
		adim.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, offset);
		return offset;
	}
	
	/// <summary>
	/// Same height bands as setTexthight, but starting at 188. The bubble keeps its width and gets
	/// the text height plus 70. miniline sits at -offset+108 in the first band and at -offset+105
	/// in the others. For example, a preferred height of 50 gives an offset of 220, miniline at y
	/// -115 and line at y -225.
	/// </summary>
	private void setIconhight(Text textInfo)
	{
		Vector2 sssss;
		sssss.x = msgBg.GetComponent<RectTransform>().sizeDelta.x;
		sssss.y = textInfo.preferredHeight + 70f;
		msgBg.GetComponent<RectTransform>().sizeDelta = sssss;
		RectTransform adim = gameObject.GetComponent<RectTransform>();
		float offset = 188f;
		if (textInfo.preferredHeight <= 30f)
		{
			if (miniline != null)
			{
				miniline.transform.localPosition = new Vector3(miniline.transform.localPosition.x, -offset + 108f, miniline.transform.localPosition.z);
			}
		}
		else if (textInfo.preferredHeight <= 58f)
		{
			offset += 32f;
			miniline.transform.localPosition = new Vector3(miniline.transform.localPosition.x, -offset + 105f, miniline.transform.localPosition.z);
		}
		else if (textInfo.preferredHeight <= 92f)
		{
			offset += 64f;
			miniline.transform.localPosition = new Vector3(miniline.transform.localPosition.x, -offset + 105f, miniline.transform.localPosition.z);
		}
		else if (textInfo.preferredHeight <= 126f)
		{
			offset += 96f;
			miniline.transform.localPosition = new Vector3(miniline.transform.localPosition.x, -offset + 105f, miniline.transform.localPosition.z);
		} 
		else
		{
			offset += 128f;
			miniline.transform.localPosition = new Vector3(miniline.transform.localPosition.x, -offset + 105f, miniline.transform.localPosition.z);
		}
		if (line != null)
		{
			line.transform.localPosition = new Vector3(line.transform.localPosition.x, -offset - 5f, line.transform.localPosition.z);
		}
		adim.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, offset);
	}

	/// <summary>
	/// Any open CommentUI is closed before jumping to the target for the post's d_type. Type 1
	/// opens the cards only if InitCardsItem built a non-empty list. Type 2 opens a store. Type 3
	/// asks for confirmation and then plays the battle record.
	/// </summary>
	public void goto_ByType()
	{
		var comentUI = Singleton<UIManager>.Instance.GetCurUI(UIType.CommentUI) as CommentUI;
		if (comentUI != null)
		{
			comentUI.Invoke_Close ();
		}
		
		if (int.Parse(_data.dynamicdata.d_type) == 1)
		{
			if (cards != null && cards.Count > 0)
			{
                CardsShowUI.Open(cards);
			}
		}
		else if (int.Parse(_data.dynamicdata.d_type) == 2)
		{
			// The player's own post opens PersonalStoreUI directly. For another player, the shop
			// is requested from the server, and OtherStoresUI opens in the request's callback.
			if( UID == Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id)
			{
				var personalStoreUI = Singleton<UIManager>.Instance.OpenUI(UIType.PersonalStoreUI) as PersonalStoreUI;
				if (personalStoreUI != null)
				{
					personalStoreUI.ViewSelfStore();
				}
			}
			else
			{
				Singleton<ProxyStore>.Instance.MSG_OPEN_CARD_SHOP_REQ (int.Parse (UID), delegate {
					Singleton<UIManager>.Instance.OpenUI (UIType.OtherStoresUI);
				});
			}
		}
		else if (int.Parse(_data.dynamicdata.d_type) == 3)
		{
			TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.HudBattleTip, TextUtil.OK, TextUtil.Cancel, delegate() {
				string[] sa = _data.dynamicdata.link.Split(new string[] { "~" }, StringSplitOptions.RemoveEmptyEntries);
				// A record already saved under persistentDataPath/BattleRecord/ with the playback
				// id as its file name skips the download and goes straight to playback.
				if( !File.Exists(Application.persistentDataPath + "/BattleRecord/" + sa[0]))
				{
					Singleton<ProxyBattleRecord>.Instance.GetBattleDataList(sa[0], DownloadRecordCallback);
					// The waiting overlay is closed only on success in DownloadRecordCallback. A
					// failed download leaves it to the 5 second timeOut.
					WaitingUI.Instance.OpenWaitingUI(timeOut: 5f);
				}
				else
				{
					DownloadRecordCallback(true);
				}
			});
		}
	}
	
	/// <summary>
	/// The link is split again to get the playback id from sa[0]. The waiting overlay is closed
	/// before playback starts.
	/// </summary>
	private void DownloadRecordCallback( bool success)
	{
		if( !success)
		{
			return;
		}

		string[] sa = _data.dynamicdata.link.Split(new string[] { "~" }, StringSplitOptions.RemoveEmptyEntries);
		
		WaitingUI.Instance.CloseWaitingUI();
		Singleton<BattlePlaybackManager>.Instance.StartBattlePlayback( sa[0], UIType.ChatUI);
	}
	
	/// <summary>
	/// The loading object works as a busy flag: while it is active, more like taps are ignored.
	/// Nothing in this class hides it again.
	/// </summary>
	public void Invoke_fans()
	{	
		if( loading != null)
		{	
			if( loading.activeSelf)
			{
				return;
			}
			loading.SetActive(true);
		}

		Singleton<ProxyDynamic>.Instance.setlike_num ( _dynamicId );
	}

	/// <summary>
	/// The red point is cleared before the confirmation is shown, so it stays cleared even if the
	/// player cancels.
	/// </summary>
	public void Invoke_removeItem()
	{
		int dynamiccommentid = int.Parse(_dynamicId);
		Singleton<ProxyDynamic>.Instance.UnHandleRedPoint(dynamiccommentid);
		TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.DelectDynamic, TextUtil.OK, TextUtil.Cancel, _removeItem);
	}
	
	/// <summary>
	/// The delete request is skipped while a like request is still showing the loading object.
	/// </summary>
	private void _removeItem()
	{
		if( loading != null)
		{	
			if( loading.activeSelf)
			{
				return;
			}
		}

		Singleton<ProxyDynamic>.Instance.deleteDynamic( _dynamicId );
	}
	
	/// <summary>
	/// Updates only the like count, comment count and like icon from the new infos; _data is left
	/// unchanged.
	/// </summary>
	public void RefreshbyCallBack(DynamicInfos infos)
	{
		if ((love.Find("likenum") != null))
		{
			love.Find("likenum").GetComponent<Text>().text = infos.dynamicdata.like_num;
		}
		if (commentnum != null)
		{
			commentnum.text = infos.dynamicdata.comment_num;
		}
        loveicon = love.Find("Icon").GetComponent<Image>();
        if (loveicon != null)
        {
            int isLike = int.Parse(infos.dynamicdata.is_like);
            loveicon.sprite = isLike == 0 ? NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_Common", "chat_icon_37") :
                                          NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_Common", "chat_icon_36");
        }
    }

	/// <summary>
	/// The comment icon is reset to chat_icon_39 before the busy check, so the red mark clears even
	/// when the comment view does not open.
	/// </summary>
	public void Invoke_comment()
	{
		if (comment != null)
		{
			comment.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_Common", "chat_icon_39");
		}

		if (loading != null)
		{
			if (loading.activeSelf)
			{
				return;
			}
		}
        
		var commentUI = Singleton<UIManager>.Instance.OpenUI(UIType.CommentUI) as CommentUI;
		if (commentUI != null)
		{
			commentUI.Init(_data, _dynamicId);
		}
	}
}
