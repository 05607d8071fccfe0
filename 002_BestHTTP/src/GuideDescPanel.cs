/*
 * Shows a guide tooltip next to a highlighted UI element (GuideFlag) and reports clicks back
 * through Messenger. Show lifts the flag out of its own canvas onto BaseUI's transform at the same
 * screen spot, optionally scales it, then lays out the text, images and panel offset. Hide puts
 * the flag back and closes the panel. The arrow is placed one frame later in Update. A mouse-up
 * anywhere broadcasts CLICK_GUIDE_DESC_PANEL unless a delay-one-round message has arrived since
 * the last click.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideDescPanel : UISinglePanel
{
    public RectTransform ArrowRoot;
    public RectTransform Arrow;
    public RectTransform Root;
    public Text Txt;
    public RectTransform BackgroundImg;
    public RectTransform ClickTrans;
    public Image Img1;
    public Image Img2;
    /// <summary>
    /// Gap in UI units between the background edge and the arrow root; all four directions use it.
    /// </summary>
    private float _offset = 43;
    private GuideBattleDescInfo _info;
    /// <summary>
    /// Parent, anchored position and scale captured in Show so Hide can restore the flag.
    /// </summary>
    private Transform _oldParent;
    private Vector3 _oldLocalPos;
    private Vector3 _oldScale;
    private bool _show = false;
    public float HeightOff = 20;
    public float WidthOff = 20;
    public Canvas Canvas;
    /// <summary>
    /// While true, mouse-ups are ignored. Invoke_Click and Hide clear it.
    /// </summary>
    private bool _delayOneRound = false;
    private bool _needUpdateArrow = false;
    public override void Init()
    {
        base.Init();
        _needUpdateArrow = false;
        _show = false;
        _delayOneRound = false;
        ClickTrans.gameObject.SetActive(true);
        Img1.gameObject.SetActive(false);
        Img2.gameObject.SetActive(false);
    }
    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_UI.MSG_UI_GUIDE_ON_DELAY_ONE_ROUND.ToString(),OnDelayOneRound);
    }
    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_UI.MSG_UI_GUIDE_ON_DELAY_ONE_ROUND.ToString(), OnDelayOneRound);
    }
    public bool DelayOneRound
    {
        get { return _delayOneRound; }
        set { _delayOneRound = value; }
    }
    /// <summary>
    /// Also hides ClickTrans, so nothing on screen invites a click during the delayed round.
    /// </summary>
    void OnDelayOneRound()
    {
        DelayOneRound = true;
        ClickTrans.gameObject.SetActive(false);
    }
    public void Show(GuideBattleDescInfo info)
    {
        _show = true;
        _info = info;
        // The flag is moved only if it exists and has a parent; otherwise the panel opens without
        // reparenting.
        if(_info.GuideFlag!=null && _info.GuideFlag.transform.parent)
        {
            //重设到gui层
            _oldParent = _info.GuideFlag.transform.parent;
            _oldLocalPos = (_info.GuideFlag.transform as RectTransform).anchoredPosition3D;
            // A canvas with no world camera, as in screen-space overlay, falls back to Camera.main
            // for the projection.
            Camera flagCamera = ToolUtils.GetCanvas(_info.GuideFlag.transform).worldCamera;
            if (flagCamera == null)
            {
                flagCamera = Camera.main;
            }
            Vector2 screenPoint = flagCamera.WorldToScreenPoint(_info.GuideFlag.transform.position);
            //换底
            Vector3 wordPos;
            // Turns the flag's screen point back into a world point on BaseUI's canvas, so after
            // reparenting it appears where it was.
            RectTransformUtility.ScreenPointToWorldPointInRectangle(BaseUI.Canvas.transform as RectTransform, screenPoint, BaseUI.Canvas.worldCamera, out wordPos);
            _info.GuideFlag.gameObject.SetActive(false);
            _info.GuideFlag.transform.SetParent(BaseUI.transform);
            _info.GuideFlag.transform.position = wordPos;
            _info.GuideFlag.gameObject.SetActive(true);
            // A GuideFlagScale of 0 means keep the current scale. Any other value becomes a
            // uniform scale, and the old scale is stored for Hide.
            if(_info.GuideFlagScale!=0)
            {
                //放大
                _oldScale = _info.GuideFlag.transform.localScale;
                _info.GuideFlag.transform.localScale = new Vector3(_info.GuideFlagScale, _info.GuideFlagScale, _info.GuideFlagScale);
            }
        }
        _updateUI();
        OpenPanel(true);
    }

    public void Hide()
    {
        _show = false;
        // The flag returns to its old parent only if Show actually moved it. The scale is restored
        // under the same nonzero-scale rule Show used.
        if (_oldParent != null && _info.GuideFlag!=null)
        {
            _info.GuideFlag.transform.SetParent(_oldParent);
            (_info.GuideFlag.transform as RectTransform).anchoredPosition3D = _oldLocalPos;
        }
        if (_info.GuideFlagScale != 0 && _info.GuideFlag!=null)
        {
            _info.GuideFlag.transform.localScale = _oldScale;
        }
        DelayOneRound = false;
        ClosePanel(true);
    }
    void _updateUI()
    {
        // Each "^" in the content becomes a line break.
        Txt.text = _info.Content.Replace("^", "\n");
        _needUpdateArrow = true;
        ArrowRoot.gameObject.SetActive(false);
        if (_info.GuideFlag!=null)
        {
            // With a flag, the panel is centred on the flag's world position; without one, it sits
            // at the canvas origin.
            transform.position = _info.GuideFlag.transform.position;
        }
        else
        {
            (transform as RectTransform).anchoredPosition3D = Vector3.zero;
        }
        Root.localScale = new Vector3(_info.PanelScale, _info.PanelScale, _info.PanelScale);
        Root.anchoredPosition3D = new Vector3(_info.PanelOffset.x,_info.PanelOffset.y,0);
        _setImgDisplay(_info.ImgInfo1,Img1);
        _setImgDisplay(_info.ImgInfo2,Img2);

    }
    public override void Update()
    {
        base.Update();
        if(_needUpdateArrow)
        {
            ArrowRoot.gameObject.SetActive(true);
            _updateArrowDisplay(_info.ArrowPosStr);
            _needUpdateArrow = false;
        }
        // Any left-button release while shown counts as a click, not only one on the panel.
        if(_show && Input.GetMouseButtonUp(0))
        {
            if(!DelayOneRound)
            {
                Invoke_Click();
            }
        }
    }

    /// <summary>
    /// An empty image name hides the image. Otherwise the sprite is loaded from the
    /// language-specific guide folder at native size, placed at info.Pos and scaled uniformly.
    /// </summary>
    void _setImgDisplay(GuideBattleDescImgInfo info, Image img)
    {
        if(string.IsNullOrEmpty(info.ImgName))
        {
            img.gameObject.SetActive(false);
        }
        else
        {
            img.gameObject.SetActive(true);
            img.sprite = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadSprite(ToolUtils.GetPathByLanguage("Picture/Guide/") + info.ImgName);
            img.SetNativeSize();
            (img.transform as RectTransform).anchoredPosition = info.Pos;
            img.transform.localScale = new Vector3(info.Scale,info.Scale,info.Scale);
        }
    }
    /// <summary>
    /// Example with a 400x200 background: "up" gives (200, 43) at -90°, "down" (200, -243) at 90°,
    /// "left" (-43, -100) at 0° and "right" (443, -100) at 180°. "none" hides it, and any other
    /// string leaves the last position and rotation as they were.
    /// </summary>
    void _updateArrowDisplay(string str)
    {
        if(str == "none")
        {
            ArrowRoot.gameObject.SetActive(false);
            return;
        }
        ArrowRoot.gameObject.SetActive(true);
        if (str == "up")
        {
            ArrowRoot.anchoredPosition = new Vector2(BackgroundImg.sizeDelta.x/2, _offset );
            Arrow.localEulerAngles = new Vector3(0, 0, -90);
        }
        if(str =="down")
        {
            ArrowRoot.anchoredPosition = new Vector2(BackgroundImg.sizeDelta.x / 2,  -BackgroundImg.sizeDelta.y- _offset);
            Arrow.localEulerAngles = new Vector3(0, 0, 90);
        }
        if(str =="left")
        {
            ArrowRoot.anchoredPosition = new Vector2(-_offset, -BackgroundImg.sizeDelta.y / 2);
            Arrow.localEulerAngles = new Vector3(0,0,0);
        }
        if(str =="right")
        {
            ArrowRoot.anchoredPosition = new Vector2(BackgroundImg.sizeDelta.x + _offset, -BackgroundImg.sizeDelta.y / 2);
            Arrow.localEulerAngles = new Vector3(0, 0, 180);
        }
    }
    /// <summary>
    /// Builds a sample info for each of L, J, K and H, one per arrow direction with its own scale
    /// or offset, and shows it.
    /// </summary>
    void _test()
    {
        if(Input.GetKeyDown(KeyCode.L))
        {
            GuideBattleDescInfo info = new GuideBattleDescInfo();
            info.ArrowPosStr = "up";
            info.PanelScale = 0.8f;
            info.Content = "此处为职业标，不同职业的功能不一样，\n比如说如果是弓兵，则是个远程。";
            Show(info);
        }
        else if (Input.GetKeyDown(KeyCode.J))
        {
            GuideBattleDescInfo info = new GuideBattleDescInfo();
            info.ArrowPosStr = "down";
            info.PanelScale = 1.2f;
            info.Content = "此处为职业标，不同职业的功能不一样，\n比如说如果是弓兵，则是个远程。";
            Show(info);
        }
        else if (Input.GetKeyDown(KeyCode.K))
        {
            GuideBattleDescInfo info = new GuideBattleDescInfo();
            info.ArrowPosStr = "left";
            info.PanelOffset = new Vector2(50, 50);
            info.Content = "此处为职业标，不同职样，\n比如说如是个远程。";
            Show(info);
        }
        else if (Input.GetKeyDown(KeyCode.H))
        {
            GuideBattleDescInfo info = new GuideBattleDescInfo();
            info.ArrowPosStr = "right";
            info.PanelOffset = new Vector2(-45, 50);
            info.Content = "此处为职业标，不同职业的功能不一XXXXX样，\n比如说如果是弓兵，则是个远程。";
            Show(info);
        }
    }
    #region 触发事件
    public void Invoke_Click()
    {
        // Clears the delay before broadcasting, so the next mouse-up counts again.
        DelayOneRound = false;
        Messenger.Broadcast(MSG_UI.CLICK_GUIDE_DESC_PANEL.ToString());
    }
    #endregion
}
