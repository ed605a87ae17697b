/*
 * Shows an animated icon each time an inventory item is gained. `initialize` allows only one such
 * panel at a time and finds the hidden icon template. `showInventoryNotice` clones the template,
 * sets its frame colour and sprite name, and requests the icon atlas. When loading ends,
 * `onUISpriteLoaded` assigns the atlas and plays a tween chain: a quality-dependent intro, then a
 * flight along `invIconPath` while shrinking. The icon destroys itself when the chain completes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public class InventoryNoticePanel : NGUIExtraWidget
{
    private NGUIExtraIconButton invIconTemplate;
    public Transform[] invIconPath;

    public InventoryNoticePanel()
    {
    }

    /// <summary>
    /// Each call makes a separate clone, so several notices can animate at once. The clone stays
    /// hidden until its atlas arrives.
    /// </summary>
    public void showInventoryNotice(InventoryInfo inv)
    {
        InvBaseConf.Info invInfo = Util.confMan.invBaseConf.getInfoById(inv.InvCode);

        NGUIExtraIconButton invIcon = Instantiate(invIconTemplate) as NGUIExtraIconButton;
        invIcon.name = "inventory_icon";
        invIcon.CachedTr.parent = invIconTemplate.CachedTr.parent;
        invIcon.CachedTr.localPosition = Vector3.zero;
        invIcon.CachedTr.localRotation = Quaternion.identity;
        invIcon.CachedTr.localScale = Vector3.one;
        invIcon.frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)invInfo.quality);
        invIcon.contentSpr.spriteName = invInfo.iconSpriteName;
        // The callback reads the item back from `UserData` to choose the intro animation.
        invIcon.UserData = inv;

        // The object name is the file name without ".unity3d". For example, "sword.unity3d"
        // becomes "sword". The clone is passed as user data.
        Util.resMan.loadResource("prefabs/icons/" + invInfo.iconFileName,
            invInfo.iconFileName.Replace(".unity3d", string.Empty),
            typeof(UIAtlas), 0, onUISpriteLoaded, invIcon, "Icon", false, false);
    }

    protected override void initialize()
    {
        base.initialize();
        if (Util.gameMan.invNoticePanel != null)
        {
            // Throws if another instance is already registered on `gameMan`.
            throw new InvalidOperationException("At the same time there is only one inventory notice panel.");
        }
        Util.gameMan.invNoticePanel = this;
        invIconTemplate = getChildControl<NGUIExtraIconButton>("inventory_icon_template", 0, null, false);
    }

    protected override void starting()
    {
        base.starting();
    }

    internal override void closing()
    {
        base.closing();
    }

    protected override void terminate()
    {
        base.terminate();
    }

    /// <summary>
    /// Acts only when `progress` reaches 1. Earlier progress reports are ignored.
    /// </summary>
    internal void onUISpriteLoaded(AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName, Type type, int version, object userData, string resGroup, float progress, string error)
    {
        if (progress >= 1)
        {
            if (asset != null)
            {
                NGUIExtraIconButton iconBtn = userData as NGUIExtraIconButton;
                // Unity's bool check on `CachedGo` also skips an icon destroyed before the load
                // finished.
                if (iconBtn != null && iconBtn.CachedGo)
                {
                    UIAtlas spriteAtlas = asset as UIAtlas;
                    if (spriteAtlas != null)
                    {
                        // Skips reassigning when the sprite already uses this atlas.
                        if (!asset.Equals(iconBtn.contentSpr.atlas))
                        {
                            iconBtn.contentSpr.atlas = spriteAtlas;
                        }
                    }
                    else
                    {
                        Debug.LogError("The asset isn't UIAtlas.");
                    }

                    // If the asset is not a UIAtlas, an error is logged but the icon still shows
                    // and animates.
                    iconBtn.CachedGo.SetActive(true);

                    List<Vector3> wayElementArray = new List<Vector3>(); // x, y, z
                    for (int i = 0, length = invIconPath.Length; i < length; i++)
                    {
                        wayElementArray.Add(invIconPath[i].position);
                    }

                    // The flight starts at the first path point, so `invIconPath` must not be
                    // empty.
                    iconBtn.CachedTr.position = wayElementArray[0];

                    GoTweenChain chain = new GoTweenChain();
                    GoTween shaker;
                    InventoryInfo ivt_info = iconBtn.UserData as InventoryInfo;
                    InvBaseConf.Info invinfo = Util.confMan.invBaseConf.getInfoById(ivt_info.InvCode);
                    // Quality 4 and above gets the larger intro.
                    if (ivt_info != null && invinfo.quality >= 4)
                    {
                        // The clone was reset to scale 1, so this starts it at 3x. It then eases
                        // back to 1 over 0.5 s and is punch-shaken 15 units on x and y for 1 s.
                        iconBtn.CachedTr.localScale *= 3;
                        shaker = new GoTween(iconBtn.CachedTr, 0.5f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.BackOut));
                        chain.append(shaker);
                        shaker = new GoTween(iconBtn.CachedTr, 1f, new GoTweenConfig().shake(new Vector3(15, 15, 0), GoShakeType.Position, 1, true).setEaseType(GoEaseType.Punch));
                        chain.append(shaker);
                    }
                    else
                    {
                        // Other qualities pulse to 1.5x and back to 1 over 0.3 s each.
                        shaker = new GoTween(iconBtn.CachedTr, 0.3f, new GoTweenConfig().scale(1.5f));
                        chain.append(shaker);
                        shaker = new GoTween(iconBtn.CachedTr, 0.3f, new GoTweenConfig().scale(1));
                        chain.append(shaker);
                    }

                    // The last step takes 1.5 s. It follows a spline through the path points while
                    // shrinking to 0.001, and the ExpoIn ease speeds it up at the end.
                    shaker = new GoTween(iconBtn.CachedTr, 1.5f, new GoTweenConfig()
                        .setEaseType(GoEaseType.ExpoIn)
                        .positionPath(new GoSpline(wayElementArray, true))
                        .scale(0.001f));
                    chain.append(shaker);

                    chain.setOnCompleteHandler((t) =>
                        {
                            UnityEngine.Object.Destroy(iconBtn.CachedGo);
                        });

                    chain.play();
                }
            }
            else
            {
                Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
            }
        }
    }
}
