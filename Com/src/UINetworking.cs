/// <summary>
/// The network-wait mark of LoadingPanel (its own prefab layout; no code drives it).
/// </summary>
public class UINetworking : NGUIExtraSubWidget
{
}
