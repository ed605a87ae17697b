/*
 * Adds position jitter to the pow scale effect. From percent 0.1 until 0.5 the target moves by up
 * to one unit on each axis, with a new offset at most every 0.03 real-time seconds, and then it
 * returns to its start.
 */
using UnityEngine;

public class ParrotPowWithSquiggleAnimation : ParrotPowAnimation
{
	protected const float SQUIGGLE_INTERVAL = 0.03f;
	protected const float SQUIGGLE_OFFSET_X = 1f;
	protected const float SQUIGGLE_OFFSET_Y = 1f;
	protected const float SQUIGGLE_STOP_TIME = 0.5f;

	protected float nextSquiggleTime;
	protected float squiggleX;
	protected float squiggleY;

	public override void update( float percent )
	{
		// The base runs first, so the scale punch still applies before SCALE_TIME.
		base.update( percent );
		
		if ( targetTr != null )
		{
			if ( percent >= SCALE_TIME )
			{
				if ( percent < SQUIGGLE_STOP_TIME )
				{
					targetTr.localScale = new Vector3( origScale.x, origScale.y, origScale.z );
					
					// Position is written only when a new offset is picked, so between picks the
					// target stays where the last pick put it.
					if ( nextSquiggleTime < Time.realtimeSinceStartup )
					{
						nextSquiggleTime = Time.realtimeSinceStartup + SQUIGGLE_INTERVAL;
						squiggleX = Random.Range( -SQUIGGLE_OFFSET_X, SQUIGGLE_OFFSET_X );
						squiggleY = Random.Range( -SQUIGGLE_OFFSET_Y, SQUIGGLE_OFFSET_Y );
						
						targetTr.localPosition = new Vector3( origPos.x + squiggleX, origPos.y + squiggleY, origPos.z );
					}
				}
				else
				{
					// After the shake phase, the start position is written on every frame.
					targetTr.localPosition = new Vector3( origPos.x, origPos.y, origPos.z );
				}
			}
		}
	}
}
