/*
 * Shows one stage slot on the expedition path. SetData turns on exactly one of three state objects
 * and loads the same avatar face sprite into both head images.
 */
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class ExpeditionItem : MonoBehaviour
{
    public Image _head1;
    public Image _head2;
    AvatarConfig.avatar _avatar;
    public GameObject ob1;
    public GameObject ob2;
    public GameObject ob3;
    public GameObject award;
    public GameObject award2;

    public ExpeditionItem()
    {

    }
    //1 未开启  2 当前  3 已通过
    public void SetData(int type,int head)
    {
        // The award object is visible only in the type 2 branch. A type outside 1–3 leaves every
        // object as the previous call set it.
        if (type==1)
        {
            ob1.SetActive(true);
            ob2.SetActive(false);
            ob3.SetActive(false);
            award.SetActive(false);
            award2.SetActive(false);
        }
        else if(type==2)
        {
            ob1.SetActive(false);
            ob2.SetActive(true);
            ob3.SetActive(false);
            award.SetActive(true);
            award2.SetActive(false);
        }
        else if(type==3)
        {
            ob1.SetActive(false);
            ob2.SetActive(false);
            ob3.SetActive(true);
            award.SetActive(false);
            award2.SetActive(false);
        }
        
        // A head of 0 or less skips the lookup, so both images keep whatever sprite they last had.
        if(head>0)
        {
            _avatar = AvatarConfig.FindavatarById(head, true);
            _head1.sprite = UIPathDefines.GetSpriteByPath("Picture/Face/"+ _avatar.draw);
            _head2.sprite = UIPathDefines.GetSpriteByPath("Picture/Face/" + _avatar.draw);
        }
    }
}
