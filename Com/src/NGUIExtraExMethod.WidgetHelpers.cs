using UnityEngine;

	/// <summary>
	/// Helpers on NGUI widgets: forcing a toggle's state, resetting a scroll view reliably and
	/// reading a sprite's edge.
	/// </summary>
	public static partial class NGUIExtraExMethod{
		/// <summary>
		/// Sets the state even where value refuses it (unchecking the checked toggle of a group),
		/// so a group can be cleared before one member is checked.
		/// </summary>
		public static void SetValueEx(this UIToggle toggle,bool state)
		{
			toggle.Set(state);
		}

		/// <summary>
		/// Stops any spring still pulling the content, puts it back at its start, and then keeps a
		/// list shorter than the view inside the clip region.
		/// </summary>
		public static void ResetPositionEx(this UIScrollView scrollView)
		{
			scrollView.DisableSpring();
			scrollView.ResetPosition();
			scrollView.RestrictWithinBounds(true);
		}

		/// <summary>
		/// The y of the sprite's top edge in its parent's space, whatever its pivot: for a sprite
		/// at y 10 with height 100 and a bottom pivot this is 110.
		/// </summary>
		public static float GetGlobalH(this UISprite sprite)
		{
			Transform tfm = sprite.cachedTransform;
			return tfm.localPosition.y + (1f - sprite.pivotOffset.y) * sprite.height * tfm.localScale.y;
		}
	}
