/*
 * Fills a player row with the name, a tournament rank icon and rank text, plus up to three colour
 * pips decoded from the player's packed card colour value.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PlayerNameItem : MonoBehaviour{

    public Image _rankImg;
    public Text _rankTxt;
    public Text _playerTxt;
    public Image[] _colors;


    public void SetData(MSG.PlayerVSData playerData)
    {

        _playerTxt.text = playerData.player_name;

        // Rank sprite and text are set only when the group maps to a tournament entry; otherwise
        // the previous ones remain.
        TournamentConfig.tournament dtournament = TournamentConfig.FindtournamentById((int)playerData.match_group, false);
        if (dtournament!=null)
        {
            _rankImg.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + string.Format("icon_c_{0}", dtournament.rankType));
            _rankTxt.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.TournamentConfig, dtournament.id));
        }

        ShowPoint(playerData);
    }

    void ShowPoint(MSG.PlayerVSData playerData)
    {
        if(_colors.Length>0)
        {
            for (int i = 0; i < _colors.Length; i++)
            {
                _colors[i].gameObject.SetActive(false);
            }
            var ddCurrint = 0;
            var dd = new Dictionary<int, int>();
            for (int i = 0; i < 5; i++)
            {
                // The value holds five 5-bit groups, with bits 0-1 giving a count (0-3) and bits
                // 2-4 a colour (0-7). A group value of 14 gives count 2 and colour 3. Colour 0 is
                // skipped, and the first group with a given colour wins.
                var tp = (int)playerData.cards_colour >> (i * 5);
                int number = tp & 3;
                int c = tp & 28;
                int color = c >> 2;
                if (!dd.ContainsKey(color) && color != 0)
                {
                    dd.Add(color, number);
                }
            }
            var ss = dd.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);

            // Colours 1 to 5 are shown in ascending order, each repeated by its count, stopping
            // after three pips. For example, colour 2 twice and colour 1 twice show 1, 1, 2.
            for (int i = 1; i <= 5; i++)
            {
                if (ss.ContainsKey(i))
                {
                    for (int j = 0; j < ss[i]; j++)
                    {
                        if (ddCurrint > 2)
                        {
                            break;
                        }
                        _colors[ddCurrint].gameObject.SetActive(true);
                        _colors[ddCurrint].sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_CardBoard", string.Format("icon_color_{0}", i));
                        ddCurrint++;
                    }
                }
            }
        }
    }
   

}
