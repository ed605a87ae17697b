/// <summary>
/// What a strengthen changed, handed from the strengthen sub-panel to the result pop-up: the two
/// attributes before and after, the silver spent and the levels. An empty attr2Name means the
/// equipment has one attribute only.
/// </summary>
public class StrengthenResultArg
{
    public string attr1Name;
    public int attr1OldValue;
    public int attr1NewValue;

    public string attr2Name;
    public int attr2OldValue;
    public int attr2NewValue;

    public int costSilver;
    public int oldEquipLv;
    public int targetEquipLv;
}
