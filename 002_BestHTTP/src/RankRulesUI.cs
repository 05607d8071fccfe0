/*
 * Builds a list of titled rule texts. ShowRule sets the heading, clears the previous entries under
 * _parent and instantiates _item once per RankRule. Each RankRuleItem then stretches its own
 * height to fit its content text.
 */
using System.Collections.Generic;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class RankRuleItem : UIItemBase<RankRule>
{
    public Text title;
    public Text content;
    private Vector2 vect;


    protected override void AddListener()
    {
        base.AddListener();
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        // The size is captured once from the prefab, so later resizing keeps the original width
        // and never builds on an earlier height.
        vect = transform.GetComponent<RectTransform>().sizeDelta;
    }

    public override void SetData(RankRule data)
    {
        base.SetData(data);
        title.text = data.Title;
        content.text = data.Content;
        RENMERIODebuger.LogError("content: "+content.preferredHeight);
        // Height is the text's preferred height plus 63, e.g. 120 becomes 183; width stays as
        // captured in OnLoad.
        transform.GetComponent<RectTransform>().sizeDelta = new Vector2(vect.x, content.preferredHeight + 63);
    }
}

public class RankRule
{
    private string title;
    private string content;
    public RankRule(string title, string content)
    {
        this.title = title;
        this.content = content;
    }

    public string Title
    {
        get { return title; }
    }
    public string Content
    {
        get { return content; }
    }
}

public class RankRulesUI : BaseUI
{
    public Transform _parent;
    public GameObject _item;
    public Text Title;

    public override void AddListener()
    {
        base.AddListener();
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
    }

    public override void Init()
    {
        base.Init();

    }

    public void ShowRule(List<RankRule> ruleDatas, string title = "")
    {
        // An empty title falls back to the localized A1087 text; a null title is not equal to
        // string.Empty and is assigned as it is.
        if (title != string.Empty)
        {
            Title.text = title;
        }
        else
        {
            Title.text = LanguageConfig.Get("A1087");
        }

        ToolUtils.DestroyChildren(_parent);

        foreach (var v in ruleDatas)
        {
            GameObject go = GameObject.Instantiate(_item);
            ToolUtils.SetParentAndReset(go.transform, _parent);
            RankRuleItem item = go.GetComponent<RankRuleItem>();
            item.SetData(v);
        }
    }
}
