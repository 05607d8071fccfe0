/*
 * Shows one summoner figure config as a pooled icon-and-name tile. OnLoad finds the icon under
 * Mask/Icon and the Name child when they are not assigned, and records the icon's size. SetData
 * hides both, loads the sprite from Picture/Figure/{ico}_1 fitted to that size, and sets the name
 * localised by id. Pool hooks show the tile on spawn, and on unspawn hide its visuals, tint it
 * white, deactivate it and detach it from its parent.
 */
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;


public class SummonerFigureItem : UIItemBase<SummonerFigureConfig.summonerfigure>
    , IPoolObject
{
    public Image Icon;
    public Text Name;
    /// <summary>
    /// Icon box size taken in OnLoad and passed to SelfAdaption for every sprite.
    /// </summary>
    private Vector2 rectSize;
    protected override void OnLoad()
    {
        base.OnLoad();
        //��ȡ��ťSlider
        Transform tran = this.transform;
        if (Icon == null)
        {
            Icon = tran.Find("Mask/Icon").GetComponent<Image>();
        }
        if (Icon != null)
        {
            rectSize = Icon.rectTransform.sizeDelta;
            Icon.gameObject.SetActive(true);
        }
        if (Name == null)
        {
            var temp = tran.Find("Name");
            if (temp != null)
            {
                Name = temp.GetComponent<Text>();
            }
        }
        if (Name != null)
        {
            Name.gameObject.SetActive(true);
        }
    }


    public override void SetData(SummonerFigureConfig.summonerfigure data)
    {
        base.SetData(data);
        // Hides icon and name first, so null data leaves the tile blank.
        ResetUI();
        if (data != null)
        {
            // The path appends "_1" to the ico value; for example, ico "f2" gives
            // "Picture/Figure/f2_1".
            string path = string.Format(@"Picture/Figure/{0}_1", data.ico);
            Sprite _sp = UIPathDefines.GetSpriteByPath(path);
            SetIcon(_sp);
            SetName(data.name);
        }
    }

    /// <summary>
    /// ����ͼƬ
    /// </summary>
    private void SetIcon(Sprite sprite)
    {
        if (Icon != null)
        {
            Icon.enabled = true;
            Icon.sprite = sprite;
            ToolUtils.SelfAdaption(Icon, rectSize.x, rectSize.y);
        }
    }

    /// <summary>
    /// ���÷�������
    /// </summary>
    private void SetName(string val)
    {
        if (Name != null)
        {
            Name.enabled = true;
            // The key is built from the id; for example, id 4 gives "SummonerFigureConfig_name_4".
            Name.text = LanguageConfig.Get(string.Format("SummonerFigureConfig_name_{0}", _data.id));
        }
    }

    private void ResetUI()
    {
        if (Icon != null)
        {
            Icon.enabled = false;
        }

        if (Name != null)
        {
            Name.enabled = false;
        }
    }

    #region ������ �����ӿ�
    public POOLOBJ_TYPE PoolType { get; set; }
    public void OnSpawn()
    {
        this.gameObject.SetActive(true);
    }

    public void OnUnSpawn()
    {
        // Reset comes before deactivation and detaching, so a respawned tile stays blank until
        // SetData.
        ResetUI();
        ToolUtils.SetColor(this.gameObject, ToolUtils.UIWhiteColor);
        this.gameObject.SetActive(false);
        this.transform.SetParent(null);
    }

    public void OnClear()
    {
    }

    /// <summary>
    /// Touch, click and hold hooks do nothing, and this OnClick always returns true.
    /// </summary>
    public bool OnClick(bool reallyClick = true, uint playerId = 0)
    {
        return true;
    }

    public void OnTouch(uint playerId)
    {
    }

    public void OnClick(uint playerId)
    {
    }

    public void OnHold(uint playerId)
    {
    }

    /// <summary>
    /// The pool's name maps to the Unity object's name.
    /// </summary>
    string IPoolObject.name { get => base.name; set => base.name=value; }
    #endregion

}
