/// <summary>
/// Plain base class, not a MonoBehaviour, that records the owning player id in Init and offers
/// empty Update, FixedUpdate and LateUpdate hooks.
/// </summary>
public abstract class MonoVirtualBase
{
    protected uint _playerId;

    public uint PlayerId { get { return _playerId; } }

    public virtual void Init(uint playerId)
    {
        _playerId = playerId;
    }

    public virtual void Update()
    {

    }

    public virtual void FixedUpdate()
    {

    }

    public virtual void LateUpdate()
    {

    }
}
