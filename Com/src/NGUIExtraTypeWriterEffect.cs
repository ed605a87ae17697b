using UnityEngine;

/// <summary>
/// Attach to UILabel to make it look like the text is being typed out one character at a time.
/// </summary>

[RequireComponent(typeof(UILabel))]
[AddComponentMenu("NGUIExtra/Typewriter Effect")]
public class NGUIExtraTypeWriterEffect : MonoBehaviour
{
	/// <summary>
	/// Number of characters to be shown per second.
	/// </summary>

	public int charsPerSecond = 40;

    /// <summary>
    /// Text given here is wrapped into this.text for revealing; with null text the label's own text
    /// is wrapped in place instead and this.text is left as it was.
    /// </summary>
    public void setup(UILabel lab, string text)
    {
        if (lab != null)
        {
            mLabel = lab;
            mLabel.UpdateNGUIText();

            if (text != null)
            {
                NGUIText.WrapText(text, out this.text);
            }
            else
            {
                string saveText;
                NGUIText.WrapText(mLabel.text, out saveText);
                mLabel.text = saveText;
            }
        }
    }

	void Update ()
	{
        if (mLabel == null)
        {
            mLabel = GetComponent<UILabel>();
            mLabel.UpdateNGUIText();
            NGUIText.WrapText(mLabel.text, out text);
        }

		// Once every character is shown the component removes itself, so it runs only once per
		// attachment.
		if (mOffset < text.Length)
		{
			if (mNextChar <= Time.time)
			{
				// Kept at least 1 so the delay below never divides by zero.
				charsPerSecond = Mathf.Max(1, charsPerSecond);

				// Periods are pauses
				float delay = 1f / charsPerSecond;
				char c = text[mOffset];

				// A carriage return is skipped together with the following character in the same
				// step.
				if( c == '\r' ) {
					mOffset++;
					c = text[ mOffset ];
				} else if ( c == '[' ) {
					// NGUI markup in brackets is revealed in one step so half a tag is never
					// shown.
					int closeBracket = text.IndexOf( ']', mOffset );
					if ( closeBracket > mOffset ) {
						mOffset = closeBracket;
					}
				}
				// Pauses last four times as long, e.g. 0.1 s instead of 0.025 s at 40 characters
				// per second.
				if( c == '.' || c=='\n' || c == '!' || c == '?' || c == ' ') delay *= 4f;

				mNextChar =  Time.time + delay;
                mLabel.text = text.Substring(0, ++mOffset);
			}
		}
		else Destroy(this);
	}

    public string text;

    UILabel mLabel;
	int mOffset = 0;
	float mNextChar = 0f;
}
