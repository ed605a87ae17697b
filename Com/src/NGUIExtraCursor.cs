/*
 * Drives a pointer-following drag icon and a click effect. setup, given a sprite or a texture,
 * records the currently hovered object, the payload and an optional empty-drop callback, then runs
 * Update once to place the icon. Update follows the pointer while anything is shown, latches a
 * release and replays the clicker tweens on each press. FixedUpdate acts on the release and then
 * calls clear.
 */
using UnityEngine;

[AddComponentMenu("NGUIExtra/Cursor")]
public class NGUIExtraCursor : MonoBehaviour
{
	/// <summary>
	/// Receives the payload given to setup when the icon is released over a different hovered
	/// object than the one under it at setup.
	/// </summary>
	public delegate void EmptyDropCallback(object userData);

	public UISprite iconSpr;

	public UITexture iconTex;

	public GameObject clickerGo;

	public GameObject trailGo;

	public TrailRenderer trailRenderer;

	private Transform tr;

	private UIAtlas atlas;

	private string spriteName;

	private Texture mainTexture;

	private object userData;

	private bool isDragAndDrop;

	private NGUIExtraCursor.EmptyDropCallback emptyDropCB;

	private bool mouseOrTouchUp;

	private GameObject lastHoveredObject;

	private UITweener[] tweenClickerArray;

	private bool isDrawClicker;

	public object UserData
	{
		get
		{
			return this.userData;
		}
	}

	/// <summary>
	/// The texture setup runs last, so the net result is no sprite atlas and the texture captured
	/// in Start; both calls reset the payload, callback and release flag.
	/// </summary>
	public void clear()
	{
		this.setup(this.atlas, this.spriteName, null, true, null);
		this.setup(this.mainTexture, null, true, null);
	}

	public void setup(UIAtlas atlas, string spriteName, object userData = null, bool isDragAndDrop = true, NGUIExtraCursor.EmptyDropCallback emptyDropCB = null)
	{
		this.lastHoveredObject = UICamera.hoveredObject;
		this.iconSpr.atlas = atlas;
		this.iconSpr.spriteName = spriteName;
		this.iconSpr.enabled = (this.iconSpr.atlas != null);
		this.iconSpr.MakePixelPerfect();
		this.iconTex.mainTexture = null;
		this.iconTex.enabled = false;
		this.userData = userData;
		this.isDragAndDrop = isDragAndDrop;
		this.emptyDropCB = emptyDropCB;
		this.mouseOrTouchUp = false;
		// Running Update immediately puts the icon at the pointer now rather than on the next
		// frame.
		this.Update();
	}

	public void setup(Texture tex, object userData = null, bool isDragAndDrop = true, NGUIExtraCursor.EmptyDropCallback emptyDropCB = null)
	{
		this.lastHoveredObject = UICamera.hoveredObject;
		this.iconSpr.atlas = null;
		this.iconSpr.spriteName = string.Empty;
		this.iconTex.mainTexture = tex;
		this.iconTex.enabled = (this.iconTex.mainTexture != null);
		this.iconTex.MakePixelPerfect();
		this.userData = userData;
		this.isDragAndDrop = isDragAndDrop;
		this.emptyDropCB = emptyDropCB;
		this.mouseOrTouchUp = false;
		this.Update();
	}

	/// <summary>
	/// Captures the initial atlas, sprite and texture for clear to restore, hides the texture, and
	/// caches the clicker's tweeners for replay.
	/// </summary>
	private void Start()
	{
		this.tr = base.transform;
		if (this.iconSpr != null)
		{
			this.atlas = this.iconSpr.atlas;
			this.spriteName = this.iconSpr.spriteName;
		}
		if (this.iconTex != null)
		{
			this.mainTexture = this.iconTex.mainTexture;
		}
		this.iconTex.enabled = false;
		this.userData = null;
		if (this.clickerGo != null)
		{
			this.tweenClickerArray = this.clickerGo.GetComponents<UITweener>();
		}
	}

