/*
 * Follows the same path as the action animation, but the target starts at double size and shrinks
 * to normal over the first tenth.
 */
using UnityEngine;

public class ParrotActionStickyAnimation : ParrotActionAnimation
{
	public override void update( float percent )
	{
		if ( targetTr != null )
		{
			float horizRatio = Mathf.Pow( percent, 6 );
			float horizVal = size * horizRatio * 6;
			
			float vertVal = size * ( percent <= 0.5f ? percent : 0.5f ) * 0.2f;
			
			if ( horizDir == HorizontalDirection.HD_LEFT )
			{
				horizVal = -horizVal;
			}
			
			targetTr.localPosition = new Vector3( origPos.x + horizVal, origPos.y + startY * size + vertVal, origPos.z );
		
			// Percent 0 gives 2 and percent 0.05 gives 1.5; from 0.1 on, the floor keeps the scale
			// at 1.
			float scale = Mathf.Max( 1f, 1 + ( 0.1f - percent ) / 0.1f );
			targetTr.localScale = new Vector3( origScale.x * scale, origScale.y * scale, origScale.z );
		}
	}
}
