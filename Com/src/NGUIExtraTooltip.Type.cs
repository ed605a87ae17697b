/// <summary>
/// Indices into tooltips: the inventory tooltip is the first; the smithy's setup tips
/// (MOLStorage.setupInventoryTip) use it too.
/// </summary>
public partial class NGUIExtraTooltip
{
	public enum Type
	{
		INVENTORY = 0,
	}

	public const int SETUP_ID = (int)Type.INVENTORY;
}
