/*
 * Shows floating combat text such as skill names, damage, parry, crits and heals above a tracked
 * transform. Each create method spawns a "panel_num" prefab from the "num" pool and parents it
 * under rootTr. It then resets the local transform, sets the text and gradient colours, and
 * configures the DamageText animation. Last, it calls setup with the tracked transform and offset.
 * The two heal methods fall back to loading the prefab from Resources when the pool is missing;
 * the other methods only log an error. initialize must run before any create call, because it
 * registers this panel with the game manager and resolves rootTr.
 */
using UnityEngine;
using PathologicalGames;
using MoeOfLegends;

public sealed class NumboardPanel:NGUIExtraWidget
{
    /// <summary>
    /// Parent for every spawned number panel, found once in initialize as the "ancher_center"
    /// child; until then it is null and spawned panels get no anchor parent.
    /// </summary>
    private Transform rootTr;

    public NumboardPanel ()
    {
    }

    /// <summary>
    /// 创建技能名字板
    /// </summary>
    /// <param name="traceTr">creat num pane with this transform</param>
    /// <param name="offset">display point offset</param>
    public void createSkillNamePanel (Transform traceTr, Vector2 offset, string name, float time = 2f)
    {
        // The pool lookup is by name, so a scene without a "num" pool shows no skill name and only
        // logs an error.
        if (PoolManager.Pools.ContainsKey("num")) {
            NumPanel numPanel = PoolManager.Pools ["num"].Spawn ("panel_num").GetComponent<NumPanel> ();
            // Re-parenting a pooled instance keeps its old local values, so position, rotation and
            // scale are reset right after to sit exactly on the anchor before setup applies the
            // offset.
            numPanel.CachedTr.parent = rootTr;
            numPanel.CachedTr.localPosition = Vector3.zero;
            numPanel.CachedTr.localRotation = Quaternion.identity;
            numPanel.CachedTr.localScale = Vector3.one;
            numPanel.setText (name);
            numPanel.textLab.fontSize = 40;
            numPanel.textLab.gradientTop = new Color32 (250, 249, 28, 255);
            numPanel.textLab.gradientBottom = new Color32 (248, 96, 0, 255);
            numPanel.textLab.effectColor = new Color32 (66, 15, 4, 255);
            // Passing null to setText2 clears the second line, so a reused panel does not keep a
            // label such as the one set by createCritParryDamageNumPanel.
            numPanel.setText2 (null);
            numPanel.showBackground (false);
            numPanel.DamageText.fontSize = 40;
            // Skill names use the centred POW animation; the caller's time (2 seconds by default)
            // sets how long it plays, while every other method here fixes it at 1.5.
            numPanel.DamageText.animStyle = ParrotDamageText.AnimationStyle.AS_POW;
            numPanel.DamageText.horizDir = ParrotAnimationStyle.HorizontalDirection.HD_CENTER;
            numPanel.DamageText.size = 100;
            numPanel.DamageText.time = time;
            // Every tweener on the panel is forced to a 1 second duration, whatever the pooled
            // instance had before.
            foreach (var item in numPanel.UITweeners) {
                item.duration = 1f;
            }
            // setup runs last, after all text and animation fields are set, so the panel starts
            // from its final configuration while following traceTr.
            numPanel.setup (traceTr, true, offset);
        } else {
            Debug.LogError ("Can't find \"num\" pool.");
        }
        
    }

