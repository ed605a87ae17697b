/*
 * Shows a confirm prompt with a message, a title, OK, optional cancel and close buttons, and an
 * optional "don't show again" checkbox. setup stores the callbacks and user data, shows or hides
 * the buttons and sets up the checkbox from the named stored flag. If that flag is already set,
 * setup accepts at once through onBtnOkClicked. After a one-frame wait, starting calls setText,
 * which wraps the message and stretches the layout to fit it. Every button handler runs its
 * callback and then destroys the prompt.
 */
using UnityEngine;
using System.Collections;
using MoeOfLegends;

public class NGUIExtraNoticePrompt : NGUIExtraSubWidget
{
	#region public widget
	public UILabel titleLab;
	public UILabel messageLab;
	public UISprite[] backgroundSprList;
	public UISprite frameSpr;
	public UIButton okBtn;
	public UIButton cancelBtn;
	public UIButton closeBtn;
	public UIToggle notShowAgainChk;
	public Transform[] topTrs;
	public Transform[] bottomTrs;
    
	#endregion
	#region private logic

	// Callbacks for buttons.
	private event NGUIExtraNotice.ButtonCallback onBtnOkClickedE;
	private event NGUIExtraNotice.ButtonCallback onBtnCancelClickedE;
	private event NGUIExtraNotice.ButtonCallback onBtnCloseClickedE;

	// User data.
	private object okBtnUserData = null;
	private object cancelBtnUserData = null;
	private object closeBtnUserData = null;
	// Original Message
	private string msg = null;
	// Not show again(need to remember user select)
	private string notShowAgainVariableName = string.Empty;
	/// <summary>
	/// Fallback height to reclaim when the checkbox is hidden and has no BoxCollider to measure.
	/// </summary>
	private static int CHECKBOX_NOT_SHOW_AGAIN_HEIGHT = 60;
	#endregion
	#region public method 
	public void setup(string msg, string title, bool showBtnClose, bool showBtnCancel, Color textColor, Color titleColor, 
	                  NGUIExtraNotice.ButtonCallback onBtnOkClicked, object btnOkUserData, 
	                  NGUIExtraNotice.ButtonCallback onBtnCancelClicked, object btnCancelUserData,
	                  NGUIExtraNotice.ButtonCallback onBtnCloseClicked, object btnCloseUserData,
					  string notShowAgainVariableName)
	{
		this.onBtnOkClickedE = onBtnOkClicked;
		this.okBtnUserData = btnOkUserData;
		this.onBtnCancelClickedE = onBtnCancelClicked;
		this.cancelBtnUserData = btnCancelUserData;
		this.onBtnCloseClickedE = onBtnCloseClicked;
		this.closeBtnUserData = btnCloseUserData;		

		if (cancelBtn != null)
		{
			cancelBtn.gameObject.SetActive(showBtnCancel);
		}
		if (closeBtn != null)
		{
			closeBtn.gameObject.SetActive(showBtnClose);
		}
		this.notShowAgainVariableName = notShowAgainVariableName;
		// A non-empty name turns on the checkbox and loads its state through
		// Util.getNotShowAgainVariable.
		if (!string.IsNullOrEmpty(this.notShowAgainVariableName))
		{
			if (notShowAgainChk != null)
			{
				notShowAgainChk.gameObject.SetActive(true);
			}
			if (notShowAgainChk != null)
			{
				notShowAgainChk.value = Util.getNotShowAgainVariable(this.notShowAgainVariableName);
			}
			// A stored true skips user interaction: the OK callback fires now and the prompt is
			// queued for destruction.
			if (notShowAgainChk != null && notShowAgainChk.value == true)
			{
				this.onBtnOkClicked();
			}
		}
		else
		{
			if (notShowAgainChk != null)
			{
				notShowAgainChk.gameObject.SetActive(false);
			}
		}
		// Save original message.
		this.msg = msg;
		setTextColor(textColor);
		setTitle(title);
		setTitleColor(titleColor);
	}
	
