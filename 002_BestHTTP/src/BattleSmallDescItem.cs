/*
 * Small battle description entry, 54 units high, that shows either the ZiYuanZhanLing or the
 * KaDianZhanLing title and image and mirrors its layout by which player it belongs to.
 */
using TMPro;
using UnityEngine;

public class BattleSmallDescItem : BattleDescItem
{
    public GameObject ImgZiYuanZhanLing;
    public GameObject ImgKaDianZhanLing;
    public GameObject IconRoot;
    public GameObject TitleRoot;

    public override void Init(BattleDescSidePanel manager)
    {
        // Name, height and level type are assigned before base.Init is called.
        name = "BattleSmallDescItem";
        Height = 54;
        _battleDescLevelType = BattleDescLevelType.Small;

        base.Init(manager);
    }

    public override void Show(uint playerId, int index, BattleDescType battleDescType, int cardId = 0, int cardLv = 0, int skillId = 0, float liveTime = 2.0F)
    {
        base.Show(playerId, index, battleDescType, cardId, cardLv, skillId, liveTime);

        // Title and icon swap sides by owner: for the local player the title sits at x 40 and the
        // icon at -197, for the opponent at -40 and 197; y and z are kept.
        TitleRoot.transform.localPosition = new Vector3((Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id == playerId ? 40 : -40), TitleTxt.transform.localPosition.y, TitleTxt.transform.localPosition.z);
        IconRoot.transform.localPosition = new Vector3((Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id == playerId ? -197 : 197), IconRoot.transform.localPosition.y, IconRoot.transform.localPosition.z);

        UpdateUI();
    }

    public void UpdateUI()
    {
        base.UpdateUI();

        // Only ZiYuanZhanLing selects the first variant; every other description type shows the
        // KaDianZhanLing text and image.
        if (_battleDescType == BattleDescType.ZiYuanZhanLing)
        {
            TitleTxt.text = TextUtil.Desc_ZiYuanZhanLing;
            ImgZiYuanZhanLing.SetActive(true);
            ImgKaDianZhanLing.SetActive(false);
        }
        else
        {
            TitleTxt.text = TextUtil.Desc_KaDianZhanLing;
            ImgZiYuanZhanLing.SetActive(false);
            ImgKaDianZhanLing.SetActive(true);
        }
    }
}
