/*
 * Drives one tooltip panel with an optional title row, a text body and up to two buttons. The
 * chaining setters only record content and the hasTitle/hasButtons flags. A show method then runs
 * layout() to stack the visible parts downward and size the background, positions the panel and
 * activates it. A button click runs the stored callback with its user data and then clears the
 * shared tooltip. That clear calls hide(), which empties the content, drops the callbacks,
 * deactivates the panel and resets isUpdated.
 */
using UnityEngine;

public class NGUIExtraTooltipItem : NGUIExtraSubWidget
{
    public delegate void ButtonCallback(object userData);
	
	/// <summary>
	/// Height reserved for the title row in layout(); BUTTONS_HEIGHT does the same for the button
	/// row.
	/// </summary>
	public const int TITLE_HEIGHT = 80;
	
	public const int BUTTONS_HEIGHT = 70;
	
	public UISprite iconSpr;
	
	public UILabel titleLab;
	
	public UILabel csLab;
	
	public NGUIExtraComponent titleCmp;
	
	public UILabel textLab;
	
	public UISprite backgroundSpr;
	
	public NGUIExtraButton leftBtn;
	
	public NGUIExtraButton rightBtn;
	
	public UILabel leftLab;
	
	public UILabel rightLab;
	
	public NGUIExtraComponent buttonsCmp;
	
	/// <summary>
	/// Size computed by the last layout(); positioning uses it wherever requireSize gives no
	/// positive value.
	/// </summary>
	public Vector2 size;
	
	private bool hasTitle;
	
	private bool hasButtons;

    private event ButtonCallback leftCB;

    private event ButtonCallback rightCB;

    private object leftUserData;

    private object rightUserData;

    /// <summary>
    /// Set each frame in Update while the panel is active and cleared by hide();
    /// NGUIExtraTooltip.clear only hides items where it is true.
    /// </summary>
    internal bool isUpdated;
	
	//--------------------------------------------
	
	public NGUIExtraTooltipItem setTitle(UIAtlas iconAtlas, string iconSpriteName, string title, string cs)
	{
		iconSpr.atlas = iconAtlas;
		iconSpr.spriteName = iconSpriteName;
		titleLab.text = title;
		csLab.text = cs;
		
		hasTitle = true;
		
		return this;
	}
	
	public NGUIExtraTooltipItem setText(string text)
	{
		textLab.text = text;
		
		// Button descriptions are blanked here, so setButtonsDesc must come after setText for its
		// text to remain.
		leftLab.text = string.Empty;
		rightLab.text = string.Empty;
		
		return this;
	}
	
	public NGUIExtraTooltipItem setButtons(
		string rightText, ButtonCallback rightCB, object rightUserData,
		string leftText = null, ButtonCallback leftCB = null, object leftUserData = null)
	{
		if (!string.IsNullOrEmpty(leftText))
		{
			leftBtn.textLab.text = leftText;
			leftBtn.CachedGo.SetActive(true);
			leftBtn.Enable = true;
		}
		else
		{
			leftBtn.CachedGo.SetActive(false);
		}
		
		// Callbacks are added with +=, so calling setButtons twice before hide() leaves both
		// registered.
		if (leftCB != null) this.leftCB += leftCB;
		
		this.leftUserData = leftUserData;
		
		if (!string.IsNullOrEmpty(rightText))
		{
			rightBtn.textLab.text = rightText;
			rightBtn.CachedGo.SetActive(true);
			rightBtn.Enable = true;
		}
		else
		{
			rightBtn.CachedGo.SetActive(false);
		}
		
		if (rightCB != null) this.rightCB += rightCB;
		
		this.rightUserData = rightUserData;
		
		// The button row is laid out when either button has text.
		hasButtons = !string.IsNullOrEmpty(rightText) || !string.IsNullOrEmpty(leftText);
		
		return this;
	}
	
	public NGUIExtraTooltipItem setButtonsDesc(string rightDesc, string leftDesc)
	{
		rightLab.text = rightDesc;
		leftLab.text = leftDesc;
		
		return this;
	}

    public void showWithMouse(Vector2 offset = default, Vector2 requireSize = default, bool useScreenSpace = false)
    {
        layout();

        // In screen-space mode the offset is added to the mouse position here and setPositon skips
        // its own offset step; otherwise setPositon applies the offset after clamping.
        Vector2 position = useScreenSpace ? new Vector2(offset.x + Input.mousePosition.x, offset.y + Input.mousePosition.y) : (Vector2)Input.mousePosition;
        setPositon(useScreenSpace, offset, position, requireSize);

        CachedGo.SetActive(true);
    }

