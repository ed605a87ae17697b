/// <summary>
/// DialogueInfo.leftOrRight: the speaker's side; 0 is left, any other value right.
/// </summary>
public sealed partial class GuideDialoguePanel
{
	public enum InfoDir
	{
		LEFT = 0,
	}
}
