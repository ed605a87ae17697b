using UnityEngine;

/// <summary>
/// A clickable link in a chat line: linkText holds "type|value" (for example "player|Name"). A tap
/// hands the link's object to the nearest ChatLinkReceiver above it, which acts on the link.
/// </summary>
public class NGUILinkText : MonoBehaviour
{
	public string linkText = string.Empty;

	private void OnClick()
	{
		ChatLinkReceiver receiver = GetComponentInParent<ChatLinkReceiver>();
		if (receiver != null)
		{
			receiver.onLinkClicked(gameObject);
		}
	}
}
