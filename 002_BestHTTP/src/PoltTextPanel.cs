/// <summary>
/// 剧情中的文本
/// </summary>
public class PoltTextPanel : UISinglePanel
{
    public PoltTextItem Item;

    public override void Init()
    {
        base.Init();
        this.gameObject.SetActive(false);
        // Clears text left from an earlier story so the first Draw does not append to it.
        Item.Recycle();
    }

    public override void ClosePanel(bool forceInit = true)
    {
        base.ClosePanel(forceInit);
        Item.Recycle();
    }

    public void Draw(PoltTextArg arg)
    {
        // Each Draw appends to the text of this one Item.
        Item.SetData(arg);
    }
}
