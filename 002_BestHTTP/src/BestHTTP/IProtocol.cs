/*
 * Contract for a protocol object: a closed flag and an event handling step.
 */
namespace BestHTTP
{
    public interface IProtocol
    {
        bool IsClosed { get; }
        void HandleEvents();
    }
}
