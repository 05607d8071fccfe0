/*
 * Builds the loading screen shown before a stage. OnLoad collects the type 1 loading texts. Init
 * runs UpdateUI, which uses the current stage's loading_id or else a random collected entry,
 * instantiates that entry's prefab under BgParent and fills it when it is a StageLoading06 card.
 * Closing by clicking the mask stays blocked until the entry's min_time timer fires.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageLoadingUI : BaseUI {

	public GameObject BgParent;

	public Image Bg;
	public Text Title;
	public Text Content;
	/// <summary>
	/// Appended to in OnLoad by GetRandLoadingText and read only in the random branch of UpdateUI.
	/// </summary>
	private List<LoadTextConfig.loadtext> _loadTxtList = new List<LoadTextConfig.loadtext>();

	public override void AddListener() {
		base.AddListener();
	}

	public override void ReleaseListner() {
		base.ReleaseListner();
	}

	public override void Init() {
		base.Init();
		UpdateUI();
	}

	public override void OnLoad() {
		base.OnLoad();
		GetRandLoadingText();
	}

	public override void UpdateUI() {
		base.UpdateUI();
		CanCloseWhenClickMask = false;
		BattleStageConfig.battlestage conf = BattleStageConfig.FindbattlestageById((int)Singleton<ProxyStage>.Instance.StageLvId);
		if (conf != null) {
			// A positive loading_id selects a specific entry. If that entry is missing, the
			// background is left unchanged and the mask close stays blocked.
			if (conf.loading_id > 0) {
				LoadTextConfig.loadtext loadData = LoadTextConfig.FindloadtextById(conf.loading_id);
				if (loadData != null) {
					ToolUtils.DestroyChildren(BgParent.transform);
					GameObject stageLoadingItem = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/" + loadData.prefab);
					GameObject item = ToolUtils.AddChild(BgParent, stageLoadingItem);
					if (loadData.prefab == "StageLoading06") {
						StageLoadingItem stageItem = item.GetComponent<StageLoadingItem>();
						stageItem.SetData(loadData);
					}
					TimerManager.Instance.Excute(loadData.min_time, () => {
						CanCloseWhenClickMask = true;
					});
				}

			} else {
				// Random.Range with ints excludes the upper bound, so the index runs from 0 to
				// Count - 1. This branch needs at least one type 1 entry.
				int randdata = UnityEngine.Random.Range(0, _loadTxtList.Count);
				ToolUtils.DestroyChildren(BgParent.transform);
				GameObject stageLoadingItem = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/" + _loadTxtList[randdata].prefab);
				GameObject item = ToolUtils.AddChild(BgParent, stageLoadingItem);
				if (_loadTxtList[randdata].prefab == "StageLoading06") {
					StageLoadingItem stageItem = item.GetComponent<StageLoadingItem>();
					stageItem.SetData(_loadTxtList[randdata]);
				}
				TimerManager.Instance.Excute(_loadTxtList[randdata].min_time, () => {
					CanCloseWhenClickMask = true;
				});

			}

		}
	}

	private void GetRandLoadingText() {
		var loadtxts = LoadTextConfig.GetDict();
		foreach (var key in loadtxts.Values) {
			if (key.type == 1) {
				_loadTxtList.Add(key);
			}
		}
	}
}
