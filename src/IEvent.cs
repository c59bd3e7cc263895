/// <summary>
/// Marks a game event sent through EventSystemCommon.
/// </summary>
public interface IEvent
{
}
