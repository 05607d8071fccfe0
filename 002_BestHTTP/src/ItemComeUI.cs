/*
 * Item detail popup. Instance returns the open ItemComeUI, or opens one. Show stores the item,
 * sets up to two source buttons from its config, fills the name and description, and places the
 * panel next to the pointer: above it if the panel fits below top, otherwise below it if that
 * stays above bottom, otherwise at the origin. Invoke_Come navigates to the first source, and
 * Invoke_Destory may open a purchase-count dialog for the item's shop entry. Both close the popup,
 * which also resets its position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class ItemComeUI : BaseUI
{
    public RectTransform RootRectTrans;

    public Text Title;

    public GameObject Comebtn1;
    public TextMeshProUGUI ComeName1;
    public GameObject Comebtn2;
    public TextMeshProUGUI ComeName2;
    public Text Content;

    [Header("手指大小")]
    public int FingerSize = 50;

    private ItemModel _data;
    private string model1;
    private string model2;

    // 屏幕边界值
    private float left;
    /// <summary>
    /// The bounds are set in OnLoad to a fixed ±640 by ±360 local area. Show only compares against
    /// top and bottom.
    /// </summary>
    private float right;
    private float top;
    private float bottom;

    public static ItemComeUI Instance
    {
        get
        {
            var ui = UIManager.Instance.GetCurUI(UIType.ItemComeUI) as ItemComeUI;
            if (ui == null)
            {
                ui = UIManager.Instance.OpenUI(UIType.ItemComeUI) as ItemComeUI;
            }
            if (ui == null)
            {
                // If opening also fails, the error is logged and null is returned, so callers must
                // be ready for null.
                RENMERIODebuger.LogError("代码错误，界面没有正常打开");
            }
            return ui;
        }
    }
    public override void OnLoad()
    {
        base.OnLoad();
        // 计算屏幕边界值
        var scaleValue = ToolUtils.GetScreenScaleValue();
        left = -640;
        right = 640;
        top = 360;
        bottom = -360;
    }

    public override void Init()
    {
        base.Init();

    }

    public void Show(ItemModel data)
    {
        _data = data;
        CheckCome();
        Title.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.ItemConfig, data.Config.id));
        Content.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.ItemConfig, data.Config.id, true));

        // 获取屏幕坐标
        Vector2 mousePos;
        
        // An overlay canvas converts the pointer with a null camera; other render modes need the
        // canvas's world camera to map screen space into Root.
        if (Canvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(Root as RectTransform, Input.mousePosition, null, out mousePos);
        }
        else
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(Root as RectTransform, Input.mousePosition, Canvas.worldCamera, out mousePos);
        }
        
        RENMERIODebuger.LogALNOZO("pos : " + mousePos);

        // 进行边缘检测    依次检测 上下 记录回弹Vector
        Vector3 retval = Vector3.zero;
        // retval starts at zero, so the upward check always runs, and zero afterwards means no
        // placement was found. For example, with pointer y 100, FingerSize 50 and panel height
        // 200, the top edge reaches 350, which is below top 360, so the panel goes to y 150.
        if (retval == Vector3.zero)
        {
            // 上检测
            var itemUp = new Vector3(mousePos.x, mousePos.y + FingerSize, 0);
            RENMERIODebuger.LogALNOZO($"上检测,手指坐标:{itemUp}, size:{RootRectTrans.sizeDelta}, 顶部:{top}");
            if (itemUp.y + RootRectTrans.sizeDelta.y < top)
            {
                retval = itemUp;
            }
        }

        if (retval == Vector3.zero)
        {
            // 下检测
            var itemDown = new Vector3(mousePos.x, mousePos.y - FingerSize - RootRectTrans.sizeDelta.y, 0);
            RENMERIODebuger.LogALNOZO($"下检测,手指坐标:{itemDown}, size:{RootRectTrans.sizeDelta}, 底部:{bottom}");
            if (itemDown.y > bottom)
            {
                retval = itemDown;
            }
        }

        RootRectTrans.anchoredPosition3D = retval;
    }

    public void CheckCome()
    {
        // Each source string is split on ';'. Part 0 is a language key for the button label, and
        // part 1 is the navigation target. A null or empty string, or one without ';', hides the
        // button.
        string[] comes1 = !string.IsNullOrEmpty(_data.Config.item_come1) ? _data.Config.item_come1.Split(new[] { ';' }) : null;
        if (comes1 == null || comes1.Length < 2)
        {
            Comebtn1.gameObject.SetActive(false);
        }
        else
        {
            model1 = comes1[1];
            string languageID = comes1[0];
            ComeName1.text = LanguageConfig.Get(languageID);

            Comebtn1.gameObject.SetActive(true);
        }

        string[] comes2 = !string.IsNullOrEmpty(_data.Config.item_come2) ? _data.Config.item_come2.Split(new[] { ';' }) : null;
        if (comes2 == null || comes2.Length < 2)
        {
            Comebtn2.gameObject.SetActive(false);
        }
        else
        {
            model2 = comes2[1];
            string languageID = comes2[0];
            ComeName2.text = LanguageConfig.Get(languageID);

            Comebtn2.gameObject.SetActive(true);
        }
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
        // Resetting the position means the next Show starts from zero, whether or not a placement
        // is found.
        RootRectTrans.anchoredPosition3D = Vector3.zero;
    }

    public void Invoke_Come()
    {
        GoTo(model1);
        Invoke_Close();
    }

    public void Invoke_Destory()
    {
        // Only when the item's type maps to a shop entry and the user does not already own that
        // entry's item does the count dialog open. The popup closes in every case.
        var shop = ShopHelper.GetShopConfig(_data.Type);
        if (shop != null)
        {
            var have = Singleton<ProxyUser>.Instance.IsHaveItem(ShopHelper.GetItemId(shop));
            if (!have)
            {
                ChoicesNumberUI.Create(shop);
            }
        }
        Invoke_Close();
    }
}
