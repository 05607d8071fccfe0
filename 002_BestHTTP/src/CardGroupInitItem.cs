/*
 * A button cell holding one starting card group id, whose Invoke_Choice sends that id to ProxyCard
 * as the chosen initial group, but only for ids above 0.
 */
using UnityEngine;
using UnityEngine.UI;
using MSG;

public class CardGroupInitItem : UIItemBase<int>
{

    protected override void Init()
    {
        base.Init();

    }


    public override void SetData(int data)
    {
        base.SetData(data);
    }

    public void Invoke_Choice()
    {
        if (_data > 0)
        {
            Singleton<ProxyCard>.Instance.MSG_SELECT_INIT_CARD_GROUP(_data);
        }

    }

}
