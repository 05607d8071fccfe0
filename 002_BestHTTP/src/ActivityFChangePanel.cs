/*
 * A single panel whose lifecycle overrides only forward to UISinglePanel; it declares a private
 * enum with seven-sign and fourteen-sign values.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivityFChangePanel : UISinglePanel
{
    private enum CHANGE
    {
        SEVEN_SIGN,
        FOURTEEN_SIGN,

    }

    public override void OnLoad()
    {
        base.OnLoad();
    }

    public override void Init()
    {
        base.Init();
    }

    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);
    }

    public override void ClosePanel(bool forceInit = true)
    {
        base.ClosePanel(forceInit);
    }
}
