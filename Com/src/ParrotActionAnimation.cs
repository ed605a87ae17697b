/*
 * Slides the target sideways on a steep sixth-power curve after a small rise, starting from a
 * random height chosen in initialize, and grows it from a tenth of its size to full size.
 */
using UnityEngine;

public class ParrotActionAnimation : ParrotAnimationStyle
{
	protected float startY;

	public override bool initialize( Transform tr, float size, HorizontalDirection horizDir, VerticalDirection vertDir )
	{
		bool ret = base.initialize( tr, size, horizDir, vertDir );
		
		if ( ret == true )
		{
			// The offset is in -0.5..0.5 and update multiplies it by size, so with size 50 the
			// text sits up to 25 units above or below its start.
			startY = Random.value - 0.5f;
			
			ret = true;
		}
		
		return ret;
	}

	public override void update( float percent )
	{
		if ( targetTr != null )
		{
			float horizRatio = Mathf.Pow( percent, 6 );
			// The curve is almost flat early and then very fast: percent 0.5 gives about 0.09 ×
			// size, and percent 1 gives 6 × size.
			float horizVal = size * horizRatio * 6;
			
			float vertVal = size * ( percent <= 0.5f ? percent : 0.5f ) * 0.2f;
			
			if ( horizDir == HorizontalDirection.HD_LEFT )
			{
				horizVal = -horizVal;
			}
			
			targetTr.localPosition = new Vector3( origPos.x + horizVal, origPos.y + startY * size + vertVal, origPos.z );
			
			// Percent 0.05 gives scale 0.5, and from 0.1 on the scale stays 1; the 0.1 floor
			// applies only at the very start.
			float scale = Mathf.Max( 0.1f, Mathf.Min( percent / 0.1f, 1 ) );
			targetTr.localScale = new Vector3( origScale.x * scale, origScale.y * scale, origScale.z );
		}
	}
}
