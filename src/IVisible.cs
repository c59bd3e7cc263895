/// <summary>
/// Contract for objects that can be shown and hidden.
/// </summary>
public interface IVisible
{
    void Show();
    void Hide();
}
