/*
 * Fills one side of the versus screen from a PlayerVSData. The match_group's tournament config
 * gives the rank icon and text, player_skin gives both figure sprites, and a head-and-frame item
 * is created once under headParent. The level text and the colour dots follow. Missing configs
 * fall back to fixed sprites, with "-" for the rank. ShowPoint unpacks cards_colour into at most
 * four coloured dot images.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using NorlaLix;

public class VSPlayerPanel : UISinglePanel
{
	public Image SkinImg;

	public Image Skin2Img;

	public Transform headParent;

    public Text NameTxt;

	public Image RankLvImg;

    public Text RankLvText;
	
	public Text Lv;

	public Image[] ColorImgs;

	MSG.PlayerVSData _playerData;
	HeadAndFrameItem headAndframeItem;

	public void SetData(MSG.PlayerVSData playerData)
	{
		this._playerData = playerData;
		UpdateUI();
	}

	public override void UpdateUI()
	{
		NameTxt.text = this._playerData.player_name;
        // match_group and player_skin are turned into config ids through ToString and int.Parse.
        TournamentConfig.tournament tour = TournamentConfig.FindtournamentById(int.Parse(this._playerData.match_group.ToString()));
        if (tour != null)
        {
            RankLvImg.sprite = UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + tour.rankType);
            RankLvImg.SetNativeSize();
            RankLvText.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.TournamentConfig, tour.id));
        }
        else
        {
            RankLvImg.sprite = UIPathDefines.GetSpriteByPath("Picture/BattleRecord/1");
            RankLvImg.SetNativeSize();
            RankLvText.text = "-";
        }
		SummonerFigureConfig.summonerfigure summonerFigureConfig = SummonerFigureConfig.FindsummonerfigureById(int.Parse(this._playerData.player_skin.ToString()));
		if (summonerFigureConfig != null)
		{
            SkinImg.sprite = UIPathDefines.GetSpriteByPath("Picture/Figure/" + summonerFigureConfig.ico);
            Skin2Img.sprite = UIPathDefines.GetSpriteByPath("Picture/Figure/" + summonerFigureConfig.ico);
            SkinImg.SetNativeSize();
            Skin2Img.SetNativeSize();
		}
		else
		{
            SkinImg.sprite = UIPathDefines.GetSpriteByPath("Picture/Figure/image10001");
            Skin2Img.sprite = UIPathDefines.GetSpriteByPath("Picture/Figure/image10001");
            SkinImg.SetNativeSize();
            Skin2Img.SetNativeSize();
		}

        if (headAndframeItem == null)
        {
            headAndframeItem =
                ToolUtils.CreateItem<HeadAndFrameItem>(headParent.gameObject, string.Empty);
        }

        if (headAndframeItem != null)
		{
            headAndframeItem.SetData((int)this._playerData.player_head, (int)this._playerData.head_frame,
                this._playerData.player_id.ToString());
		}
        Lv.text = "Lv." + this._playerData.player_lv;
        ShowPoint();
    }
    
	private void ShowPoint()
	{
		if (ColorImgs.Length == 0)
		{
			return;
		}
		//清除背景颜色
		for (int i = 0; i < ColorImgs.Length; i++)
		{
			ColorImgs[i].gameObject.SetActive(false);
		}
		// index counts dots across all colours. The inner loop breaks once index passes 3, so at
		// most four dots show and ColorImgs needs four entries to show them all.
		int index = 0;

		Dictionary<int, int> colorDic = new Dictionary<int, int>();
		for (int i = 0; i < 5; i++)
		{
			// cards_colour holds five 5-bit slots, with slot i starting at bit i*5 (shift binds
			// looser than multiplication). In each slot, bits 0-1 give the dot count and bits 2-4
			// the colour. Example: a slot value of 6 (binary 00110) gives a count of 2 and colour
			// 1.
			Int32 cull = (Int32)(_playerData.cards_colour) >> i * 5;
			Int32 acc = (cull & 0x3); //取低2位
			Int32 kind = (cull & 0x1C); //取低5位
			Int32 color = kind >> 2;

			// Colour 0 marks an empty slot. For a repeated colour, the first slot's count is kept.
			if (!colorDic.ContainsKey(color) && color != 0)
			{
				colorDic.Add(color, acc);
			}
		}

		//重新排序 1-5
		Dictionary<int, int> d = colorDic.OrderBy(o => o.Key).ToDictionary(p => p.Key, o => o.Value);
		// Dots are laid out colour by colour from 1 to 5, so lower colours take the first images.
		// With count 3 for colour 1 and 2 for colour 2, images 0-2 show colour 1, image 3 shows
		// colour 2, and the fifth dot is dropped.
		for (int i = 1; i <= 5; i++)
		{
			//判断字典是否含有该卡牌类型的卡牌数据
			if (d.ContainsKey(i))
			{
				RENMERIODebuger.Log("VSUI：颜色：" + i + " 色点数：" + d[i], string.Empty);
				for (int k = 0; k < d[i]; k++)
				{
					RENMERIODebuger.Log(index);
					if (index > 3)
					{
						break;
					}
					ColorImgs[index].gameObject.SetActive(true);
					ColorImgs[index].sprite = UIPathDefines.GetSpriteByPath("Atlas_CardBoard", string.Format("icon_color_{0}", i));

					index++;//无论有无都自增
				}

			}
		}
	}

}
