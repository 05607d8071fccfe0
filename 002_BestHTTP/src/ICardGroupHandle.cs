/// <summary>
/// The screen that handles a click on a deck item below it (found with GetComponentInParent).
/// </summary>
public interface ICardGroupHandle
{
    void OnClick(uint cardGroupId);
}
