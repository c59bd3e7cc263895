/// <summary>
/// Receives each event that EventSystemCommon sends to it.
/// </summary>
public interface IEventHandler
{
    void EventHandler(IEvent gameEvent);
}
