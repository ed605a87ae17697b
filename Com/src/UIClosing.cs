/// <summary>
/// The closing effect of LoadingPanel (its own prefab layout; no code drives it).
/// </summary>
public class UIClosing : NGUIExtraSubWidget
{
}