    /// <summary>
    /// 创建伤害数字板
    /// </summary>
    /// <param name="traceTr">creat num pane with this transform</param>
    /// <param name="offset">display point offset</param>
    public void createDamageNumPanel (Transform traceTr, Vector2 offset, long num, bool isRight)
    {
        if (PoolManager.Pools.ContainsKey("num")) {
            NumPanel numPanel = PoolManager.Pools ["num"].Spawn ("panel_num").GetComponent<NumPanel> ();
            numPanel.CachedTr.parent = rootTr;
            numPanel.CachedTr.localPosition = Vector3.zero;
            numPanel.CachedTr.localRotation = Quaternion.identity;
            numPanel.CachedTr.localScale = Vector3.one;
            // The amount is printed after a literal minus sign, e.g. num 250 gives "-250".
            numPanel.setText (string.Format ("-{0}", num));
            numPanel.textLab.fontSize = 40;
            numPanel.textLab.gradientTop = new Color32 (250, 129, 0, 255);
            numPanel.textLab.gradientBottom = new Color32 (244, 10, 10, 255);
            numPanel.textLab.effectColor = new Color32 (47, 12, 12, 255);
            numPanel.setText2 (null);
            numPanel.showBackground (false);
            numPanel.DamageText.fontSize = 40;
            numPanel.DamageText.animStyle = ParrotDamageText.AnimationStyle.AS_SPRINKLER;
            // isRight picks which side the sprinkler animation sprays toward: true gives HD_RIGHT,
            // false gives HD_LEFT.
            numPanel.DamageText.horizDir = isRight ? ParrotAnimationStyle.HorizontalDirection.HD_RIGHT : ParrotAnimationStyle.HorizontalDirection.HD_LEFT;
            numPanel.DamageText.size = 100;
            numPanel.DamageText.time = 1.5f;
            foreach (var item in numPanel.UITweeners) {
                item.duration = 1f;
            }
            numPanel.setup (traceTr, true, offset);
        } else {
            Debug.LogError ("Can't find \"num\" pool.");
        }
    }

    /// <summary>
    /// 创建格挡伤害数字板
    /// </summary>
    /// <param name="traceTr">creat num pane with this transform</param>
    /// <param name="offset">display point offset</param>
    public void createParryDamageNumPanel (Transform traceTr, Vector2 offset, long num, bool isRight)
    {
        if (PoolManager.Pools.ContainsKey("num")) {
            NumPanel numPanel = PoolManager.Pools ["num"].Spawn ("panel_num").GetComponent<NumPanel> ();
            numPanel.CachedTr.parent = rootTr;
            numPanel.CachedTr.localPosition = Vector3.zero;
            numPanel.CachedTr.localRotation = Quaternion.identity;
            numPanel.CachedTr.localScale = Vector3.one;
            // Index 1 is the localized "Parry" word and index 0 the amount, so num 80 renders as
            // the parry text followed by "-80".
            numPanel.setText (string.Format ("{1}-{0}", num, Util._("Parry")));
            numPanel.textLab.fontSize = 40;
            numPanel.textLab.gradientTop = new Color32 (250, 129, 0, 255);
            numPanel.textLab.gradientBottom = new Color32 (244, 10, 10, 255);
            numPanel.textLab.effectColor = new Color32 (47, 12, 12, 255);
            numPanel.setText2 (null);
            numPanel.showBackground (false);
            numPanel.DamageText.fontSize = 40;
            numPanel.DamageText.animStyle = ParrotDamageText.AnimationStyle.AS_ANGLED;
            numPanel.DamageText.horizDir = isRight ? ParrotAnimationStyle.HorizontalDirection.HD_RIGHT : ParrotAnimationStyle.HorizontalDirection.HD_LEFT;
            numPanel.DamageText.size = 100;
            numPanel.DamageText.time = 1.5f;
            foreach (var item in numPanel.UITweeners) {
                item.duration = 1f;
            }
            numPanel.setup (traceTr, true, offset);
        } else {
            Debug.LogError ("Can't find \"num\" pool.");
        }
    }

