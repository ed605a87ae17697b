/*
 * Drives one floating text. Awake saves the transform's pose, and reset restores it, builds the
 * chosen animation style and easing function once, and restarts the timer. Each Update or
 * FixedUpdate then advances elapsed time and passes a progress value to the style. Once time has
 * passed, it calls cleanup and raises onFinishedE, then stops.
 */
using UnityEngine;

public class ParrotDamageText : MonoBehaviour
{
	public enum AnimationStyle
	{
		AS_STRAIGHT,
		AS_PARABOLA,
		AS_SEMICIRCLE,
		AS_POW,
		AS_POW_WITH_SQUIGGLE,
		AS_RAINBOW,
		AS_ACTION,
		AS_ACTION_STICKY,
		AS_ANGLED,
		AS_ANGLED_WITH_SQUIGGLE,
		AS_SPRINKLER,
		AS_SPRINKLER_WITH_SQUIGGLE,
		AS_SPRINKLER_CCW,
		AS_SPRINKLER_CCW_WITH_SQUIGGLE,
	}
	
	public delegate void OnFinished( GameObject go );
	
	public AnimationStyle animStyle;
	public ParrotEaseType easeType;
	public ParrotAnimationStyle.HorizontalDirection horizDir = ParrotAnimationStyle.HorizontalDirection.HD_CENTER;
	public ParrotAnimationStyle.VerticalDirection vertDir;
	public Transform targetTr;
	
	public float size = 50f;
	public float time = 1f;
	/// <summary>
	/// Only the sprinkler styles use this, to pick a slot in their fan.
	/// </summary>
	public int index;
	/// <summary>
	/// Only the sprinkler styles use this, together with size, to decide how many slots the fan
	/// has.
	/// </summary>
	public int fontSize = 16;
	
	public bool isUseFixedUpdate;	// fixed update는 physics 등에 특화된 update이다.
	
	private ParrotAnimationStyle animImpl;
	/// <summary>
	/// It is called with elapsed time, 0, 1 and duration. When the ease type maps to nothing it
	/// stays null, and the clamped linear percent is used instead.
	/// </summary>
	private System.Func< float, float, float, float, float > easeFunc;
	
	private float elapsedTime;
	private bool isFinished;
	
	private Vector3 origPosition;
	private Quaternion origRotation;
	private Vector3 origScale;

