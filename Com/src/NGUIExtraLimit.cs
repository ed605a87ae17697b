/*
 * Keeps a list of screen rectangles that decide where the pointer counts as allowed, and draws an
 * overlay around the first one, plus an optional arrow and tooltip. LimitRect, Arrow and Tooltip
 * each turn a rectangle or point, given against an anchor side in pixels or as fractions of the UI
 * camera, into floored pixel coordinates once, when built. The list methods keep the overlay in
 * step with entry 0, while isUnlimited tests Input.mousePosition against every non-null entry.
 * initialize looks up the child sprites, transforms and label by name and hides all three groups,
 * so it must run before anything is drawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static MoeOfLegends.Util;

[AddComponentMenu("NGUIExtra/Limit")]
public class NGUIExtraLimit : NGUIExtraWidget {
	#region public

	/// <summary>
	/// Immutable rectangle whose FinalRect is worked out in the constructor from the UI camera's
	/// pixel size at that moment, so later camera size changes are not reflected.
	/// </summary>
	public class LimitRect {

		public LimitRect(Rect rect, bool drawBackground = true, bool drawTexture = true, UIAnchor.Side side = UIAnchor.Side.BottomLeft, bool isRelative = false) {
			this.rect = rect;
			this.drawBackground = drawBackground;
			this.drawTexture = drawTexture;
			this.side = side;
			this.isRelative = isRelative;
			finalRect = new Rect(rect);
			// Relative values are fractions of the camera: on an 800x600 camera, (0.25, 0.5, 0.5,
			// 0.25) becomes x 200, y 300, width 400, height 150.
			if (isRelative) { // isRelative
				finalRect.x = rect.x * nguiExtraMan.uiCamera.camera.pixelWidth;
				finalRect.y = rect.y * nguiExtraMan.uiCamera.camera.pixelHeight;
				finalRect.width = rect.width * nguiExtraMan.uiCamera.camera.pixelWidth;
				finalRect.height = rect.height * nguiExtraMan.uiCamera.camera.pixelHeight;
			}
			// The anchor moves the origin: middle sides add half the camera width or height
			// (integer division of the int pixel size), right or top sides add the full size, and
			// left or bottom sides add nothing. Center on 800x600 turns x 10, y 20 into 410, 320.
			if (side == UIAnchor.Side.Top || side == UIAnchor.Side.Center
				|| side == UIAnchor.Side.Bottom)
				finalRect.x += nguiExtraMan.uiCamera.camera.pixelWidth / 2;
			else if (side == UIAnchor.Side.TopRight || side == UIAnchor.Side.Right
				|| side == UIAnchor.Side.BottomRight)
				finalRect.x += nguiExtraMan.uiCamera.camera.pixelWidth;
			if (side == UIAnchor.Side.Left || side == UIAnchor.Side.Center
				|| side == UIAnchor.Side.Right)
				finalRect.y += nguiExtraMan.uiCamera.camera.pixelHeight / 2;
			else if (side == UIAnchor.Side.TopLeft || side == UIAnchor.Side.Top
				|| side == UIAnchor.Side.TopRight)
				finalRect.y += nguiExtraMan.uiCamera.camera.pixelHeight;
			// Flooring keeps every edge on a whole pixel, so 410.7 becomes 410.
			finalRect.x = Mathf.Floor(finalRect.x);
			finalRect.y = Mathf.Floor(finalRect.y);
			finalRect.width = Mathf.Floor(finalRect.width);
			finalRect.height = Mathf.Floor(finalRect.height);
		}

		#region properties

		private Rect rect;
		public Rect Rect {
			get { return rect; }
		}

		private Rect finalRect;
		public Rect FinalRect {
			get { return finalRect; }
		}

		private bool drawBackground = true;
		public bool DrawBackground {
			get { return drawBackground; }
		}

		private bool drawTexture = true;
		public bool DrawTexture {
			get { return drawTexture; }
		}

		private UIAnchor.Side side;
		public UIAnchor.Side Side {
			get { return side; }
		}

		private bool isRelative;
		public bool IsRelative {
			get { return isRelative; }
		}

		#endregion

	}

	public class Arrow {

		/// <summary>
		/// The side only shapes finalPosition here and is not stored; angle is kept in degrees and
		/// later applied as a rotation about z.
		/// </summary>
		public Arrow(Vector2 position, float angle, UIAnchor.Side side = UIAnchor.Side.BottomLeft, bool isRelative = false) {
			this.position = position;
			this.angle = angle;
			this.isRelative = isRelative;
			finalPosition = new Vector2(position.x, position.y);
			if (isRelative) { // isRelative
				finalPosition.x = position.x * nguiExtraMan.uiCamera.camera.pixelWidth;
				finalPosition.y = position.y * nguiExtraMan.uiCamera.camera.pixelHeight;
			}
			if (side == UIAnchor.Side.Top || side == UIAnchor.Side.Center
				|| side == UIAnchor.Side.Bottom)
				finalPosition.x += nguiExtraMan.uiCamera.camera.pixelWidth / 2;
			else if (side == UIAnchor.Side.TopRight || side == UIAnchor.Side.Right
				|| side == UIAnchor.Side.BottomRight)
				finalPosition.x += nguiExtraMan.uiCamera.camera.pixelWidth;
			if (side == UIAnchor.Side.Left || side == UIAnchor.Side.Center
				|| side == UIAnchor.Side.Right)
				finalPosition.y += nguiExtraMan.uiCamera.camera.pixelHeight / 2;
			else if (side == UIAnchor.Side.TopLeft || side == UIAnchor.Side.Top
				|| side == UIAnchor.Side.TopRight)
				finalPosition.y += nguiExtraMan.uiCamera.camera.pixelHeight;
			finalPosition.x = Mathf.Floor(finalPosition.x);
			finalPosition.y = Mathf.Floor(finalPosition.y);
		}

		#region properties

		private Vector2 position;
		public Vector2 Position {
			get { return position; }
		}

		private float angle;
		public float Angle {
			get { return angle; }
		}

		private Vector2 finalPosition;
		public Vector2 FinalPosition {
			get { return finalPosition; }
		}

		private bool isRelative;
		public bool IsRelative {
			get { return isRelative; }
		}

		#endregion

	}

	public class Tooltip {

		/// <summary>
		/// Uses the same scaling, anchor offsets and flooring as LimitRect to get the tooltip's
		/// pixel rectangle.
		/// </summary>
		public Tooltip(string text, Rect rect, UIAnchor.Side side = UIAnchor.Side.BottomLeft, bool isRelative = false) {
			this.text = text;
			this.rect = rect;
			this.isRelative = isRelative;
			finalRect = new Rect(rect);
			if (isRelative) { // isRelative
				finalRect.x = rect.x * nguiExtraMan.uiCamera.camera.pixelWidth;
				finalRect.y = rect.y * nguiExtraMan.uiCamera.camera.pixelHeight;
				finalRect.width = rect.width * nguiExtraMan.uiCamera.camera.pixelWidth;
				finalRect.height = rect.height * nguiExtraMan.uiCamera.camera.pixelHeight;
			}
			if (side == UIAnchor.Side.Top || side == UIAnchor.Side.Center
				|| side == UIAnchor.Side.Bottom)
				finalRect.x += nguiExtraMan.uiCamera.camera.pixelWidth / 2;
			else if (side == UIAnchor.Side.TopRight || side == UIAnchor.Side.Right
				|| side == UIAnchor.Side.BottomRight)
				finalRect.x += nguiExtraMan.uiCamera.camera.pixelWidth;
			if (side == UIAnchor.Side.Left || side == UIAnchor.Side.Center
				|| side == UIAnchor.Side.Right)
				finalRect.y += nguiExtraMan.uiCamera.camera.pixelHeight / 2;
			else if (side == UIAnchor.Side.TopLeft || side == UIAnchor.Side.Top
				|| side == UIAnchor.Side.TopRight)
				finalRect.y += nguiExtraMan.uiCamera.camera.pixelHeight;
			finalRect.x = Mathf.Floor(finalRect.x);
			finalRect.y = Mathf.Floor(finalRect.y);
			finalRect.width = Mathf.Floor(finalRect.width);
			finalRect.height = Mathf.Floor(finalRect.height);
		}

		#region properties

		private string text;
		public string Text {
			get { return text; }
		}

		private Rect rect;
		public Rect Rect {
			get { return rect; }
		}

		private Rect finalRect;
		public Rect FinalRect {
			get { return finalRect; }
		}

		private bool isRelative;
		public bool IsRelative {
			get { return isRelative; }
		}

		#endregion

	}

	/// <summary>
	/// When set, isUnlimited reports true whatever the list holds.
	/// </summary>
	public bool isIgnoreLimit;

	#region functions

	public void addLimitRect(NGUIExtraLimit.LimitRect limitRect) {
		if (null != limitRect) {
			// Only the entry at index 0 is drawn, so the overlay is redrawn only when the new
			// entry becomes the first.
			if (0 == limitRects.Count)
				updateDrawLimitRect(limitRect);
			limitRects.Add(limitRect);
		}
	}

	public void removeLimitRect(int index) {
		// An out-of-range index throws from RemoveAt before any redraw. Removing entry 0 redraws
		// with the next entry, or hides the overlay when the list is now empty.
		limitRects.RemoveAt(index);
		if (0 == index)
			updateDrawLimitRect(limitRects.Count > 0 ? limitRects[0] : null);
	}

	public void setLimitRect(int index, NGUIExtraLimit.LimitRect limitRect) {
		// Assigning null at index 0 hides the overlay; the null entry stays in the list and
		// isUnlimited skips it.
		limitRects[index] = limitRect;
		if (0 == index)
			updateDrawLimitRect(limitRect);
	}

	/// <summary>
	/// Can return null if setLimitRect stored null at that index.
	/// </summary>
	public NGUIExtraLimit.LimitRect getLimitRect(int index) {
		return limitRects[index];
	}

	public int getLimitRectCount() {
		return limitRects.Count;
	}

	public void clearAllLimitRects() {
		limitRects.Clear();
		updateDrawLimitRect(null);
	}

	/// <summary>
	/// Returns true when limits are ignored, when the list is empty, when every entry is null, or
	/// when the pointer lies inside any non-null entry.
	/// </summary>
	public bool isUnlimited() {
		if (isIgnoreLimit || 0 == limitRects.Count) return true;
		Vector2 mousePosition = Input.mousePosition;
		bool result = false;
		bool hasRect = false;
		foreach (NGUIExtraLimit.LimitRect limitRect in limitRects) {
			if (null == limitRect) continue;
			hasRect = true;
			Rect rect = limitRect.FinalRect;
			// FinalRect.y marks the top edge, so the rectangle is moved down by its height before
			// Contains: with y 300 and height 150 it covers 150 to 300 against the bottom-left
			// mouse origin.
			rect.y -= rect.height;
			// Stops at the first rectangle that contains the pointer.
			result = result || rect.Contains(mousePosition);
			if (result) break;
		}
		// A list of only nulls counts as unlimited.
		return result || !hasRect;
	}

	/// <summary>
	/// Passing null hides the arrow.
	/// </summary>
	public void setArrow(NGUIExtraLimit.Arrow arrow) {
		updateDrawArrow(arrow);
	}

	/// <summary>
	/// Passing null hides the tooltip.
	/// </summary>
	public void setTooltip(NGUIExtraLimit.Tooltip tooltip) {
		updateDrawTooltip(tooltip);
	}

	#endregion

	#endregion

	#region protected

	/// <summary>
	/// The same child name "arrow" gives both the arrow sprite and its transform, and all three
	/// groups start hidden until a setter or list method shows them.
	/// </summary>
	protected override void initialize() {
		base.initialize();
		leftSpr = getChildControl<UISprite>("left");
		rightSpr = getChildControl<UISprite>("right");
		topSpr = getChildControl<UISprite>("top");
		bottomSpr = getChildControl<UISprite>("bottom");
		rectSpr = getChildControl<UISprite>("rect");
		limitRectTr = getChildControl<Transform>("limit_rect");
		arrowSpr = getChildControl<UISprite>("arrow");
		arrowTr = getChildControl<Transform>("arrow");
		tooltipBackgroundTr = getChildControl<UISprite>("background");
		tooltipLab = getChildControl<UILabel>("text");
		tooltipTr = getChildControl<Transform>("tooltip");
		limitRectTr.gameObject.SetActive(false);
		arrowTr.gameObject.SetActive(false);
		tooltipTr.gameObject.SetActive(false);
	}

	#endregion

	#region private

	#region fields

	/// <summary>
	/// May hold null entries, which isUnlimited skips.
	/// </summary>
	private readonly IList<NGUIExtraLimit.LimitRect> limitRects = new List<NGUIExtraLimit.LimitRect>();
	private Transform limitRectTr;
	private UISprite leftSpr;
	private UISprite rightSpr;
	private UISprite topSpr;
	private UISprite bottomSpr;
	private UISprite rectSpr;
	private Transform arrowTr;
	private UISprite arrowSpr;
	private Transform tooltipTr;
	private UISprite tooltipBackgroundTr;
	private UILabel tooltipLab;

	#endregion

	#region functions

	/// <summary>
	/// Lays out four bands that fill the camera area outside the rectangle, plus a frame, then
	/// toggles them by the entry's flags; null hides the whole group.
	/// </summary>
	private void updateDrawLimitRect(NGUIExtraLimit.LimitRect limitRect) {
		if (null != limitRect) {
			if (null != leftSpr) {
				// Left band sits at the rectangle's left edge, vertically centred on it, with
				// width equal to that edge's distance from the screen's left side.
				leftSpr.transform.localPosition = new Vector3(
					limitRect.FinalRect.x, limitRect.FinalRect.y - limitRect.FinalRect.height / 2f,
					leftSpr.transform.localPosition.z
				);
				leftSpr.transform.localScale = new Vector3(
					limitRect.FinalRect.x, limitRect.FinalRect.height, 1
				);
			}
			if (null != rightSpr) {
				rightSpr.transform.localPosition = new Vector3(
						limitRect.FinalRect.x + limitRect.FinalRect.width,
						limitRect.FinalRect.y - limitRect.FinalRect.height / 2f,
						rightSpr.transform.localPosition.z
					);
				// Right band's width is whatever remains of the camera width past the rectangle's
				// right edge.
				rightSpr.transform.localScale = new Vector3(
					nguiExtraMan.uiCamera.camera.pixelWidth - limitRect.FinalRect.x - limitRect.FinalRect.width,
						limitRect.FinalRect.height, 1
					);
			}
			if (null != topSpr) {
				topSpr.transform.localPosition = new Vector3(
					nguiExtraMan.uiCamera.camera.pixelWidth / 2f,
					limitRect.FinalRect.y, topSpr.transform.localPosition.z
				);
				// Top band spans the full width and runs from the rectangle's top edge to the top
				// of the camera.
				topSpr.transform.localScale = new Vector3(
					nguiExtraMan.uiCamera.camera.pixelWidth,
					nguiExtraMan.uiCamera.camera.pixelHeight - limitRect.FinalRect.y, 1
				);
			}
			if (null != bottomSpr) {
				bottomSpr.transform.localPosition = new Vector3(
					nguiExtraMan.uiCamera.camera.pixelWidth / 2f,
					limitRect.FinalRect.y - limitRect.FinalRect.height,
					bottomSpr.transform.localPosition.z
				);
				// Bottom band spans the full width with height equal to the rectangle's bottom
				// edge, reaching down to the screen's bottom.
				bottomSpr.transform.localScale = new Vector3(
					nguiExtraMan.uiCamera.camera.pixelWidth, limitRect.FinalRect.y - limitRect.FinalRect.height, 1
				);
			}
			if (limitRect.DrawTexture) {
				// The frame extends 4 pixels past each side: a 400x150 rectangle gets a 408x158
				// frame whose corner is 4 pixels left and 4 pixels up.
				rectSpr.transform.localPosition = new Vector3(
					limitRect.FinalRect.x - 4, limitRect.FinalRect.y + 4, rectSpr.transform.localPosition.z
				);
				rectSpr.transform.localScale = new Vector3(limitRect.FinalRect.width + 8, limitRect.FinalRect.height + 8, 1);
			}
			limitRectTr.gameObject.SetActive(true);
			// DrawBackground shows or hides all four bands together; when DrawTexture is false the
			// frame keeps its old placement and is only hidden.
			topSpr.gameObject.SetActive(limitRect.DrawBackground);
			bottomSpr.gameObject.SetActive(limitRect.DrawBackground);
			leftSpr.gameObject.SetActive(limitRect.DrawBackground);
			rightSpr.gameObject.SetActive(limitRect.DrawBackground);
			rectSpr.gameObject.SetActive(limitRect.DrawTexture);
		}
		else {
			limitRectTr.gameObject.SetActive(false);
		}
	}

	private void updateDrawArrow(NGUIExtraLimit.Arrow arrow) {
		if (null != arrow) {
			arrowSpr.transform.localPosition = new Vector3(
				arrow.FinalPosition.x, arrow.FinalPosition.y,
				arrowSpr.transform.localPosition.z
			);
			// Angle is read as degrees about the z axis.
			arrowSpr.transform.localRotation = Quaternion.Euler(0, 0, arrow.Angle);
			arrowTr.gameObject.SetActive(true);
		}
		else {
			arrowTr.gameObject.SetActive(false);
		}
	}

	private void updateDrawTooltip(NGUIExtraLimit.Tooltip tooltip) {
		if (null != tooltip) {
			tooltipLab.text = tooltip.Text;
			// The tooltip is placed at the rectangle's x and y, and only its background is scaled
			// to the rectangle's width and height.
			tooltipTr.transform.localPosition = new Vector3(
				tooltip.FinalRect.x, tooltip.FinalRect.y, tooltipTr.transform.localPosition.z
			);
			tooltipBackgroundTr.transform.localScale = new Vector3(
				tooltip.FinalRect.width, tooltip.FinalRect.height, 1
			);
			tooltipTr.gameObject.SetActive(true);
		}
		else {
			tooltipTr.gameObject.SetActive(false);
		}
	}

	#endregion

	#endregion

}
