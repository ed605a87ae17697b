/*
 * Sprinkler motion whose hold phase jitters around the ray's end point by up to one unit on each
 * axis, refreshing the offset at most every 0.03 real-time seconds. The fan angle comes from the
 * inherited initialize and setAngle.
 */
using UnityEngine;

public class ParrotSprinklerWithSquiggleAnimation : ParrotSprinklerAnimation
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
			float horizVal = 0f;
			float vertVal = 0f;
			
			if ( percent < 0.3f )
			{
				horizVal = ( percent / 0.3f ) * ( size / 2 ) * Mathf.Cos( angle * Mathf.Deg2Rad );
				vertVal = ( percent / 0.3f ) * ( size / 2 ) * Mathf.Sin( angle * Mathf.Deg2Rad );
			}
			else if ( percent < 0.8f )
			{
				// nextSquiggleTime starts at 0, so the first hold frame always picks an offset,
				// and frames inside the interval reuse the last one.
				if ( nextSquiggleTime < Time.realtimeSinceStartup )
				{
					nextSquiggleTime = Time.realtimeSinceStartup + SQUIGGLE_INTERVAL;
					squiggleX = Random.Range( -SQUIGGLE_OFFSET_X, SQUIGGLE_OFFSET_X );
					squiggleY = Random.Range( -SQUIGGLE_OFFSET_Y, SQUIGGLE_OFFSET_Y );
				}
				
				// The jitter is added straight to the local x and y after the ray offset, so it is
				// not rotated with the angle.
				horizVal = ( size / 2 ) * Mathf.Cos( angle * Mathf.Deg2Rad ) + squiggleX;
				vertVal = ( size / 2 ) * Mathf.Sin( angle * Mathf.Deg2Rad ) + squiggleY;
			}
			else
			{
				// There is no jitter here, so the text snaps back onto the ray when percent
				// reaches 0.8.
				horizVal = ( ( percent - 0.8f ) / 0.2f + 1 ) * ( size / 2 ) * Mathf.Cos( angle * Mathf.Deg2Rad );
				vertVal = ( ( percent - 0.8f ) / 0.2f + 1 ) * ( size / 2 ) * Mathf.Sin( angle * Mathf.Deg2Rad );
			}
			
			targetTr.localPosition = new Vector3( origPos.x + horizVal, origPos.y + vertVal, origPos.z );
		}
	}
}
