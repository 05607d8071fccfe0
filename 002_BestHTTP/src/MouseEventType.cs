/// <summary>
/// sync_MouseEvent._event, relayed to the other player; 0 is no event.
/// </summary>
public enum MouseEventType
{
    MouseDown = 1,
    MouseKeep = 2,
    MouseUp = 3,
}
