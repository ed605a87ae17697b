/// <summary>
/// Indices of the three text layers (txtLayers) of an icon button, top to bottom.
/// </summary>
public partial class NGUIExtraIconButton
{
	public static class TextLayer
	{
		public const int TOP = 0;
		public const int MIDDLE = 1;
		public const int BOTTOM = 2;
	}
}
