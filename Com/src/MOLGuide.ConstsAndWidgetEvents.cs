using MoeOfLegends;
using UnityEngine;

/// <summary>
/// The second half of MOLGuide: the guide-id constants, the parsers of the position and mask
/// strings in the guide table, and the widget events that drive UI_OPEN and UI_CLOSE guides.
/// </summary>
public partial class MOLGuide {
	public static class GameConst {
		/// <summary>
		/// Guide ids (player_guide) that the code refers to.
		/// </summary>
		public enum UserGuideConst {
			/// <summary>
			/// Last guide of the first entry (role chosen, tutorial fight played).
			/// </summary>
			SELECT_ROLE = 700001000,
		}
	}

	static readonly char[] FORMAT_SEPARATORS = { ',', '|', ';', ' ', '(', ')' };

	/// <summary>
	/// Reads an arrow guide's param1: "x,y,direction[,offsetX,offsetY]". x and y are the arrow's
	/// position on the 2D UI, direction is the arrow item (0 to 3) and the offset moves the arrow
	/// against its text. Missing or unreadable numbers count as 0.
	/// </summary>
	static void getPositionAndDirectionFrom2DFormatString(string formatString, out Vector2 position, out int direction, out Vector2 offset) {
		float[] numbers = parseNumbers(formatString, 5);
		position = new Vector2(numbers[0], numbers[1]);
		direction = Mathf.Clamp((int)numbers[2], 0, 3);
		offset = new Vector2(numbers[3], numbers[4]);
	}

	/// <summary>
	/// Reads the mask rect from an arrow guide's finishCondParam4: "xMin,yMin,xMax,yMax[,direct]".
	/// A non-zero fifth number draws the mask transparently, the arrow alone showing where to tap.
	/// The NPC| and OPEN_UI| commands, and any text that is not a rect, give an empty rect, which
	/// leaves the screen unmasked.
	/// </summary>
	static void getMaskRectFromString(string formatString, out Rect rect, out bool isSetPositionDirectly) {
		rect = new Rect(0f, 0f, 0f, 0f);
		isSetPositionDirectly = false;
		if (string.IsNullOrEmpty(formatString) || formatString.StartsWith("NPC|") || formatString.StartsWith("OPEN_UI|")) {
			return;
		}
		float[] numbers = parseNumbers(formatString, 5);
		rect = Rect.MinMaxRect(numbers[0], numbers[1], numbers[2], numbers[3]);
		isSetPositionDirectly = numbers[4] != 0f;
	}

	static float[] parseNumbers(string formatString, int count) {
		float[] numbers = new float[count];
		if (string.IsNullOrEmpty(formatString)) {
			return numbers;
		}
		string[] parts = formatString.Split(FORMAT_SEPARATORS, System.StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < count && i < parts.Length; ++i) {
			float.TryParse(parts[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out numbers[i]);
		}
		return numbers;
	}

	void Start() {
		Util.nguiExtraMan.onWidgetShowE += onWidgetShown;
		Util.nguiExtraMan.onWidgetDestroyE += onWidgetDestroy;
	}

	void OnDestroy() {
		Util.nguiExtraMan.onWidgetShowE -= onWidgetShown;
		Util.nguiExtraMan.onWidgetDestroyE -= onWidgetDestroy;
	}

	/// <summary>
	/// NGUIExtraMan reports a widget that failed to load as null; only real widgets can open a guide.
	/// </summary>
	void onWidgetShown(NGUIExtraWidget widget) {
		if (widget != null) {
			onWidgetShow(widget);
		}
	}
}
