/*
 * Shows one magic container config as a pooled icon-and-name tile. OnLoad finds the icon and name
 * children when they are not assigned and records the icon's size. SetData loads the sprite from
 * Picture/MagicConainer/{draw}, fitted to that size, and sets the name localised by id. Pool hooks
 * show the tile on spawn, and on unspawn hide its visuals, tint it white, deactivate it and detach
 * it from its parent.
 */
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class MagicContainerItem : UIItemBase<MagicContainerConfig.magiccontainer>
    ,IPoolObject
{
    public Image Icon;
    public Text Name;
    /// <summary>
    /// Icon box size from the prefab, passed to SelfAdaption for every sprite.
    /// </summary>
    private Vector2 rectSize;
    protected override void OnLoad()
    {
        base.OnLoad();
        Transform tran = this.transform;
        //���ð�ť
        if (Icon == null)
        {
            // Looks the icon up under Mask/Icon.
            Icon = base.transform.Find("Mask/Icon").GetComponent<Image>();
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
    
    /// <summary>
    /// Does not hide the visuals first, so null data leaves the previous sprite and name showing.
    /// </summary>
    public override void SetData(MagicContainerConfig.magiccontainer data)
    {
        base.SetData(data);
        if (data != null)
        {
            string path = string.Format(@"Picture/MagicConainer/{0}", data.draw);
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
    private void SetName(string name)
    {
        if (Name != null)
        {
            Name.enabled = true;
            // The key is built from the id; for example, id 7 gives "MagicContainerConfig_name_7".
            Name.text = LanguageConfig.Get(string.Format("MagicContainerConfig_name_{0}", _data.id));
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
        this.gameObject.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the visuals and resets the tint before deactivating, so a respawned tile shows nothing
    /// until SetData runs.
    /// </summary>
    public void OnUnSpawn()
    {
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
