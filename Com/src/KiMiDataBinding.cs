using UnityEngine;

/// <summary>
/// Keeps the format string of a data-bound label; NGUIExtraMan translates a _("...") format when
/// it localises a widget, as it does for NGUIExtraAnimNumLabel.
/// </summary>
public class KiMiDataBinding : MonoBehaviour
{
	public string formatString = string.Empty;
}
