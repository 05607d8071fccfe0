/*
 * Opens a UI by type and returns it, or closes one with optional flags.
 */
using UnityEngine;

public interface IUIManager
{
    BaseUI OpenUI(UIType uiType);

    void CloseUI(UIType uiType, bool noNeedPanelEffect = false, bool forceDestroy = false);
}
