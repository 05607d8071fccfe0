/*
 * Shows the figure picture and the names of the summoner figure, card back and pedestal, for the
 * player or for a viewed player. Each id comes from SyncCharMsg or from msg_LookPlayerData.
 */
using MSG;
using NorlaLix;
using UnityEngine.UI;

/// <summary>
/// 形象速查: the summoner figure, card back and pedestal the player (or the viewed player) uses.
/// </summary>
public class FigurePanel : UISinglePanel
{
    public Image FigureImage;
    public Text FigureName;
    public Text CardBackName;
    public Text PedestalName;
    public Button ChangeBtn;

    public void SetData(PersonDataType perType, msg_LookPlayerData friendData)
    {
        // A null friendData counts as self, so friendData's fields are read only when it is set.
        bool self = perType == PersonDataType.ViewOwnInformation || friendData == null;
        SyncCharMsg syncChar = Singleton<ProxyUser>.Instance.SyncCharMsg;
        int skin = self ? syncChar.skin : friendData.player_skin;
        SummonerFigureConfig.summonerfigure figure = SummonerFigureConfig.FindsummonerfigureById(skin, false);
        // With no figure row for the skin, the old sprite stays, while the three names below are
        // still updated.
        if (figure != null)
        {
            FigureImage.sprite = UIPathDefines.GetSpriteByPath("Picture/Figure/" + figure.ico);
        }
        FigureName.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.SummonerFigureConfig, skin));
        CardBackName.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CardBackConfig, self ? syncChar.card_background : friendData.card_back));
        PedestalName.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.PedestalConfig, self ? syncChar.pedestal : friendData.pedestal));
        // Only one's own looks can be changed.
        ChangeBtn.gameObject.SetActive(self);
    }
}
