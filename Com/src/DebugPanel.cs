using UnityEngine;
using MoeOfLegends;

/// <summary>
/// The debug overlay; like the managers it registers itself in Util (Util.debugPanel) while it
/// exists.
/// </summary>
public class DebugPanel : MonoBehaviour
{
	private void Awake()
	{
		Util.debugPanel = this;
	}

	private void OnDestroy()
	{
		if (Util.debugPanel == this)
		{
			Util.debugPanel = null;
		}
	}
}
