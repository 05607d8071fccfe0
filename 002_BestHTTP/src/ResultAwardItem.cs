//奖励显示
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using NorlaLix;

/// <summary>
/// Reward tile that shows the icon and count held by a ResultFirstAward.
/// </summary>
public class ResultAwardItem : UIItemBase<ResultFirstAward>
{
	//图标
	public Image Ico;
    public TMPro.TextMeshProUGUI Num;

	public override void SetData (ResultFirstAward data)
	{
		base.SetData (data);

		Ico.sprite = data.Path;
		// Adding string.Empty turns the integer count into display text.
		Num.text = data.Num + string.Empty;
	}
}

/// <summary>
/// Built from a parameter config entry: its value becomes the count, id 157 selects an icon from
/// the common atlas, and any other id uses a prop icon.
/// </summary>
public class ResultFirstAward
{
	private int num;

	private Sprite path;

	public ResultFirstAward(ParameterConfig.parameter parameter)
	{
		// A null parameter leaves the count at 0 and the sprite null.
		if (parameter != null) 
		{
			num = parameter.value;
			if (parameter.id == 157) 
			{
				path = UIPathDefines.GetSpriteByPath ("Atlas_Common", "icon_c_8");
			} 
			else 
			{
				path = UIPathDefines.GetSpriteByPath ("Atlas_Prop", "Prop_1");
			}
		}
	}

	public int Num
	{
		get
		{
			return num;
		}
	}

	public Sprite Path
	{
		get
		{
			return path;
		}
	}
}
