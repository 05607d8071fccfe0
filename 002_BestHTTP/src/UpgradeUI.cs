/*
 * Shows the player's level-up results as a staggered list of rows. UpdateUI compares the recorded
 * level with the synced level, and the summoner-experience rows for both levels. Each differing
 * value becomes a SummerUpgrade of type 1 to 5. PopItem then instantiates one row per call and
 * reschedules itself through TimerManager until the list is empty. Each UpgradeItem shows its
 * label and old value, shakes, and reveals the new value when the shake ends.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using MSG;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// Holds one changed stat: Type picks the label in UpgradeItem, and Original and Current hold the
/// values before and after.
/// </summary>
public class SummerUpgrade
{
	private int type;

	private int original;

	private int current;

	public int Type
	{
		get
		{
			return type;
		}
		set
		{
			type = value;
		}
	}

	public int Original
	{
		get
		{
			return original;
		}
		set
		{
			original = value;
		}
	}

	public int Current
	{
		get
		{
			return current;
		}
		set
		{
			current = value;
		}
	}
	public SummerUpgrade(int type, int original, int current)
	{
		this.type = type;
		this.original = original;
		this.current = current;
	}

}

public class UpgradeItem:UIItemBase<SummerUpgrade>

{

	public Text Name;
	public Text OriginalTxt;
	public Text CurrentTxt;
	public GameObject DoShakeObj;

	public override void SetData(SummerUpgrade data)
	{
		base.SetData(data);
		// Types 1 to 5 follow the order UpdateUI creates them in: level, hp, max_card_num,
		// max_card_lv, max_cardteam_num. Any other type leaves Name unchanged.
		if (data.Type == 1)
		{
			Name.text = LanguageConfig.Get("A1151");
		}
		else if (data.Type == 2)
		{
			Name.text = LanguageConfig.Get("A1152");
		}
		else if(data.Type == 3)
		{
		  Name.text = LanguageConfig.Get("A1513");
		}
		else if (data.Type == 4)
		{
			Name.text = LanguageConfig.Get("A1512");

		}
		else if(data.Type == 5)
		{
			Name.text = LanguageConfig.Get("A1514");

		}
		OriginalTxt.text = data.Original + string.Empty;
		CurrentTxt.text = data.Current+string.Empty;
		// The new value stays hidden until a 1-second vertical shake of 10 units, started after
		// 0.2 seconds, completes.
		CurrentTxt.gameObject.SetActive(false);

		DoShakeObj.transform.DOShakePosition(1f, new Vector3(0f, 10f, 0f), 10, 90, false, true).SetDelay(0.2f).OnComplete(delegate
		{
			DoShakeObj.transform.DOKill();
			CurrentTxt.gameObject.SetActive(true);
		});
	}
}

public class UpgradeUI : BaseUI
{
	private int levelRecord;
	private int expRecord;
    private MSG.SyncCharMsg syncCharMsg;
	private List<SummerUpgrade> upgradeDatas = new List<SummerUpgrade>();
	private System.Action EndCallBack;
	public GameObject prefab;
	public Transform Parent;
	private SummonerExpConfig.summonerexp sumExpRecord;
	private SummonerExpConfig.summonerexp sumExp;
	private int count;
	public override void AddListener()
	{
		base.AddListener();
	}

	public override void ReleaseListner()
	{
		base.ReleaseListner();
	}

	public override void Init()
	{
		base.Init();
		EndCallBack = null;
		UpdateUI();
	}

	public override void UpdateUI()
	{
		base.UpdateUI();
		syncCharMsg = Singleton<ProxyUser>.Instance.SyncCharMsg;
		levelRecord = Singleton<ProxyUser>.Instance.LevelRecord;
		expRecord = Singleton<ProxyUser>.Instance.ExpRecord;
		sumExpRecord = SummonerExpConfig.FindsummonerexpById(levelRecord);
		sumExp = SummonerExpConfig.FindsummonerexpById(syncCharMsg.level);
		upgradeDatas.Clear();
		ToolUtils.DestroyChildren(Parent);
		// Only the level row depends on the levels alone. The stat rows also need both config
		// rows, looked up by level, so a missing row for either level skips all four.
		if (syncCharMsg.level != levelRecord)
		{
			

			SummerUpgrade level = new SummerUpgrade(1, levelRecord, syncCharMsg.level);
			upgradeDatas.Add(level);
		}

		if (sumExpRecord != null && sumExp != null && sumExpRecord.hp != sumExp.hp)
		{
			SummerUpgrade HP = new SummerUpgrade(2, sumExpRecord.hp, sumExp.hp);
			upgradeDatas.Add(HP);
		}
		if(sumExpRecord != null && sumExp!=null&&sumExpRecord.max_card_num!=sumExp.max_card_num)
		{
			SummerUpgrade max_card_num = new SummerUpgrade(3, sumExpRecord.max_card_num, sumExp.max_card_num);
			upgradeDatas.Add(max_card_num);
		}
		if(sumExpRecord != null && sumExp!=null&&sumExpRecord.max_card_lv!=sumExp.max_card_lv)
		{
			SummerUpgrade max_card_lv = new SummerUpgrade(4, sumExpRecord.max_card_lv, sumExp.max_card_lv);
			upgradeDatas.Add(max_card_lv);
		}
		if(sumExpRecord != null && sumExp!=null&&sumExpRecord.max_cardteam_num!=sumExp.max_cardteam_num)
		{
			SummerUpgrade max_cardteam_num = new SummerUpgrade(5, sumExpRecord.max_cardteam_num, sumExp.max_cardteam_num);
			upgradeDatas.Add(max_cardteam_num);
		}
		PopItem();
	}

	private void PopItem()
	{
		if (upgradeDatas != null && upgradeDatas.Count>0)
		{
			GameObject item = GameObject.Instantiate(prefab);
			item.SetActive(true);
			ToolUtils.SetParentAndReset(item.transform, Parent);
			item.transform.SetAsLastSibling();
			UpgradeItem v = item.GetComponent<UpgradeItem>();
			v.SetData(upgradeDatas[0]);
			upgradeDatas.RemoveAt(0);

			// The delay uses count before it is incremented. With four entries, row 2 is scheduled
			// 0 s after row 1, row 3 0.3 s after row 2, and row 4 0.6 s after row 3.
			TimerManager.Instance.Excute(0.3f * (count), PopItem);
			count += 1;

		}
		else
		{
			// count resets only when the list runs out, so the next UpdateUI starts again with no
			// delay.
			count = 0;
		}
	}
	public void Show(System.Action callback)
	{
		UpdateUI();
		// The callback is stored after UpdateUI runs, and Init clears it, so only Show leaves one
		// set for Invoke_Close.
		this.EndCallBack = callback;
	}

	public override void Invoke_Close()
	{
		base.Invoke_Close();
		if (null != EndCallBack)
		{
			EndCallBack();
		}
	}
}
