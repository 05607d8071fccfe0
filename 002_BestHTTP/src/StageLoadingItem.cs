/*
 * Fills one loading-screen card. OnLoad looks up the Bg, Title and Content children by name when
 * they are not assigned. SetData fills them only for rows whose prefab is StageLoading06.
 */
using System.Text.RegularExpressions;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class StageLoadingItem : UIItemBase<LoadTextConfig.loadtext> {

	public Image Bg;
	public Text Title;
	public Text Content;

	protected override void OnLoad() {
		base.OnLoad();
		if (Bg == null) {
			Bg = transform.Find("Bg").GetComponent<Image>();
		}
		if (Title == null) {
			Title = transform.Find("Title").GetComponent<Text>();
		}
		if (Content == null) {
			Content = transform.Find("Content").GetComponent<Text>();
		}
	}

	public override void SetData(LoadTextConfig.loadtext data) {
		base.SetData(data);
		if (data.prefab == "StageLoading06") {
			if (!string.IsNullOrEmpty(data.pic)) {
				Bg.sprite = UIPathDefines.GetSpriteByPath("Picture/BG/" + data.pic);
			}
			// Regex.Unescape turns escape sequences such as \n in the localized text into real
			// characters.
			Title.text = Regex.Unescape(LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.LoadTextConfig, data.id)));
			Content.text = Regex.Unescape(LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.LoadTextConfig, data.id)));
		}
	}
}