	public void showWithMouseWithoutAutoPose(Vector2 offset, Vector2 requireSize, bool useScreenSpace = false)
	{
		layout();
		
		// Places the panel's corner at the point with only right-edge and bottom clamping, using
		// the size from layout().
		setPositonWithoutAutoPose(Input.mousePosition);
		
		CachedGo.SetActive(true);
	}
	
	public void showAt(Vector2 position, Vector2 offset, Vector2 requireSize, bool useScreenSpace = false)
	{
		layout();
		
		position = useScreenSpace ? new Vector2(offset.x + position.x, offset.y + position.y) : position;
		
		setPositon(useScreenSpace, offset, position, requireSize);

		CachedGo.SetActive(true);
	}
	
	public void showAtWithoutAutoPose(Vector2 position)
	{
		layout();
		
		setPositonWithoutAutoPose(position);
		
		CachedGo.SetActive(true);
	}
	
	public void hide()
	{
		iconSpr.spriteName = string.Empty;
		iconSpr.atlas = null;
		titleLab.text = string.Empty;
		csLab.text = string.Empty;
		
		hasTitle = false;
		
		textLab.text = string.Empty;
		
		leftBtn.textLab.text = string.Empty;
		
		if (leftCB != null) leftCB = null;
		
		leftUserData = null;
		
		rightBtn.textLab.text = string.Empty;
		
		if (rightCB != null) rightCB = null;
		
		rightUserData = null;
		
		hasButtons = false;
		
		CachedGo.SetActive(false);

        isUpdated = false;
	}
	
	//---------------------------------------------
	
	protected override void initialize ()
	{
		base.initialize();
		
		// Unassigned references are found by child name; the buttons must resolve before their
		// description labels, which are searched under each button's transform.
		if (iconSpr == null) iconSpr = getChildControl<UISprite>("spr_icon");
		if (titleLab == null) titleLab = getChildControl<UILabel>("lab_title");
		if (csLab == null) csLab = getChildControl<UILabel>("lab_cs");
		
		if (titleCmp == null) titleCmp = getChildControl<NGUIExtraComponent>("title");
		
		if (textLab == null) textLab = getChildControl<UILabel>("lab_text");
		
		if (backgroundSpr == null) backgroundSpr = getChildControl<UISprite>("spr_background");
		
		if (leftBtn == null) leftBtn = getChildControl<NGUIExtraButton>("btn_left");
		leftBtn.clickCallbacks.Add(onBtnLeftClicked);
		
		if (rightBtn == null) rightBtn = getChildControl<NGUIExtraButton>("btn_right");
		rightBtn.clickCallbacks.Add(onBtnRightClicked);
		
		if (leftLab == null) leftLab = getChildControl<UILabel>("lab_desc", 0, leftBtn.CachedTr);
		if (rightLab == null) rightLab = getChildControl<UILabel>("lab_desc", 0, rightBtn.CachedTr);
		
		if (buttonsCmp == null) buttonsCmp = getChildControl<NGUIExtraComponent>("buttons");
	}
	
	protected override void terminate ()
	{
		base.terminate();
	}

    internal void Update()
    {
        isUpdated = true;
    }

    private void onBtnLeftClicked(NGUIExtraControl sender)
	{
		if (leftCB != null) leftCB(leftUserData);

        // Clearing after the callback also hides this panel.
        MoeOfLegends.Util.nguiExtraMan.uiTooltip.clear();
	}
	
	private void onBtnRightClicked(NGUIExtraControl sender)
	{
		if (rightCB != null) rightCB(rightUserData);

        MoeOfLegends.Util.nguiExtraMan.uiTooltip.clear();
	}
	
	private void layout()
	{
		// Parts stack downward from the title's local y. Example with the title at y 0, a title,
		// 100-high text and buttons: the text goes at -80, the buttons at -190, the end is -260,
		// so the background is 260 high.
		float curPosY = titleCmp.CachedTr.localPosition.y;
		
		if (hasTitle)
		{
			titleCmp.CachedGo.SetActive(true);
			
			curPosY -= TITLE_HEIGHT;
		}
		else
		{
			titleCmp.CachedGo.SetActive(false);
		}

        float textLabHeight = textLab.drawingDimensions.w - textLab.drawingDimensions.y;
        textLab.cachedTransform.localPosition = new Vector3(
            textLab.cachedTransform.localPosition.x,
			curPosY,
            textLab.cachedTransform.localPosition.z);

		// The 10 is a gap below the text; empty text takes no space, though its label is still
		// moved.
		if (!string.IsNullOrEmpty(textLab.text)) curPosY -= textLabHeight + 10;

        if (hasButtons)
		{
			buttonsCmp.CachedGo.SetActive(true);
			buttonsCmp.CachedTr.localPosition = new Vector3(
				buttonsCmp.CachedTr.localPosition.x,
				curPosY,
				buttonsCmp.CachedTr.localPosition.z);
			
			curPosY -= BUTTONS_HEIGHT;
		}
		else
		{
			buttonsCmp.CachedGo.SetActive(false);
		}
		
		backgroundSpr.height = (int)Mathf.Abs(curPosY);
		
		size = new Vector2(backgroundSpr.width, backgroundSpr.height);
	}
	