    /// <summary>
    /// 创建暴击伤害数字板
    /// </summary>
    /// <param name="traceTr">creat num pane with this transform</param>
    /// <param name="offset">display point offset</param>
    public void createCritDamageNumPanel (Transform traceTr, Vector2 offset, long num)
    {
        if (PoolManager.Pools.ContainsKey("num")) {
            NumPanel numPanel = PoolManager.Pools ["num"].Spawn ("panel_num").GetComponent<NumPanel> ();
            numPanel.CachedTr.parent = rootTr;
            numPanel.CachedTr.localPosition = Vector3.zero;
            numPanel.CachedTr.localRotation = Quaternion.identity;
            numPanel.CachedTr.localScale = Vector3.one;
            // Same "{1}-{0}" layout as parry but with the localized "Crit" word; both the label
            // and DamageText use size 60 instead of 40 to stand out.
            numPanel.setText (string.Format ("{1}-{0}", num, Util._("Crit")));
            numPanel.textLab.fontSize = 60;
            numPanel.textLab.gradientTop = new Color32 (250, 129, 0, 255);
            numPanel.textLab.gradientBottom = new Color32 (244, 10, 10, 255);
            numPanel.textLab.effectColor = new Color32 (47, 12, 12, 255);
            numPanel.setText2 (null);
            numPanel.showBackground (false);
            numPanel.DamageText.fontSize = 60;
            numPanel.DamageText.animStyle = ParrotDamageText.AnimationStyle.AS_POW_WITH_SQUIGGLE;
            numPanel.DamageText.horizDir = ParrotAnimationStyle.HorizontalDirection.HD_CENTER;
            numPanel.DamageText.size = 100;
            numPanel.DamageText.time = 1.5f;
            foreach (var item in numPanel.UITweeners) {
                item.duration = 1f;
            }
            numPanel.setup (traceTr, true, offset);
        } else {
            Debug.LogError ("Can't find \"num\" pool.");
        }
    }

    /// <summary>
    /// 创建暴击格挡数字板
    /// </summary>
    /// <param name="traceTr">creat num pane with this transform</param>
    /// <param name="offset">display point offset</param>
    public void createCritParryDamageNumPanel (Transform traceTr, Vector2 offset, long num)
    {
        if (PoolManager.Pools.ContainsKey("num")) {
            NumPanel numPanel = PoolManager.Pools ["num"].Spawn ("panel_num").GetComponent<NumPanel> ();
            numPanel.CachedTr.parent = rootTr;
            numPanel.CachedTr.localPosition = Vector3.zero;
            numPanel.CachedTr.localRotation = Quaternion.identity;
            numPanel.CachedTr.localScale = Vector3.one;
            // The crit word and amount go on the main line, and the localized "Parry" word goes on
            // the second line through setText2.
            numPanel.setText (string.Format ("{1}-{0}", num, Util._("Crit")));
            numPanel.textLab.fontSize = 40;
            numPanel.textLab.gradientTop = new Color32 (250, 129, 0, 255);
            numPanel.textLab.gradientBottom = new Color32 (244, 10, 10, 255);
            numPanel.textLab.effectColor = new Color32 (47, 12, 12, 255);
            numPanel.setText2 (Util._("Parry"));
            numPanel.showBackground (false);
            numPanel.DamageText.fontSize = 40;
            numPanel.DamageText.animStyle = ParrotDamageText.AnimationStyle.AS_POW;
            numPanel.DamageText.horizDir = ParrotAnimationStyle.HorizontalDirection.HD_CENTER;
            numPanel.DamageText.size = 100;
            numPanel.DamageText.time = 1.5f;
            foreach (var item in numPanel.UITweeners) {
                item.duration = 1f;
            }
            numPanel.setup (traceTr, true, offset);
        } else {
            Debug.LogError ("Can't find \"num\" pool.");
        }
    }

