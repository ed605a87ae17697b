/// <summary>
/// The group of the full-screen function panels: opening one closes the other panels of the
/// group, and while one is open the main camera is blanked.
/// </summary>
public partial class NGUIExtraWidget
{
	public const string FUNCTION_WIDGET_NAME = "FunctionWidget";
}
