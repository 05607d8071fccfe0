/*
 * One toggle in the study-stage level list, showing passed and locked state and a looping hand
 * effect, and announcing the selected level when it is switched on. OnLoad must run before
 * SetData, because it caches the text colour, creates the effect and subscribes the toggle. Every
 * SetData ends by running Invoke_Toggle, whose MSG_STAGE_SELECT_LEVEL broadcast is handled by
 * StageStudyUI.
 */
using UnityEngine;
using UnityEngine.UI;
public class StageStudyLevelItem : UIItemBase<StageLevel>
{
    public Toggle Toggle;
    public GameObject PassObj;

    [Header("nomal状态下图")]
    public Image NormalIcon;

    [Header("nomal状态下文本")]
    public Text NormalText;

    public Color TextGrayColor = new Color(0.506666672f, 0.506666672f, 0.506666672f);

    /// <summary>
    /// The text colour from the prefab, restored when the level is not locked.
    /// </summary>
    private Color textBackColor;

    private GameObject fxObj;

    protected override void OnLoad()
    {
        base.OnLoad();
        textBackColor = NormalText.color;
        GameObject original = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/Fx/fx_UI_icon_hand_loop", true, false);
        fxObj = ToolUtils.AddChild(base.gameObject, original);
        Toggle.onValueChanged.AddListener(Invoke_Toggle);
    }

    public override void SetData(StageLevel data)
    {
        base.SetData(data);
        // A passed level stays selected only if ProxyStage reports it as the last stage level.
        bool isOn = data.CurLevel == data.Config.id;
        if (data.IsPass())
        {
            isOn = Singleton<ProxyStage>.Instance.IsLastStageLevel(data.Config.id);
        }
        Toggle.isOn = isOn;
        PassObj.SetActive(data.IsPass());
        bool flag = data.IsLock();
        Toggle.interactable = !flag;
        NormalIcon.color = (flag ? ToolUtils.UIGrayColor : ToolUtils.UIWhiteColor);
        NormalText.color = (flag ? TextGrayColor : textBackColor);
        // Called directly because Toggle raises onValueChanged only when the value changes;
        // otherwise an unchanged isOn would leave the effect and broadcast stale.
        Invoke_Toggle(Toggle.isOn);
    }

    /// <summary>
    /// When off, the hand effect marks this item only if it is the current level. When on, the
    /// effect hides and the level's config id is broadcast.
    /// </summary>
    public void Invoke_Toggle(bool isOn)
    {
        if (!isOn)
        {
            fxObj.SetActive(base.Data.CurLevel == base.Data.Config.id);
        }
        else
        {
            fxObj.SetActive(false);
            Messenger.Broadcast<int>(MSG_STAGE.MSG_STAGE_SELECT_LEVEL.ToString(), base.Data.Config.id);
        }
    }
}
