/*
 * Drives an on-screen guide pointer, drawn by one of four child items picked by a direction index,
 * with an optional text bubble and an optional frame of four dark boards around a highlighted
 * rectangle. `show` hides the other items and sets up the chosen one; `clear` parks and hides all
 * of them. `initialize` registers the panel on `Util.gameMan` and fills empty slots from children,
 * and `terminate` removes that registration. `fixedUpdate` counts time while any boards are
 * visible, and once the timeout passes it hides every board.
 */
using System.Linq;
using UnityEngine;
using MoeOfLegends;

public sealed class GuidePanel : NGUIExtraWidget
{
    /// <summary>
    /// Seconds the boards may stay visible, counted by `fixedUpdate`. Past this, `show` no longer
    /// turns them on.
    /// </summary>
    public const float FORCE_GUIDE_TIME_OUT = 8.0f;

    public GuideItem[] guideItems = new GuideItem[4];
    public UIPanel uiPanel;

    public float timeInForceGuide = 0;


    public GuidePanel()
    {
    }

    /// <summary>
    /// `direction` indexes `guideItems`, so it must be 0 to 3. An empty `text` hides both the label
    /// and its background.
    /// </summary>
    public void show(Vector2 position, int direction, Vector2 offset, Rect rect, string text, int panelDepth, bool isTransparent = false)
    {
        uiPanel.depth = panelDepth;

        for (int i = 0, length = guideItems.Length; i < length; i++)
        {
            if (i != direction)
            {
                guideItems[i].CachedGo.SetActive(false);
            }
        }

        if (string.IsNullOrEmpty(text))
        {
            guideItems[direction].textLab.text = string.Empty;
            guideItems[direction].textLab.cachedGameObject.SetActive(false);
            guideItems[direction].backgroundSpr.cachedGameObject.SetActive(false);
        }
        else
        {
            guideItems[direction].textLab.text = text;
            guideItems[direction].textLab.cachedGameObject.SetActive(true);
            guideItems[direction].backgroundSpr.cachedGameObject.SetActive(true);
        }
        guideItems[direction].CachedTr.localPosition = new Vector3(position.x, position.y, 0);
        guideItems[direction].CachedGo.SetActive(true);

        // Boards are set up only if some edge of `rect` is above `float.Epsilon`. With an all-zero
        // rect the boards keep whatever state they had.
        if (rect.xMin > float.Epsilon ||
            rect.xMax > float.Epsilon ||
            rect.yMin > float.Epsilon ||
            rect.yMax > float.Epsilon)
        {
            guideItems[direction].boardsGo.SetActive(timeInForceGuide < GuidePanel.FORCE_GUIDE_TIME_OUT && true);
            guideItems[direction].leftBoard.rightAnchor.absolute = (int)rect.xMin;
            guideItems[direction].rightBoard.leftAnchor.absolute = (int)rect.xMax;
            guideItems[direction].topBoard.bottomAnchor.absolute = (int)rect.yMin;
            guideItems[direction].bottomBoard.topAnchor.absolute = (int)rect.yMax;
            // The frame sprite sits 3 units outside the hole on each side. For example, xMin 10
            // and xMax 110 give edges at 7 and 113.
            guideItems[direction].boardsSpr.leftAnchor.absolute = (int)rect.xMin - 3;
            guideItems[direction].boardsSpr.rightAnchor.absolute = (int)rect.xMax + 3;
            guideItems[direction].boardsSpr.topAnchor.absolute = (int)rect.yMin + 3;
            guideItems[direction].boardsSpr.bottomAnchor.absolute = (int)rect.yMax - 3;

            // Alpha 85 of 255 tints the boards about one third opaque. `isTransparent` drops it to
            // 1, which keeps the boards active but nearly invisible.
            guideItems[direction].bottomSpr.color = guideItems[direction].topSpr.color = guideItems[direction].rightSpr.color = guideItems[direction].leftSpr.color = new Color32(0, 0, 0, (byte)(isTransparent ? 1 : 85));
            guideItems[direction].boardsSpr.color = new Color32(255, 255, 255, (byte)(isTransparent ? 1 : 255));

        }
    }

    public void clear()
    {
        for (int i = 0, length = guideItems.Length; i < length; i++)
        {
            // Besides hiding each item, this moves it to (4096, 4096).
            guideItems[i].CachedTr.localPosition = new Vector3(4096, 4096, 0);
            guideItems[i].CachedGo.SetActive(false);
            guideItems[i].boardsGo.SetActive(false);
        }
    }

    protected override void initialize()
    {
        base.initialize();
        Util.gameMan.guidePanel = this;
        if (uiPanel == null)
        {
            uiPanel = getChildControl<UIPanel>("panel");
        }

        // Keeps at least four slots so `show` can index any direction 0 to 3.
        if (guideItems == null ||
            guideItems.Length < 4)
        {
            guideItems = new GuideItem[4];
        }

        for (int i = 0, length = guideItems.Length; i < length; i++)
        {
            if (guideItems[i] == null)
            {
                // Slot i is looked up as the child "arrow_i".
                guideItems[i] = getChildControl<GuideItem>("arrow_" + i);
            }
        }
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
        Util.gameMan.guidePanel = null;
        base.terminate();
    }

    internal override void fixedUpdate()
    {
        base.fixedUpdate();
        // Time counts only while some board is showing and the "All" resource group has no pending
        // tasks.
        if (guideItems.Any(i => i.boardsGo.activeInHierarchy)
            && (Util.resMan.getGroupTaskCount("All") == 0))
        {
            // Dividing by `timeScale` undoes time scaling. At `timeScale` 0.5, a `deltaTime` of
            // 0.01 adds 0.02.
            timeInForceGuide += Time.deltaTime / Time.timeScale;

            if (timeInForceGuide > GuidePanel.FORCE_GUIDE_TIME_OUT)
            {
                for (int i = 0; i < guideItems.Length; i++)
                {
                    guideItems[i].boardsGo.SetActive(false);
                }
            }
        }
    }
}