    /// <summary>
    /// 创建治疗数字板
    /// </summary>
    /// <param name="traceTr">creat num pane with this transform</param>
    /// <param name="offset">display point offset</param>
    public void createHealNumPanel (Transform traceTr, Vector2 offset, long num)
    {
        // Unlike the damage methods, heal numbers still appear without the pool, because the
        // prefab is loaded from Resources as a fallback.
        NumPanel numPanel = null;
        if (PoolManager.Pools.ContainsKey("num")) {
            numPanel = PoolManager.Pools ["num"].Spawn ("panel_num").GetComponent<NumPanel> ();
        }
        else{
            // The fallback loads "UI/panel_num" and instantiates a new copy each call instead of
            // reusing pooled ones.
            NumPanel prefab = Resources.Load ("UI/panel_num",typeof (NumPanel)) as NumPanel;
            numPanel = Object.Instantiate (prefab) as NumPanel;
        }

        // This error branch runs only if neither the pool nor the Resources fallback yielded a
        // NumPanel.
        if (numPanel != null) {
            numPanel.CachedTr.parent = rootTr;
            numPanel.CachedTr.localPosition = Vector3.zero;
            numPanel.CachedTr.localRotation = Quaternion.identity;
            numPanel.CachedTr.localScale = Vector3.one;
            // Heals use a green gradient and a plus sign, e.g. num 120 gives "+120".
            numPanel.setText (string.Format ("+{0}", num));
            numPanel.textLab.fontSize = 40;
            numPanel.textLab.gradientTop = new Color32 (35, 241, 50, 255);
            numPanel.textLab.gradientBottom = new Color32 (40, 159, 56, 255);
            numPanel.textLab.effectColor = new Color32 (15, 66, 26, 255);
            numPanel.setText2 (null);
            numPanel.showBackground (false);
            numPanel.DamageText.fontSize = 40;
            numPanel.DamageText.animStyle = ParrotDamageText.AnimationStyle.AS_STRAIGHT;
            numPanel.DamageText.horizDir = ParrotAnimationStyle.HorizontalDirection.HD_CENTER;
            // Heals use the STRAIGHT style with size 50, half the size used by the other methods.
            numPanel.DamageText.size = 50;
            numPanel.DamageText.time = 1.5f;
            foreach (var item in numPanel.UITweeners) {
                item.duration = 1f;
            }
            numPanel.setup (traceTr, true, offset);
        } else {
            Debug.LogError ("Can't find \"num\" pool.");
        }
    }

    /// <summary>
    /// 创建暴击治疗数字板
    /// </summary>
    /// <param name="traceTr">creat num pane with this transform</param>
    /// <param name="offset">display point offset</param>
    public void createCritHealNumPanel (Transform traceTr, Vector2 offset, long num)
    {
        NumPanel numPanel = null;
        if (PoolManager.Pools.ContainsKey("num")) {
            numPanel = PoolManager.Pools ["num"].Spawn ("panel_num").GetComponent<NumPanel> ();
        }
        else{
            NumPanel prefab = Resources.Load ("UI/panel_num",typeof (NumPanel)) as NumPanel;
            numPanel = Object.Instantiate (prefab) as NumPanel;
        }

        if (numPanel != null) {
            numPanel.CachedTr.parent = rootTr;
            numPanel.CachedTr.localPosition = Vector3.zero;
            numPanel.CachedTr.localRotation = Quaternion.identity;
            numPanel.CachedTr.localScale = Vector3.one;
            // The crit word comes before the plus sign, e.g. num 300 gives the localized "Crit"
            // text followed by "+300"; the animation text uses size 60 while the label keeps 40.
            numPanel.setText (string.Format ("{1}+{0}", num, Util._("Crit")));
            numPanel.textLab.fontSize = 40;
            numPanel.textLab.gradientTop = new Color32 (35, 241, 50, 255);
            numPanel.textLab.gradientBottom = new Color32 (40, 159, 56, 255);
            numPanel.textLab.effectColor = new Color32 (15, 66, 26, 255);
            numPanel.setText2 (null);
            numPanel.showBackground (false);
            numPanel.DamageText.fontSize = 60;
            numPanel.DamageText.animStyle = ParrotDamageText.AnimationStyle.AS_POW_WITH_SQUIGGLE;
            numPanel.DamageText.horizDir = ParrotAnimationStyle.HorizontalDirection.HD_CENTER;
            numPanel.DamageText.size = 100;
            numPanel.DamageText.time = 1.5f;
            foreach (var item in numPanel.UITweeners) {
                item.duration = 1f;
            }
            numPanel.setup (traceTr, true, offset);
        } else {
            Debug.LogError ("Can't find \"num\" pool.");
        }
    }
    protected override void initialize ()
    {
        base.initialize ();

        // Registers itself on the game manager so other code can reach this panel to request
        // numbers.
        Util.gameMan.numboardPanel = this;

        // rootTr is resolved only once, so calling initialize again keeps the anchor that was
        // already found.
        if (rootTr == null) {
            rootTr = Util.getChildBone (CachedTr, "ancher_center");
        }
    }
}
