/// <summary>
/// The screen that handles a click on a card item below it (found with GetComponentInParent).
/// </summary>
public interface ICardHandle
{
    void OnClick(Card card, bool once);
}
