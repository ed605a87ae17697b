/*
 * Follows the angled path, but during the hold phase it jitters the target around the corner point
 * by up to one unit on each axis. A new random offset is picked at most every 0.03 real-time
 * seconds.
 */
using UnityEngine;

public class ParrotAngledWithSquiggleAnimation : ParrotAngledAnimation
{
	protected const float SQUIGGLE_INTERVAL = 0.03f;
	protected const float SQUIGGLE_OFFSET_X = 1f;
	protected const float SQUIGGLE_OFFSET_Y = 1f;

	protected float nextSquiggleTime;
	protected float squiggleX;
	protected float squiggleY;

	public override void update( float percent )
	{
		if ( targetTr != null )
		{
			float x = 0f;
			float y = 0f;
			
			if ( percent < 0.3f )
			{
				x = ( percent / 0.3f ) * finishX;
				y = -( percent / 0.3f ) * finishY;
			}
			else if ( percent < 0.8f )
			{
				// Real time ignores Time.timeScale. nextSquiggleTime starts at 0, so the first
				// hold frame always picks an offset, and frames inside the interval reuse the last
				// one.
				if ( nextSquiggleTime < Time.realtimeSinceStartup )
				{
					nextSquiggleTime = Time.realtimeSinceStartup + SQUIGGLE_INTERVAL;
					squiggleX = Random.Range( -SQUIGGLE_OFFSET_X, SQUIGGLE_OFFSET_X );
					squiggleY = Random.Range( -SQUIGGLE_OFFSET_Y, SQUIGGLE_OFFSET_Y );
				}
				
				// The jitter is added before the direction flips below, so it is mirrored along
				// with the path.
				x = finishX + squiggleX;
				y = -finishY + squiggleY;
			}
			else
			{
				x = ( ( percent - 0.8f ) / 0.2f + 1 ) * finishX;
				y = -( 1f - percent ) / 0.2f * finishY;
			}
			
			if ( vertDir == VerticalDirection.VD_UP )
			{
				y = -y;
			}
			if ( horizDir == HorizontalDirection.HD_LEFT )
			{
				x = -x;
			}

			targetTr.localPosition = new Vector3( origPos.x + x, origPos.y + y, origPos.z );
		}
	}
}