	private void setPositon(bool useScreenSpace, Vector2 offset, Vector2 position, Vector2 requireSize)
	{
		// Scaling by pixelSizeAdjustment puts the point and the screen size in the same UI units
		// before the comparisons.
		position *= MoeOfLegends.Util.nguiExtraMan.uiRoot.pixelSizeAdjustment;
		
		int screenWidth = (int)(Screen.width * MoeOfLegends.Util.nguiExtraMan.uiRoot.pixelSizeAdjustment);
		int screenHeight = (int)(Screen.height * MoeOfLegends.Util.nguiExtraMan.uiRoot.pixelSizeAdjustment);
		
		// 其實很不安全
		Vector2 pickedSize = new Vector2(requireSize.x > float.Epsilon ? requireSize.x : size.x, requireSize.y > float.Epsilon ? requireSize.y : size.y);
		
		Rect rect;
		
		// A point in the lower 38.2% of the screen gets the panel above it, otherwise below; past
		// 61.8% of the width it goes left, otherwise right. rect.y is the top edge. Example: a
		// 1000x1000 screen with a 300x260 panel at (800, 200) gives x 500, y 460.
		if (position.y < screenHeight * (1 - 0.618f))
		{
			// 靠左下
			if (position.x > screenWidth * 0.618f)
			{
				rect = new Rect(position.x - pickedSize.x, position.y + pickedSize.y, pickedSize.x, pickedSize.y);
				
				if (rect.x < 0) rect.x = 0;
				// This sets the top edge to screenHeight, so the panel does not extend past the
				// top.
				if (rect.y > screenHeight) rect.y -= rect.y - screenHeight;
				
				if (!useScreenSpace) rect.x -= offset.x;
			}
			// 靠右下
			else
			{
				rect = new Rect(position.x, position.y + pickedSize.y, pickedSize.x, pickedSize.y);
				
				// Shifts left by the overflow so the right edge lands on screenWidth.
				if (rect.x + rect.width > screenWidth) rect.x -= rect.x + rect.width - screenWidth;
				if (rect.y > screenHeight) rect.y -= rect.y - screenHeight;
				
				if (!useScreenSpace) rect.x += offset.x;
			}
			
			// The offset moves the panel away from the point on both axes: up here, down in the
			// lower-placement branch, left or right matching the side chosen.
			if (!useScreenSpace) rect.y += offset.y;
		}
		else
		{
			// 靠左上
			if (position.x > screenWidth * 0.618f)
			{
				rect = new Rect(position.x - pickedSize.x, position.y, pickedSize.x, pickedSize.y);

				if (rect.x < 0) rect.x = 0;
				// This sets the top edge to the panel height, so the bottom edge sits at 0.
				if (rect.y - rect.height < 0) rect.y += rect.height - rect.y;

				if (!useScreenSpace) rect.x -= offset.x;
			}
			// 靠右上
			else
			{
				rect = new Rect(position.x, position.y, pickedSize.x, pickedSize.y);

				if (rect.x + rect.width > screenWidth) rect.x -= rect.x + rect.width - screenWidth;
				if (rect.y - rect.height < 0) rect.y += rect.height - rect.y;

				if (!useScreenSpace) rect.x += offset.x;
			}
			
			if (!useScreenSpace) rect.y -= offset.y;
		}
		
		CachedTr.localPosition = new Vector3(rect.x, rect.y, CachedTr.localPosition.z);
	}
	
	private void setPositonWithoutAutoPose(Vector2 position)
	{
		position *= MoeOfLegends.Util.nguiExtraMan.uiRoot.pixelSizeAdjustment;
		
		int screenWidth = (int)(Screen.width * MoeOfLegends.Util.nguiExtraMan.uiRoot.pixelSizeAdjustment);
		
		Rect rect = new Rect(position.x, position.y, size.x, size.y);
		
		if (rect.x + rect.width > screenWidth) rect.x -= rect.x + rect.width - screenWidth;
		if (rect.y - rect.height < 0) rect.y += rect.height - rect.y;
		
		CachedTr.localPosition = new Vector3(rect.x, rect.y, CachedTr.localPosition.z);
	}
}