	public void reset()
	{
		// Restoring first means a later reset replays from the pose saved in Awake rather than
		// from where the last run ended, and initialize below records that pose as its start.
		targetTr.localPosition = origPosition;
		targetTr.localRotation = origRotation;
		targetTr.localScale = origScale;
		
		// The style is created only once. A later reset reuses it, so changes to animStyle, size,
		// the directions or index after the first reset have no effect, and random choices made in
		// initialize are kept.
		if ( animImpl == null )
		{
			switch ( animStyle )
			{
				case AnimationStyle.AS_STRAIGHT:
				{
					animImpl = new ParrotStraightAnimation();
					animImpl.initialize( targetTr, size, horizDir, vertDir );
				}
				break;
				case AnimationStyle.AS_PARABOLA:
				{
					animImpl = new ParrotParabolaAnimation();
					animImpl.initialize( targetTr, size, horizDir, vertDir );
				}
				break;
				case AnimationStyle.AS_SEMICIRCLE:
				{
					animImpl = new ParrotSemicircleAnimation();
					animImpl.initialize( targetTr, size, horizDir, vertDir );
                }
				break;
				case AnimationStyle.AS_POW:
				{
					animImpl = new ParrotPowAnimation();
					animImpl.initialize( targetTr, size, horizDir, vertDir );
				}
				break;
				case AnimationStyle.AS_POW_WITH_SQUIGGLE:
				{
					animImpl = new ParrotPowWithSquiggleAnimation();
					animImpl.initialize( targetTr, size, horizDir, vertDir );
				}
				break;
				case AnimationStyle.AS_RAINBOW:
				{
					animImpl = new ParrotRainbowAnimation();
					animImpl.initialize( targetTr, size, horizDir, vertDir );
				}
				break;
				case AnimationStyle.AS_ACTION:
				{
					animImpl = new ParrotActionAnimation();
					animImpl.initialize( targetTr, size, horizDir, vertDir );
				}
				break;
				case AnimationStyle.AS_ACTION_STICKY:
				{
					animImpl = new ParrotActionStickyAnimation();
					animImpl.initialize( targetTr, size, horizDir, vertDir );
				}
				break;
				case AnimationStyle.AS_ANGLED:
				{
					animImpl = new ParrotAngledAnimation();
					animImpl.initialize( targetTr, size, horizDir, vertDir );
				}
				break;
				case AnimationStyle.AS_ANGLED_WITH_SQUIGGLE:
				{
					animImpl = new ParrotAngledWithSquiggleAnimation();
					animImpl.initialize( targetTr, size, horizDir, vertDir );
				}
				break;
				// Sprinkler styles need index and fontSize through their own initialize overload,
				// so they are built through a typed local before being stored.
				case AnimationStyle.AS_SPRINKLER:
				{
					ParrotSprinklerAnimation tmp = new ParrotSprinklerAnimation();
					tmp.initialize( targetTr, size, horizDir, vertDir, index, fontSize );
					animImpl = tmp;
				}
				break;
				case AnimationStyle.AS_SPRINKLER_WITH_SQUIGGLE:
				{
					ParrotSprinklerWithSquiggleAnimation tmp = new ParrotSprinklerWithSquiggleAnimation();
					tmp.initialize( targetTr, size, horizDir, vertDir, index, fontSize );
					animImpl = tmp;
				}
				break;
				case AnimationStyle.AS_SPRINKLER_CCW:
				{
					ParrotSprinklerCCWAnimation tmp = new ParrotSprinklerCCWAnimation();
					tmp.initialize( targetTr, size, horizDir, vertDir, index, fontSize );
					animImpl = tmp;
				}
				break;
				case AnimationStyle.AS_SPRINKLER_CCW_WITH_SQUIGGLE:
				{
					ParrotSprinklerCCWWithSquiggleAnimation tmp = new ParrotSprinklerCCWWithSquiggleAnimation();
					tmp.initialize( targetTr, size, horizDir, vertDir, index, fontSize );
					animImpl = tmp;
				}
				break;
				default:
				{
					// animImpl stays null here, and Update and FixedUpdate then skip doUpdate.
					UnityEngine.Debug.LogError( "Unknown animation style: " + animStyle );
				}
				break;
			}
		}
		
		if ( easeFunc == null )
		{
			easeFunc = ParrotUtil.getEaseFunc( easeType );
		}
		
		// Clearing these lets reset restart a finished text. doUpdate adds one Time.deltaTime
		// first, so the first pose applied is slightly past the start.
		elapsedTime = 0f;
		isFinished = false;
		
		doUpdate();
	}

	private void Awake()
	{
		// When nothing is assigned in the inspector, the animation moves this object's own
		// transform.
		if ( targetTr == null )
		{
			targetTr = transform;
		}
		
		origPosition = targetTr.localPosition;
		origRotation = targetTr.localRotation;
		origScale = targetTr.localScale;
	}

	private void Start()
	{
		// Start runs after Awake, so the saved pose exists before reset restores it.
		reset();
	}
	
	private void Update()
	{
		// Only one of Update and FixedUpdate advances the animation. Inside FixedUpdate,
		// Time.deltaTime returns the fixed step, so elapsed time still follows game time.
		if ( isUseFixedUpdate == false )
		{
			if ( animImpl != null )
			{
				doUpdate();
			}
		}
	}
	
	private void FixedUpdate()
	{
		if ( isUseFixedUpdate == true )
		{
			if ( animImpl != null )
			{
				doUpdate();
			}
		}
	}

	private void doUpdate()
	{
		if ( isFinished == false )
		{
			// This is scaled time, so setting Time.timeScale to 0 freezes the text.
			elapsedTime += Time.deltaTime;
			
			// With time 1 and elapsed 0.25, percent is 0.25. After an overrun it clamps to 1, and
			// it decides completion even when an ease is used.
			float percent = Mathf.Clamp01( elapsedTime / time );
			if ( easeFunc != null )
			{
				// The ease gets raw elapsedTime rather than percent, so on the last frame it
				// receives a time past the duration.
				animImpl.update( easeFunc.Invoke( elapsedTime, 0f, 1f, time ) );
			}
			else
			{
				animImpl.update( percent );
			}
			
			// isFinished is set after the event, and later calls skip the block, so cleanup and
			// the event happen once per reset.
			if ( percent >= 1f )
			{
				animImpl.cleanup();
				
				// finish!!
				if ( onFinishedE != null )
				{
					onFinishedE( gameObject );
				}
				
				isFinished = true;
			}
		}
	}

	/// <summary>
	/// Raised with this GameObject when the animation completes; UnityGUIExample subscribes to it
	/// to destroy the clone.
	/// </summary>
	public event OnFinished onFinishedE;
}
