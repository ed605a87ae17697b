/*
 * Shows a floating panel that follows a world-space transform and displays a name, a level,
 * HP/MP/cast bars, a skill icon and a row of buff icons. setup stores the transform to follow and
 * a screen offset. LateUpdate projects that transform through the main camera onto the UI camera,
 * doing so on the first frame after setup or whenever the transform reports a change. Each buff
 * button is cloned from a template into the template's grid and kept in buffBtns under its buff
 * id, so removeBuff can find and destroy it. The name background is resized in a coroutine after
 * the frame ends, once the label's printed size can be measured.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MoeOfLegends;

public sealed class NamePanel : NGUIExtraSubWidget
{
    public UILabel nameLab;
    public UISprite nameBackgroundSpr;
    public UILabel levelLab;
    public UISlider hpSld;
    public UISlider mpSld;
    public UISlider castSld;
    public NGUIExtraComponent barCmp;
    public UISprite iconSpr;
    public UISprite frontIconSpr;
    public UISprite leaderIconSpr;
    public UISprite restrictionSpr;
    public NGUIExtraIconButton buffBtnTemplate;

    /// <summary>
    /// World transform the panel follows; while it is null, LateUpdate does not move the panel.
    /// </summary>
    private Transform traceTr;
    /// <summary>
    /// Offset in screen pixels, added after projection and before the position is divided by the
    /// screen size.
    /// </summary>
    private Vector2 offset;
    /// <summary>
    /// False after setup, which forces one placement even if the followed transform has not
    /// changed.
    /// </summary>
    private bool isUpdated;
    private GoTween iconTween;
    /// <summary>
    /// When true, any cast-bar tween present after setCastValue or addCastDelay is paused at once.
    /// </summary>
    private bool isPauseCasting;
    /// <summary>
    /// Buff id to its button clone; Dictionary.Add throws if the same id is added twice without a
    /// removeBuff between.
    /// </summary>
    private readonly Dictionary<int, NGUIExtraIconButton> buffBtns = new Dictionary<int, NGUIExtraIconButton>();

	public NamePanel()
	{
	}

    /// <summary>
    /// Clearing isUpdated makes the next LateUpdate place the panel whatever hasChanged says.
    /// </summary>
    public void setup(Transform traceTr, Vector2 offset)
    {
        this.traceTr = traceTr;
        this.offset = offset;
        isUpdated = false;
    }

    public void setName(string name)
    {
        nameLab.text = name;
        // The background width depends on the printed text, so it is measured again whenever the
        // name changes.
        StartCoroutine(updateNameBackground());
    }

    public void setLevel(int level)
    {
        // Levels of zero or below blank the label: 5 gives "Lv.5", 0 gives an empty string.
        if (level > 0) {
            levelLab.text = string.Format("Lv.{0}", level);
        }
        else {
            levelLab.text = string.Empty;
        }
    }

    public void setHPValue(float value)
    {
        hpSld.value = value;
    }
    
    public void setMPValue(float value)
    {
        mpSld.value = value;
    }
    
    /// <summary>
    /// With an NGUIExtraSlider the bar animates to value over time; without one it jumps to value
    /// and time is ignored.
    /// </summary>
    public void setCastValue(float value, float time)
    {
        var slider = castSld.GetComponent<NGUIExtraSlider>();
        if (slider != null) {
            slider.setAnimTargetValue(value, time);
            // Pauses the tween the slider holds after the call, so a paused cast keeps its bar
            // from moving.
            if (isPauseCasting && slider != null && slider.tween != null) {
                slider.tween.pause();
            }
        }
        else {
            castSld.value = value;
        }
    }

    public void showBar(bool isShow)
    {
        barCmp.CachedGo.SetActive(isShow);
    }

    public void addBuff(FightBuffConf.Info fightBuffInfo)
    {
        // Buffs with needUI equal to 0 get no button and no entry in buffBtns, so removeBuff later
        // finds nothing for them.
        if (buffBtnTemplate != null && fightBuffInfo.needUI != 0) {
            var button = Instantiate(buffBtnTemplate) as NGUIExtraIconButton;
            button.name = string.Format("btn_buff_{0}", fightBuffInfo.id);
            // The clone goes under the template's parent with its local transform reset, so the
            // grid lays it out beside its siblings.
            button.CachedTr.parent = buffBtnTemplate.CachedTr.parent;
            button.CachedTr.localPosition = Vector3.zero;
            button.CachedTr.localRotation = Quaternion.identity;
            button.CachedTr.localScale = Vector3.one;
            // The atlas object name is the bundle file name without ".unity3d" (for example
            // "buff.unity3d" gives "buff"), and Util.onUISpriteLoaded sets the sprite on the
            // button's content sprite once loading completes.
            Util.resMan.loadResource("prefabs/icons/" + fightBuffInfo.iconFilename, fightBuffInfo.iconFilename.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, new ResourceMan.LoadingCallback(Util.onUISpriteLoaded), new Util.UISpriteLoadedUserData(button.contentSpr, fightBuffInfo.iconSpriteName), "Icon", false, false);
            button.CachedGo.SetActive(true);

            // Registered only after the clone is set up; a duplicate id throws here, after the
            // clone already exists.
            buffBtns.Add(fightBuffInfo.id, button);

            // Lays out the grid again to include the new button.
            var grid = buffBtnTemplate.CachedTr.parent.GetComponent<UIGrid>();
            grid.Reposition();
        }
    }

    public void removeBuff(FightBuffConf.Info fightBuffInfo)
    {
        if (buffBtnTemplate != null) {
            NGUIExtraIconButton button = null;
            // Ids that were never added are ignored.
            if (buffBtns.TryGetValue(fightBuffInfo.id, out button)) {
                buffBtns.Remove(fightBuffInfo.id);
                
                // Destroy only takes effect at the end of the frame, so deactivating hides the
                // button at once, while it is still a child when the grid repositions.
                button.CachedGo.SetActive(false);
                
                Destroy(button.gameObject);
                var grid = buffBtnTemplate.CachedTr.parent.GetComponent<UIGrid>();
                grid.Reposition();
            }
        }
    }

    public void setIcon(SkillActionConf.Info skillActInfo)
    {
        // A null skill clears the icon.
        if (skillActInfo == null) {
            iconSpr.atlas = null;
            iconSpr.spriteName = null;
        }
        else {
            // Loads through onSkillIconLoaded, which checks the asset before forwarding it to the
            // shared sprite handler.
            Util.resMan.loadResource("prefabs/icons/" + skillActInfo.iconFileName, skillActInfo.iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, new ResourceMan.LoadingCallback(onSkillIconLoaded), new SkillIconLoadedUserData(new Util.UISpriteLoadedUserData(iconSpr, skillActInfo.iconSpriteName), skillActInfo.id), "Icon", false, false);
        }
    }

    /// <summary>
    /// References left empty in the inspector are looked up by child name; nameBackgroundSpr and
    /// buffBtnTemplate are not looked up, so the code checks them for null before use.
    /// </summary>
    protected override void initialize()
    {
        base.initialize();
        if (nameLab == null) {
            nameLab = getChildControl<UILabel>("lab_name");
        }
        if (levelLab == null) {
            levelLab = getChildControl<UILabel>("lab_level");
        }
        if (hpSld == null) {
            hpSld = getChildControl<UISlider>("sld_hp");
        }
        if (mpSld == null) {
            mpSld = getChildControl<UISlider>("sld_mp");
        }
        if (castSld == null) {
            castSld = getChildControl<UISlider>("sld_cast");
        }
        if (barCmp == null) {
            barCmp = getChildControl<NGUIExtraComponent>("bar");
        }
        if (iconSpr == null) {
            iconSpr = getChildControl<UISprite>("spr_icon");
        }
        if (frontIconSpr == null) {
            frontIconSpr = getChildControl<UISprite>("spr_front_icon");
        }
    }

    protected override void starting()
    {
        base.starting();
        // Sizes the background to whatever text the label holds at start.
        StartCoroutine(updateNameBackground());
    }

    protected override void terminate()
    {
        // Finishes and destroys the icon tween before base teardown.
        if (iconTween != null) {
            iconTween.complete();
            iconTween.destroy();
            iconTween = null;
        }
        base.terminate();
    }

    internal IEnumerator updateNameBackground()
    {
        // Without a background sprite nothing is measured.
        if (nameBackgroundSpr != null) {
            // Waiting for the frame to end lets the newly set text take effect before it is
            // measured.
            yield return new WaitForEndOfFrame();
            // Loads this label's font settings into NGUIText so CalculatePrintedSize measures with
            // them.
            nameLab.UpdateNGUIText();
            var size = NGUIText.CalculatePrintedSize(nameLab.text);
            // Width is the printed width plus 50 pixels: a 120-pixel name gives 170.
            nameBackgroundSpr.width = (int)(size.x + 50);
        }
    }

    internal void LateUpdate()
    {
        if (traceTr != null && traceTr && Camera.main != null) {
            // Transform.hasChanged is not cleared here, so once set it stays true until something
            // else resets it, and the panel is placed again every frame until then.
            if (!isUpdated || traceTr.hasChanged) {
                var screenPos = Camera.main.WorldToScreenPoint(traceTr.position);
                screenPos.x += offset.x;
                screenPos.y += offset.y;
                // Dividing by the screen size turns pixels into viewport coordinates: x 960 on a
                // 1920-wide screen gives 0.5. The z depth from the main camera is passed on
                // unchanged.
                screenPos.x = screenPos.x / Screen.width;
                screenPos.y = screenPos.y / Screen.height;
                CachedTr.position = Util.gameMan.uiCamera.camera.ViewportToWorldPoint(screenPos);
                // With an orthographic UI camera, local x and y are rounded to whole units (12.6
                // becomes 13) and z is set to 0 to keep the panel on the UI plane.
                if (Util.gameMan.uiCamera.camera.isOrthoGraphic) {
                    var pos = CachedTr.localPosition;
                    pos.x = Mathf.Round(pos.x);
                    pos.y = Mathf.Round(pos.y);
                    pos.z = 0;
                    CachedTr.localPosition = pos;
                }
                isUpdated = true;
            }
        }
    }

    /// <summary>
    /// Has no effect when the cast bar has no NGUIExtraSlider.
    /// </summary>
    public void addCastDelay(float time)
    {
        var slider = castSld.GetComponent<NGUIExtraSlider>();
        if (slider != null) {
            slider.addAnimDelay(time);
            if (isPauseCasting && slider != null && slider.tween != null) {
                slider.tween.pause();
            }
        }
    }

    private void onSkillIconLoaded(AssetBundle assetBundle, Object asset, string url, string objectName, System.Type type, int version, object userData, string resGroup, float progress, string error)
    {
        // Acts only once progress reaches 1; if the asset is missing, it logs an error instead of
        // setting the sprite.
        if (progress >= 1f) {
            if (asset != null) {
                var sklUserData = userData as SkillIconLoadedUserData;
                Util.onUISpriteLoaded(assetBundle, asset, url, objectName, type, version, sklUserData.spriteLoadedUserData, resGroup, progress, error);
            }
            else {
                Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
            }
        }
    }

    /// <summary>
    /// Bundles the sprite target with the skill id so both travel through the loader's single
    /// userData argument.
    /// </summary>
    private class SkillIconLoadedUserData
    {
        public Util.UISpriteLoadedUserData spriteLoadedUserData;
        public int skillCode;

        public SkillIconLoadedUserData(Util.UISpriteLoadedUserData spriteLoadedUserData, int skillCode)
        {
            this.spriteLoadedUserData = spriteLoadedUserData;
            this.skillCode = skillCode;
        }
    }
}
