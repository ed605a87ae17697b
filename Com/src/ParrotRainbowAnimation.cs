/*
 * Moves the target half of size sideways while its height follows a downward-opening parabola.
 * initialize jitters the parabola's roots randomly.
 */
using UnityEngine;

public class ParrotRainbowAnimation : ParrotAnimationStyle
{
	protected float leftRoot;
	protected float rightRoot;

	public override bool initialize( Transform tr, float size, HorizontalDirection horizDir, VerticalDirection vertDir )
	{
		bool ret = base.initialize( tr, size, horizDir, vertDir );
		
		if ( ret == true )
		{
			// The roots lie near 1 and -0.5, each shifted by up to ±0.1.
			leftRoot = 1f + ( ( Random.value - 0.5f ) / 5 );
			rightRoot = -0.5f + ( ( Random.value - 0.5f ) / 5 );
			
			ret = true;
		}
		
		return ret;
	}

	public override void update( float percent )
	{
		if ( targetTr != null )
		{
			float horizVal = size / 2 * percent;
			// With the unshifted roots, percent 0 gives about 0.39 × size, percent 0.25 gives the
			// peak of 0.5 × size, and percent 1 gives -0.5 × size.
			float vertVal = size * ( -1.7777778f * ( percent - leftRoot ) * ( percent - rightRoot ) - 0.5f );	// -1 ~ 1
			
			if ( vertDir == VerticalDirection.VD_DOWN )
			{
				vertVal = -vertVal;
			}
			
			if ( horizDir == HorizontalDirection.HD_LEFT )
			{
				horizVal = -horizVal;
			}
			
			targetTr.localPosition = new Vector3( origPos.x + horizVal, origPos.y + vertVal, origPos.z );
		}
	}
}