	private void Update()
	{
		if (this.clickerGo != null)
		{
			bool flag = false;
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				if (touch.phase == TouchPhase.Began)
				{
					flag = true;
					break;
				}
			}
			// Any new touch or mouse press arms the clicker; the flag is consumed at the end of
			// this Update.
			if (flag || Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2))
			{
				this.isDrawClicker = true;
			}
		}
		if (this.iconSpr.atlas != null || this.iconTex.mainTexture != null || this.trailGo.activeInHierarchy || this.isDrawClicker)
		{
			Vector3 vector = Input.mousePosition;
			if (MoeOfLegends.Util.nguiExtraMan.uiCamera != null)
			{
				// Clamped viewport coordinates: on a 1280x720 screen, a pointer at (640, 360)
				// becomes (0.5, 0.5).
				vector.x = Mathf.Clamp01(vector.x / (float)Screen.width);
				vector.y = Mathf.Clamp01(vector.y / (float)Screen.height);
				this.tr.position = MoeOfLegends.Util.nguiExtraMan.uiCamera.camera.ViewportToWorldPoint(vector);
				if (this.isDrawClicker)
				{
					this.clickerGo.transform.position = this.tr.position;
				}
				if (MoeOfLegends.Util.nguiExtraMan.uiCamera.camera.isOrthoGraphic)
				{
					// With an orthographic UI camera, local x and y are rounded to whole units and
					// z is zeroed.
					Vector3 localPosition = this.tr.localPosition;
					localPosition.x = Mathf.Round(localPosition.x);
					localPosition.y = Mathf.Round(localPosition.y);
					localPosition.z = 0f;
					this.tr.localPosition = localPosition;
					if (this.isDrawClicker)
					{
						this.clickerGo.transform.localPosition = this.tr.localPosition;
					}
				}
			}
			else
			{
				// Without a UI camera, the position is an offset from the screen centre: on
				// 1280x720, (1000, 100) becomes (360, -260).
				vector.x -= (float)Screen.width * 0.5f;
				vector.y -= (float)Screen.height * 0.5f;
				vector.x = Mathf.Round(vector.x);
				vector.y = Mathf.Round(vector.y);
				vector.z = 0f;
				this.tr.localPosition = vector;
				if (this.isDrawClicker)
				{
					this.clickerGo.transform.localPosition = this.tr.localPosition;
				}
			}
			if (this.isDragAndDrop)
			{
				bool flag2 = false;
				for (int j = 0; j < Input.touchCount; j++)
				{
					Touch touch2 = Input.GetTouch(j);
					if (touch2.phase == TouchPhase.Ended)
					{
						flag2 = true;
						break;
					}
				}
				if (flag2 || Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1) || Input.GetMouseButtonUp(2))
				{
					// Mouse-up is reported for only one frame, so the release is latched here
					// until FixedUpdate consumes it.
					this.mouseOrTouchUp = true;
				}
			}
			if (this.isDrawClicker)
			{
				if (this.tweenClickerArray != null)
				{
					int k = 0;
					int num = this.tweenClickerArray.Length;
					while (k < num)
					{
						this.tweenClickerArray[k].ResetToBeginning();
						this.tweenClickerArray[k].Play(true);
						k++;
					}
				}
				this.isDrawClicker = false;
			}
		}
	}

	private void FixedUpdate()
	{
		if (this.iconSpr.atlas != null || this.iconTex.mainTexture != null)
		{
			if (this.isDragAndDrop && this.mouseOrTouchUp)
			{
				// Fires only when a callback is set, the UI limit is absent or unlimited, and the
				// hovered object differs from the one at setup; the cursor is cleared either way.
				if (this.emptyDropCB != null && (MoeOfLegends.Util.nguiExtraMan.uiLimit == null || (MoeOfLegends.Util.nguiExtraMan.uiLimit != null && MoeOfLegends.Util.nguiExtraMan.uiLimit.isUnlimited())) && this.lastHoveredObject != UICamera.hoveredObject)
				{
					this.emptyDropCB(this.userData);
				}
				this.clear();
				this.mouseOrTouchUp = false;
			}
		}
	}
}
