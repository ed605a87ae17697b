/*
 * Creates name panels under one anchor and registers itself on Util.gameMan as the nameboard
 * panel. createNamePanel clones either the inspector template or a NamePanel prefab loaded from
 * Resources by resName. It parents the clone under rootTr with its local transform reset, then
 * calls setup so the clone starts following its target.
 */
using UnityEngine;
using MoeOfLegends;

public sealed class NameboardPanel : NGUIExtraWidget
{
    public NamePanel namePanelTemplate;

    private Transform rootTr;

    public NameboardPanel()
    {
    }

    public NamePanel createNamePanel(Transform traceTr, Vector2 offset, string name = "panel_name", string resName = null)
    {
        var template = namePanelTemplate;

        // A non-empty resName overrides the inspector template; if the load yields no NamePanel,
        // the method returns null.
        if (!string.IsNullOrEmpty(resName)) {
            template = Resources.Load(resName, typeof(NamePanel)) as NamePanel;
        }

        if (template != null) {
            var panel = Instantiate(template) as NamePanel;
            panel.name = name;
            panel.CachedTr.parent = rootTr;
            panel.CachedTr.localPosition = Vector3.zero;
            panel.CachedTr.localRotation = Quaternion.identity;
            panel.CachedTr.localScale = Vector3.one;
            panel.setup(traceTr, offset);
            return panel;
        }

        return null;
    }

    protected override void initialize()
    {
        base.initialize();
        // Registered during initialize so other code can reach this panel through Util.gameMan.
        Util.gameMan.nameboardPanel = this;
        if (rootTr == null) {
            // Name panels are parented under this child; the bone name is used as it stands.
            rootTr = Util.getChildBone(CachedTr, "ancher_center");
        }
        if (namePanelTemplate == null) {
            Debug.LogError("You must set name panel template.");
        }
    }
}
