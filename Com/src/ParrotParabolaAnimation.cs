/*
 * Moves the target vertically through size, centred on its start, while it bows sideways in a
 * parabola that peaks at a third of size midway.
 */
using UnityEngine;

public class ParrotParabolaAnimation : ParrotAnimationStyle
{
	public override void update( float percent )
	{
		if ( targetTr != null )
		{
			// VD_DOWN runs the path backwards, from top to bottom.
			if ( vertDir == VerticalDirection.VD_DOWN )
			{
				percent = 1f - percent;
			}
			
			// Percent 0.5 gives size/3, percent 0.25 or 0.75 gives 0, and percent 0 or 1 gives
			// -size, so both ends curve back past the start.
			float f = ( 1f - Mathf.Pow( 4f * ( percent - 0.5f ), 2f ) ) * size * 1f / 3f;
			
			if ( horizDir == HorizontalDirection.HD_LEFT )
			{
				f = -f;
			}
			
			targetTr.localPosition = new Vector3( origPos.x + f, origPos.y + ( percent - 0.5f ) * size, origPos.z );
		}
	}
}
