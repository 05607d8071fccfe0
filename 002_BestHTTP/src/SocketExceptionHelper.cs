/// <summary>
/// Reports the first socket exception raised while active to GameSocketManager as a lost
/// connection, and ignores later ones until Start or a successful reconnect clears the latch. While
/// inactive, each reported exception is dropped and the latch is reset, and a failed reconnect
/// changes nothing.
/// </summary>
public class SocketExceptionHelper
{
    private GameSocketType _gameSocketType;
    private SOCKET_EXCEPTION _socketException;
    private bool Using;

    public SocketExceptionHelper(GameSocketType gameSocketType)
    {
        _gameSocketType = gameSocketType;
    }

    public void Start()
    {
        Using = true;
        _socketException = SOCKET_EXCEPTION.NONE;
    }

    public void Stop()
    {
        Using = false;
    }

    public void HandleException(SOCKET_EXCEPTION socketException)
    {
        if (!Using)
        {
            //传统一个异常处理就行了
            _socketException = SOCKET_EXCEPTION.NONE;
            return;
        }
        if (_socketException != SOCKET_EXCEPTION.NONE)
        {
            return;
        }
        _socketException = socketException;
        Singleton<GameSocketManager>.Instance.OnServerNoConnected(_gameSocketType);
    }

    public void OnReconnectSuccess(object obj)
    {
        _socketException = SOCKET_EXCEPTION.NONE;
    }

    public void OnReconnectFail(object obj)
    {
        
    }
}
