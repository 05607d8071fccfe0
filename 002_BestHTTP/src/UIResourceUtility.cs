using UnityEngine;
using NorlaLix;

/// <summary>
/// UI专门资源加载工具
/// </summary>
public class UIResourceUtility
{
	/// <summary>
	/// 根据卡牌类型获取类型的读取Sprite
	/// </summary>
	/// <returns>The card kind sprite by kind.</returns>
	/// <param name="kindValue">Kind value.</param>
	public static  Sprite GetCardKindSpriteByKind(int kindValue, bool smallIcon = false)
	{
		// A kind of 0 or less falls back to the class-4 icon. For example, kind 2 with smallIcon
		// gives "icon_class_2_small".
		string path = "icon_class_4";
		if (kindValue > 0)
		{
			path = "icon_class_" + kindValue;
		}
		if (smallIcon)
		{
			path += "_small";
		}
		return UIPathDefines.GetSpriteByPath("Atlas_CharacterUICtrl", path);
	}
}
