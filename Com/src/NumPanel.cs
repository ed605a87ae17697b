/*
 * Shows a floating number over a followed transform and is recycled through the "num" pool. setup
 * binds the target and resets the damage text. LateUpdate places the panel once and moves it again
 * only when isTraceOnUpdate is set and the target has moved while active. When the damage-text
 * animation finishes, the panel returns itself to the pool, and OnSpawned rewinds the tweeners
 * when the panel is reused.
 */
using UnityEngine;
using MoeOfLegends;

public sealed class NumPanel : NGUIExtraSubWidget
{
    public UILabel textLab;
    public UILabel text2Lab;
    public Transform bgTr;
    public UISprite[] bgSprites;
    public ParrotDamageText dmgText;

    private UITweener[] uiTweeners;
    private Transform traceTr;
    /// <summary>
    /// Cached so LateUpdate can check activeInHierarchy without fetching the GameObject each frame.
    /// </summary>
    private GameObject traceGo;
    /// <summary>
    /// When false, the panel stays where it was first placed.
    /// </summary>
    private bool isTraceOnUpdate;
    private Vector2 offset;
    private bool isUpdated;

	public NumPanel()
	{
	}

    public ParrotDamageText DamageText
    {
        get {
            return dmgText;
        }
    }

    public UITweener[] UITweeners
    {
        get {
            return uiTweeners;
        }
    }

    public void setup(Transform traceTr, bool isTraceOnUpdate, Vector2 offset)
    {
        this.traceTr = traceTr;
        this.traceGo = this.traceTr != null ? this.traceTr.gameObject : null;
        this.isTraceOnUpdate = isTraceOnUpdate;
        this.offset = offset;
        isUpdated = false;
        dmgText.reset();
    }

    public void setText(string text)
    {
        textLab.text = text;
    }

    public void setText2(string text)
    {
        // Null or empty text hides the second label.
        if (string.IsNullOrEmpty(text)) {
            text2Lab.cachedGameObject.SetActive(false);
        }
        else {
            text2Lab.text = text;
            textLab.UpdateNGUIText();
            var size = NGUIText.CalculatePrintedSize(textLab.processedText);
            // Places the second label at the bottom-right of the main text, shifted by half its
            // printed width and height: an 80×30 text at (0,0) puts it at (40,-15).
            text2Lab.cachedTransform.localPosition = new Vector3(textLab.cachedTransform.localPosition.x + size.x / 2f, textLab.cachedTransform.localPosition.y - size.y / 2f, text2Lab.cachedTransform.localPosition.z);
            text2Lab.cachedGameObject.SetActive(true);
        }
    }

    public void showBackground(bool isShow)
    {
        if (isShow) {
            textLab.UpdateNGUIText();
            var size = NGUIText.CalculatePrintedSize(textLab.processedText);
            // The background is shifted right by half the printed width, and its scale is
            // fontSize/40, so size 40 gives 1 and size 60 gives 1.5.
            bgTr.localPosition = new Vector3(textLab.cachedTransform.localPosition.x + size.x / 2f, bgTr.localPosition.y, bgTr.localPosition.z);
            bgTr.localScale = new Vector3(textLab.fontSize / 40f, textLab.fontSize / 40f, 1);
        }
        bgTr.gameObject.SetActive(isShow);
    }

    protected override void initialize()
    {
        base.initialize();
        if (dmgText == null) {
            dmgText = getChildControl<ParrotDamageText>("anim");
        }
        // Subscribed here and unsubscribed in terminate, so a finished animation sends the panel
        // back to the pool.
        dmgText.onFinishedE += onAnimationFinished;
        // Cached so OnSpawned can rewind the animation on reuse.
        uiTweeners = dmgText.GetComponents<UITweener>();
        if (textLab == null) {
            textLab = getChildControl<UILabel>("lab_text");
        }
        if (text2Lab == null) {
            text2Lab = getChildControl<UILabel>("lab_text2");
        }
        if (bgTr == null) {
            bgTr = Util.getChildBone(CachedTr, "background");
        }
        // An array with fewer than two slots is replaced by an empty two-slot array, which the
        // loop fills from spr_background_0 and spr_background_1.
        if (bgSprites == null || bgSprites.Length < 2) {
            bgSprites = new UISprite[2];
        }
        for (var i = 0; i < bgSprites.Length; i++) {
            if (bgSprites[i] == null) {
                bgSprites[i] = getChildControl<UISprite>("spr_background_" + i);
            }
        }
    }

    protected override void terminate()
    {
        if (dmgText != null) {
            dmgText.onFinishedE -= onAnimationFinished;
        }
        base.terminate();
    }

    internal void LateUpdate()
    {
        if (traceTr != null && traceTr && traceGo != null) {
            // After the first placement, the panel moves only if tracing is on and the target has
            // changed and is active in the hierarchy.
            if (!isUpdated || (isTraceOnUpdate && traceTr.hasChanged && traceGo && traceGo.activeInHierarchy)) {
                var screenPos = Camera.main.WorldToScreenPoint(traceTr.position);
                screenPos.x += offset.x;
                screenPos.y += offset.y;
                screenPos.x = screenPos.x / Screen.width;
                screenPos.y = screenPos.y / Screen.height;
                CachedTr.position = Util.gameMan.uiCamera.camera.ViewportToWorldPoint(screenPos);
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

    internal void OnSpawned()
    {
        if (uiTweeners != null) {
            for (int i = 0; i < uiTweeners.Length; i++) {
                uiTweeners[i].ResetToBeginning();
            }
        }
    }

    private void onAnimationFinished(GameObject go)
    {
        if (PathologicalGames.PoolManager.Pools.ContainsKey("num")) {
            // Reparented under the pool's transform before despawning; without a "num" pool the
            // panel is destroyed instead.
            CachedTr.parent = PathologicalGames.PoolManager.Pools["num"].transform;
            PathologicalGames.PoolManager.Pools["num"].Despawn(CachedTr);
        }
        else {
            Debug.LogError("Can't find \"num\" pool.");
            Destroy(CachedGo);
        }
    }
}
