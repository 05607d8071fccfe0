/*
 * Displays the announcement cached in ProxyAnnoucement and shows the root only once one is
 * available. Init clears the view and tries the cache at once. GET_ANNOUCEMENT_SUCCESS runs
 * GetCallback again when the announcement arrives later. Scrolling and the arrow hint turn on only
 * when the text is taller than LimiteHeight.
 */
using MSG;
using UnityEngine;
using UnityEngine.UI;

public class AnnouncementUI : BaseUI
{
    public Text Title;
    public Text Content;
    public Transform Arrows;
    public float LimiteHeight;
    public ScrollRect Sroll;
    public Transform RootTrans;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_LOGIN.GET_ANNOUCEMENT_SUCCESS.ToString(), GetCallback);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_LOGIN.GET_ANNOUCEMENT_SUCCESS.ToString(), GetCallback);
    }

    public override void Init()
    {
        base.Init();
        RootTrans.gameObject.SetActive(false);
        Content.text = string.Empty;
        Content.transform.localPosition = Vector3.zero;
        GetCallback();
    }


    public override void OnLoad()
    {
        base.OnLoad();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }


    //运营公告
    public void GetCallback()
    {
        Annoucement annoucement = Singleton<ProxyAnnoucement>.Instance.Annstr;
        if (annoucement == null)
        {
            // With no announcement yet, the root stays hidden until the success message calls this
            // again.
            return;
        }
        Title.text = annoucement.title;
        Content.text = annoucement.content;
        RootTrans.gameObject.SetActive(true);
        // preferredHeight is read after the new text is set, so the check measures this
        // announcement.
        if (Content.preferredHeight > LimiteHeight)
        {
            Sroll.enabled = true;
            Arrows.gameObject.SetActive(true);
        }
        else
        {
            Sroll.enabled = false;
            Arrows.gameObject.SetActive(false);
        }
    }

    public void Invoke_ScrollView(Vector2 ver)
    {
        // The arrows stay visible while the vertical normalized position is above 0.05, that is,
        // before the view reaches the bottom.
        Arrows.gameObject.SetActive(ver.y > 0.05f);
    }

    public void Invoke_OnClick()
    {
        Vector3 pos = Content.transform.position;
        // Moves the content's world y to LimiteHeight and keeps x and z.
        Content.transform.position = new Vector3(pos.x, LimiteHeight, pos.z);
    }
}
