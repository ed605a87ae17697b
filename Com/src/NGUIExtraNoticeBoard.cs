/*
 * Shows a self-dismissing notice strip that stacks under notices already on screen, floats upward,
 * fades out and then destroys itself. The owner calls setup with the text, colours and the boards
 * already showing. The starting hook waits for the end of the frame and then calls setText, which
 * wraps and measures the text and sizes the background around it. setText then places the panel
 * one step below the lowest existing board and records its own y in beginOfY, which later boards
 * read to stack beneath it. It also builds the five-second tween flow whose completion destroys
 * the board.
 */
using UnityEngine;
using System.Collections;
using System;

public class NGUIExtraNoticeBoard : NGUIExtraSubWidget {
	#region public widget	
	public UILabel textLab;
	public UISprite backgroundSpr;
	public UIPanel uiPanel;
	#endregion
	#region public logic
	//time stamp of being showing.
	[HideInInspector]
	public float startTime = 0.0f;
	#endregion
	#region private widget
	#endregion
	#region private logic
	// Original text.
	private string msg = null;
	//Notice board's start position of y.
	private float beginOfY;
	//existing dialogs
	private NGUIExtraNoticeBoard[] existingBoardDlgs;
	// Show and hide animation.
	private GoTweenFlow flow;
	#endregion
	#region public method 
	/// <summary>
	/// Color.clear for either colour keeps the prefab's colour, because the setters skip it.
	/// </summary>
	public void setup(string msg, Color textColor, Color backgroundColor, NGUIExtraNoticeBoard[] boardDlgs) {
		this.msg = msg;
		this.existingBoardDlgs = boardDlgs;
		setTextColor(textColor);
		setBackgroundColor(backgroundColor);
	}
	public string getText() {
		return msg;
	}
	/// <summary>
	/// Size example: printed 250x25 at scale 1 is clamped to 302x25, rounded to 302x26, and gives a
	/// 342x36 background.
	/// </summary>
	public void setText(string text, bool isAnim = true) {
		if (textLab != null) {
			textLab.MakePixelPerfect();
			textLab.UpdateNGUIText();
			// msg is overwritten with the wrapped text, so getText returns the version that is on
			// screen.
			NGUIText.WrapText(text, out msg);
			textLab.text = msg;
			Vector2 printedSize = NGUIText.CalculatePrintedSize(msg);
			printedSize.x *= textLab.transform.localScale.x;
			printedSize.y *= textLab.transform.localScale.y;
			if (printedSize.x < 302f) {
				printedSize.x = 302f;
			}
			if (printedSize.y < 18f) {
				printedSize.y = 18f;
			}
			// Make it to even number.
			if (printedSize.y % 2 != 0) {
				printedSize.y++;
			}

			if (backgroundSpr != null) {
				backgroundSpr.width = (int)printedSize.x + 40;
				backgroundSpr.height = (int)printedSize.y + 10;
			}
		}

		if( uiPanel != null ) {
			/*result of position y.If have existing dialogs.*/
			float resultPosY = float.MaxValue;

			// A board that has not yet run setText still has beginOfY 0, so it counts as sitting
			// at y 0.
			if (existingBoardDlgs != null && existingBoardDlgs.Length > 0) {
                for (int i = 0, count = existingBoardDlgs.Length; i < count; ++i) {
					if( existingBoardDlgs[i].beginOfY < resultPosY ) {
						resultPosY = existingBoardDlgs[i].beginOfY;
					}
				}
				// Offset to make it at next line. 
				resultPosY -= backgroundSpr.cachedTransform.localScale.y;
				uiPanel.cachedTransform.localPosition = new Vector3( uiPanel.cachedTransform.localPosition.x, resultPosY, uiPanel.cachedTransform.localPosition.z );
			}
			//Save my begin position y for other notice board.
			beginOfY = uiPanel.cachedTransform.localPosition.y;

			// Without animation no flow is built, so nothing destroys the board; the owner must
			// remove it.
			if (isAnim) {	
				//Anim.
				if (flow != null) {
					flow.complete();
					flow.destroy();
					flow = null;
				}
				flow = new GoTweenFlow(new GoTweenCollectionConfig().setIterations(1).onComplete(delegate(AbstractGoTween obj) {
					destroy();
				}));
				flow.autoRemoveOnComplete = true;
				GoTweenChain moveChain = new GoTweenChain();
				// Relative moves: the panel rises 50 units over 1 s, holds for 3 s, then rises
				// another 50 over 1 s.
				moveChain.append(new GoTween(uiPanel.cachedTransform, 1f, new GoTweenConfig().setEaseType(GoEaseType.CubicOut).localPosition(new Vector3(0f, 50f, 0f), true).setIterations(1)));
				moveChain.appendDelay(3f);
				moveChain.append(new GoTween(uiPanel.cachedTransform, 1f, new GoTweenConfig().setEaseType(GoEaseType.CubicOut).localPosition(new Vector3(0f, 50f, 0f), true).setIterations(1)));
				flow.insert(0f, moveChain);
				// The fade starts at 4 s and lasts 1 s, so the flow ends at 5 s and its onComplete
				// destroys the board.
				flow.insert(4f, new GoTween(uiPanel, 1f, new GoTweenConfig().setEaseType(GoEaseType.QuadInOut).floatProp("alpha", 0f).setIterations(1)));
				flow.play();
			}
		}
	}
	
	public void setTextColor(Color textColor) {
		if (textLab != null && textColor != Color.clear) {
			textLab.color = textColor;
		}
	}
	
	public void setBackgroundColor(Color backgroundColor) {
		if (backgroundSpr != null && backgroundColor != Color.clear) {
			backgroundSpr.color = backgroundColor;
		}
	}
	
	public void destroy() {
		UnityEngine.Object.Destroy(gameObject);
	}
	#endregion
	#region inherit NGUIExtraSubWidget
	protected override void initialize() {
		base.initialize();
		if (textLab != null) {
			msg = textLab.text;
		}
		startTime = Time.realtimeSinceStartup;
	}
	protected override void starting() {
		base.starting();
		StartCoroutine(delaySetText(msg));
	}
	protected override void terminate() {
		base.terminate();
	}
	#endregion
	#region private method
	/// <summary>
	/// The one-frame wait gives NGUI a frame to set up the label before it is measured.
	/// </summary>
	private IEnumerator delaySetText(string msg) {
		yield return new WaitForEndOfFrame();
		setText(msg);
	}
	#endregion
}