	/// <summary>
	/// The layout changes are added to the current sizes and positions, so this expects to run once
	/// on the prefab's one-line layout; calling it again grows the layout again.
	/// </summary>
	public void setText(string text) {
		if (messageLab != null) {
			messageLab.UpdateNGUIText();
			NGUIText.WrapText(text, out text);
			messageLab.text = text;
			Vector2 printedSize = NGUIText.CalculatePrintedSize(text);
			printedSize.x *= messageLab.transform.localScale.x;
			printedSize.y *= messageLab.transform.localScale.y;

			// delta is the height the text needs beyond one line of the font size: 60 printed at
			// font size 20 gives 40.
			float delta = printedSize.y - messageLab.fontSize;			

			// The growth is split between top and bottom; with delta 40 the top items move up 20
			// and the bottom items down 20.
			int posOffset = Mathf.CeilToInt(delta / 2);
			if (topTrs != null) {
				for (int i = 0, count = topTrs.Length; i < count; ++i) {
					topTrs[i].localPosition = new Vector3(topTrs[i].localPosition.x, topTrs[i].localPosition.y + posOffset, topTrs[i].localPosition.z);
				}
			}
			
			if (bottomTrs != null) {
				for (int i = 0, count = bottomTrs.Length; i < count; ++i) {
					bottomTrs[i].localPosition = new Vector3(bottomTrs[i].localPosition.x, bottomTrs[i].localPosition.y - posOffset, bottomTrs[i].localPosition.z);
				}
			}

			float delta2 = 0f;

			// When the checkbox is absent or hidden, delta2 holds its height so the background can
			// give that space back.
			if (notShowAgainChk == null || !notShowAgainChk.gameObject.activeInHierarchy) {
				BoxCollider box = notShowAgainChk != null ? notShowAgainChk.collider as BoxCollider : null;
				if (notShowAgainChk == null || box == null) {
					delta2 = CHECKBOX_NOT_SHOW_AGAIN_HEIGHT;
				} else {
					delta2 = box.size.y;
				}
			}

			if (backgroundSprList != null) {
				// Mathf.Min limits this loop to the first sprite, the only one that takes the
				// checkbox adjustment.
				for (int i = 0; i < Mathf.Min(backgroundSprList.Length, 1); ++i) {
					UISprite sprite = backgroundSprList[i];
					if (delta2 < 0f || delta2 > 0f) {
						// Example: delta 40 and delta2 60 move the sprite up 30 and change its
						// height by ceil(-20), which is -20.
						sprite.transform.localPosition = new Vector3(sprite.transform.localPosition.x, sprite.transform.localPosition.y + Mathf.CeilToInt(delta2/2), sprite.transform.localPosition.z);
					}
					sprite.height += Mathf.CeilToInt(delta - delta2);
				}

				// Any other background sprites grow by the text delta only.
				for (int i = 1; i < backgroundSprList.Length; ++i) {
					UISprite sprite = backgroundSprList[i];
					sprite.height += Mathf.CeilToInt(delta);
				}
			}
			
			if (frameSpr != null) {
				if (delta2 < 0f || delta2 > 0f) {
					frameSpr.transform.localPosition = new Vector3(frameSpr.transform.localPosition.x, frameSpr.transform.localPosition.y + Mathf.CeilToInt(delta2/2), frameSpr.transform.localPosition.z);
				}
				frameSpr.height += Mathf.CeilToInt(delta - delta2);
			}
		}
	}
	
	public void setTitle(string title) {
		if (titleLab != null) {
			titleLab.text = title;
		}
	}

	public void setTextColor(Color textColor) {
		if (messageLab != null && textColor != Color.clear) {
			messageLab.color = textColor;
		}
	}

	public void setTitleColor(Color titleColor) {
		if (titleLab != null && titleColor != Color.clear) {
			titleLab.color = titleColor;
		}
	}
	#endregion
	#region inherit NGUIExtraSubWidget
	protected override void initialize() {
		base.initialize();
	}
	protected override void starting() {
		base.starting();
		StartCoroutine(delaySetText(msg));
	}

	protected override void terminate()
	{
		base.terminate();
	}
	#endregion
	#region NGUIController method.
	private IEnumerator delaySetText(string msg) {
		yield return new WaitForEndOfFrame();
		setText(msg);
	}

	public void onBtnOkClicked()
	{
		if (onBtnOkClickedE != null)
		{
			onBtnOkClickedE(okBtnUserData);
			// The checkbox state is saved only when an OK callback exists.
			if (!string.IsNullOrEmpty(notShowAgainVariableName) && notShowAgainChk != null)
			{
				Util.setNotShowAgainVariable(notShowAgainVariableName, notShowAgainChk.value);
			}
		}
		UnityEngine.Object.Destroy(gameObject);
	}
	
	public void onBtnCancelClicked()
	{
		if (onBtnCancelClickedE != null)
		{
			onBtnCancelClickedE(cancelBtnUserData);
		}
		UnityEngine.Object.Destroy(gameObject);
	}

	public void onBtnCloseClicked()
	{
		if (onBtnCloseClickedE != null)
		{
			onBtnCloseClickedE(closeBtnUserData);
		}
		
		// Close runs the close callback and then the cancel path, so both callbacks fire before
		// destruction.
		onBtnCancelClicked();
	}
	#endregion
}
