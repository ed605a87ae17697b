/*
 * Shows one drawn item as an icon whose frame is tinted by the item's quality, with a grow-in halo
 * for quality 4 and above and a tooltip on click. initialize finds any unassigned child controls
 * by name, hooks the click handler and hides both sprites. setupIcon then shows them, requests the
 * icon atlas and stores the info that the click handler reads. playScale plays the stored tweens
 * forward. A click before setupIcon opens no tooltip because the stored info is still null.
 */
using System;
using UnityEngine;

public sealed class LotteryHeroIcon2 : NGUIExtraSubWidget
{
    public UISprite heroIconSpr;
    public UISprite heroQualitySpr;
    public NGUIExtraButton heroItemInfo;
    public TweenScale heroIconScale;
    public GameObject aroundEffectSample;
    /// <summary>
    /// When true, clicks never open the tooltip.
    /// </summary>
    public bool noTips;

    private InvBaseConf.Info invInfoData;
    /// <summary>
    /// Assigned only when setupIcon builds a halo; it stays null otherwise, which playScale checks.
    /// </summary>
    private UITweener effectTw;

    public void setupIcon(InvBaseConf.Info invInfo)
    {
        heroIconSpr.gameObject.SetActive(true);
        heroQualitySpr.gameObject.SetActive(true);
        heroQualitySpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)invInfo.quality);

        // Quality 4 or more gets a halo cloned from aroundEffectSample, parented to this widget
        // and raised 3 units above its centre.
        if (invInfo.quality >= 4)
        {
            GameObject effect = UnityEngine.Object.Instantiate(aroundEffectSample) as GameObject;
            effect.transform.parent = CachedTr;
            effect.transform.localPosition = new Vector3(0f, 3f, 0f);
            effect.transform.localScale = Vector3.one;

            TweenScale effectScale = effect.AddComponent<TweenScale>();
            effectScale.from = Vector3.zero;
            effectScale.to = Vector3.one;
            // Resetting while from is zero leaves the halo at zero scale, so it stays hidden until
            // playScale plays it over half a second.
            effectScale.ResetToBeginning();
            effectScale.duration = 0.5f;
            effectScale.enabled = false;
            effectTw = effectScale;
        }

        // The atlas is named after the bundle file minus ".unity3d"; the callback puts
        // iconSpriteName on heroIconSpr once the atlas is loaded.
        MoeOfLegends.Util.resMan.loadResource(
            "prefabs/icons/" + invInfo.iconFileName,
            invInfo.iconFileName.Replace(".unity3d", string.Empty),
            typeof(UIAtlas),
            0,
            new ResourceMan.LoadingCallback(MoeOfLegends.Util.onUISpriteLoaded),
            new MoeOfLegends.Util.UISpriteLoadedUserData(heroIconSpr, invInfo.iconSpriteName),
            "Icon",
            false,
            false);

        // Read by onHeroItemInfoClicked to fill the tooltip.
        invInfoData = invInfo;
    }

    public void playScale()
    {
        heroIconScale.PlayForward();
        if (effectTw != null)
        {
            effectTw.PlayForward();
        }
    }

    protected override void initialize()
    {
        base.initialize();

        if (heroIconSpr == null)
        {
            heroIconSpr = this.getChildControl<UISprite>("spr_icon", 0, null, false);
        }
        if (heroQualitySpr == null)
        {
            heroQualitySpr = this.getChildControl<UISprite>("spr_frame", 0, null, false);
        }
        if (heroItemInfo == null)
        {
            heroItemInfo = this.getChildControl<NGUIExtraButton>("btn_lottery_hero_Info", 0, null, false);
        }

        heroItemInfo.clickCallbacks.Add(new NGUIExtraControl.ClickCallback(onHeroItemInfoClicked));
        // Always taken from the info button, replacing any assigned value, so that button must
        // carry a TweenScale; resetting holds it at its start until playScale.
        heroIconScale = heroItemInfo.GetComponent<TweenScale>();
        heroIconScale.ResetToBeginning();

        heroIconSpr.gameObject.SetActive(false);
        heroQualitySpr.gameObject.SetActive(false);
    }

    protected override void starting()
    {
        base.starting();
    }

    protected override void terminate()
    {
        base.terminate();
    }

    private void onHeroItemInfoClicked(NGUIExtraControl sender)
    {
        if (noTips)
        {
            return;
        }

        // Tooltip slot 0 already showing blocks a second show.
        if (MoeOfLegends.Util.nguiExtraMan.uiTooltip.tooltips[0].CachedGo.activeSelf)
        {
            return;
        }

        InvBaseConf.Info info = invInfoData;
        if (info != null)
        {
            // The tooltip reuses the icon's current atlas and sprite name, so it shows whatever
            // the icon has loaded.
            MOLStorage.setupInventoryTip(0, heroIconSpr.atlas, heroIconSpr.spriteName, info, null, null, null, null, null, null);
            MoeOfLegends.Util.nguiExtraMan.uiTooltip.tooltips[0].showWithMouse(Vector2.zero, Vector2.zero, false);
        }
    }
}
