/*
 * Punches the target in: it starts three times larger and shrinks to its saved scale over the
 * first tenth, then holds that scale.
 */
using UnityEngine;

public class ParrotPowAnimation : ParrotAnimationStyle
{
	protected const float SCALE_TIME = 0.1f;
	protected const float SCALE_FACTOR = 20f;

	public override void update( float percent )
	{
		if ( targetTr != null )
		{
			if ( percent < SCALE_TIME )
			{
				// Percent 0.05 gives 20 × 0.05 + 1 = 2, and percent 0.1 gives 1.
				float scale = SCALE_FACTOR * ( SCALE_TIME - percent ) + 1;
				
				targetTr.localScale = new Vector3( origScale.x * scale, origScale.y * scale, origScale.z );
			}
			else
			{
				targetTr.localScale = new Vector3( origScale.x, origScale.y, origScale.z );
			}
		}
	}
}
