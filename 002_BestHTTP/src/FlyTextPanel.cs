/*
 * Listens for the fly-text message and spawns a floating HP number above the given hero. Positive
 * values get a plus sign and green, negative ones red, and zero is ignored. The text is placed by
 * projecting the hero's world position through the main camera to the screen and into the UIRoot
 * rectangle. It is then lifted 90 units, enlarged, flown off and destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FlyTextPanel : UISinglePanel
{
    
    GameObject heroObj;
    public override void Init()
    {
        base.Init();

        UpdateUI();
    }

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<int,GameObject>(MSG_UI.MSG_UI_FLYTEXT.ToString(), ShowBattleFlyText);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<int, GameObject>(MSG_UI.MSG_UI_FLYTEXT.ToString(), ShowBattleFlyText);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }


    private void ShowBattleFlyText(int addHP,GameObject heroobj) {
        if (addHP == 0)
            return;

        // Kept in a field because UIToWorldPosition reads the hero from here, not from its
        // argument.
        heroObj = heroobj;

        string val = addHP.ToString();

        if(addHP>=0)
            val = "+" + addHP;

        TextMeshProUGUI tmp= ToolUtils.CreateFlyText(transform, val);

        // The UIRoot-local point is converted back into a world position so it can be assigned to
        // the text's transform.
        tmp.transform.position = UnitySingleton<UIRoot>.Instance.transform.TransformPoint(UIToWorldPosition(tmp.gameObject));

        tmp.transform.localPosition = tmp.transform.localPosition
            + new Vector3(0, 90, 0);
        tmp.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

        if (addHP >= 0)
        {
            tmp.color = Color.green;
        }
        else
        {
            tmp.color = new Color(255f/255f, 55f/255f, 48f/255f, 255f/255f);
        }

        ToolUtils.FlyTo(tmp,()=> {
            GameObject.Destroy(tmp.gameObject);
        },1);
    }

    private Vector3 UIToWorldPosition(GameObject currentObj) {


        Vector2 result;

        RectTransform transRoot = UnitySingleton<UIRoot>.Instance.transform as RectTransform;

        Vector2 screenWorld = Camera.main.WorldToScreenPoint(heroObj.transform.position);

        RectTransformUtility.ScreenPointToLocalPointInRectangle(transRoot, screenWorld, UnitySingleton<UIRoot>.Instance.UICamera, out result);

        return result;
    }
    
		
}
