/*
 * Demo GUI that lets the user pick a font, colour, size and animation settings. On Play it clones
 * a template label, copies those settings onto the clone's ParrotDamageText and activates it. Each
 * clone destroys itself when its animation finishes.
 */
using UnityEngine;

public class UnityGUIExample : MonoBehaviour
{
	private string[] fontNames = new string[] { "Font 1", "Font 2", "Font 3", "Font 4", "Font 5", "Font 6", "Font 7", "Font 8" };
	/// <summary>
	/// Names and colours are paired by position, so both arrays must keep the same order and
	/// length.
	/// </summary>
	private string[] fontColorNames = new string[] { "black", "blue", "cyan", "gray", "green", "grey", "magenta", "red", "white", "yellow" };
	private Color[] fontColors =  new Color[] { Color.black, Color.blue, Color.cyan, Color.gray, Color.green, Color.grey, Color.magenta, Color.red, Color.white, Color.yellow };
	
	public ParrotUnityGUILabel templateLabel;
	
	public ParrotDamageText.AnimationStyle animStyle;
	public ParrotEaseType easeType;
	public ParrotAnimationStyle.HorizontalDirection horizDir = ParrotAnimationStyle.HorizontalDirection.HD_CENTER;
	public ParrotAnimationStyle.VerticalDirection vertDir;
	
	public float animSize = 100f;
	public float animTime = 2.0f;
	
	public Font[] fonts;
	public int selectedFontIndex;
	/// <summary>
	/// Index 9 in the colour arrays is yellow.
	/// </summary>
	public int selectedFontColorIndex = 9;
	public int fontSize;
	
	private int index;
	
	private void OnGUI()
	{
		// Font combo
		GUI.Label( new Rect( 0, 0, 40, 20 ), "Font:" );
		// fonts is indexed by this selection, so it needs at least as many entries as fontNames.
		selectedFontIndex = GUI.SelectionGrid( new Rect( 40, 0, 600, 20 ), selectedFontIndex, fontNames, fontNames.Length );
		
		// Color combo
		GUI.Label( new Rect( 0, 20, 40, 20 ), "Color:" );
		// Ten colours over five columns make two rows.
		selectedFontColorIndex = GUI.SelectionGrid( new Rect( 40, 20, 375, 50 ), selectedFontColorIndex, fontColorNames, fontColorNames.Length / 2 );
		
		// NormalText size slider
		GUI.Label( new Rect( 0, 70, 80, 20 ), "Size: " + fontSize );
		// The slider returns a float, which is truncated to a whole size from 2 to 100.
		fontSize = (int)GUI.HorizontalSlider( new Rect( 80, 70, 335, 20 ), fontSize, 2, 100 );

		// Play button
		if ( GUI.Button( new Rect( 0, 90, 80, 20 ), "Play" ) && templateLabel != null )
		{
			// The template stays untouched; each press makes a new copy.
			ParrotUnityGUILabel newDt = Instantiate( templateLabel ) as ParrotUnityGUILabel;
			newDt.style.font = fonts[selectedFontIndex];
			newDt.style.normal.textColor = fontColors[selectedFontColorIndex];
			newDt.style.fontSize= fontSize;
			
			ParrotDamageText tmp = newDt.GetComponent<ParrotDamageText>();
			tmp.animStyle = animStyle;
			tmp.easeType = easeType;
			tmp.size = animSize;
			tmp.horizDir = horizDir;
			tmp.vertDir = vertDir;
			tmp.time = animTime;
			// index counts up with each press, so successive sprinkler texts take successive slots
			// of the fan.
			tmp.index = index++;
			tmp.fontSize = fontSize;
			
			// Destroying each clone when it finishes stops repeated plays from piling up objects.
			tmp.onFinishedE += delegate( GameObject go )
			{
				Destroy( go );
			};
			
			// The fields are set before activation, and ParrotDamageText reads them in reset,
			// which its Start calls later, so they take effect.
			newDt.gameObject.SetActive( true );
		}
	}
}
