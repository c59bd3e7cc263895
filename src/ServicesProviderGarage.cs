/// <summary>
/// Services of the garage scene: the common ones.
/// </summary>
public class ServicesProviderGarage : ServicesProviderCommon
{
}
