/*
 * Scroll-view cell that passes each non-null Mail on to its nested MailItem, which does the
 * drawing.
 */
using UnityEngine;
using NorlaLix;

public class MailGridItem : UIItemBase<Mail>
{
    public MailItem MailItem;

    public override void SetData(Mail data)
    {
        base.SetData(data);
        if (data != null)
        {
            MailItem.SetData(data);
        }
    }
}
