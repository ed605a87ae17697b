/*
 * Drives a character along paths from a Pathfinding Seeker by moving and turning the parent
 * transform given to setup, not this component's own transform. moveTo asks the seeker for a path;
 * onPathfindingCompleted claims it and resets the waypoint state; each Update then gets a velocity
 * from calculateVelocity, turns toward targetDirection and moves the CharacterController.
 * Following ends through stop, which runs when the end point is reached, when the character is
 * stuck, or when moveDir takes over with direct steering. setup has to run before moveTo, moveDir
 * or path following can work, and onStopE and onMoveE report stops and path results.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding;
using MoeOfLegends;

public class MOLMob : MonoBehaviour
{
	public Seeker seeker;
	public CharacterController controller;
	Transform parentTr;

	//The calculated path
	public Path currentPath;

	//The AI's speed per second
	public float speed = 24;

	public float rotationSpeed = 10;

	//The max distance in world units from the AI to a waypoint for it to continue to the next waypoint
	public float nextWaypointDistance = 5;

	//The index of the current waypoint which the AI is heading towards
	int currentWaypoint = 0;

	Vector3 lastPosition;
	float checkDeadPathTimer = 0;

	Transform cachedTr;
	GameObject cachedGo;

	public Transform CachedTr
	{
		get
		{
			if (cachedTr == null)
			{
				cachedTr = transform;
			}

			return cachedTr;
		}
	}

	public GameObject CachedGo
	{
		get
		{
			if (cachedGo == null)
			{
				cachedGo = gameObject;
			}

			return cachedGo;
		}
	}

	/// <summary>
	/// Starts true so that a character with no path counts as arrived; onPathfindingCompleted
	/// clears it.
	/// </summary>
	bool isTargetReached = true;
	public bool IsTargetReached
	{
		get
		{
			return isTargetReached;
		}
	}

	Vector3 lastFoundWaypointPosition;
	/// <summary>
	/// The far-past start time makes the first path replay from the path's own start point, not
	/// from lastFoundWaypointPosition.
	/// </summary>
	float lastFoundWaypointTime = -9999;

	/// <summary>
	/// The end counts as reached within nextWaypointDistance times this factor, which is 5 × 0.1 =
	/// 0.5 units with the defaults.
	/// </summary>
	public float targetReachedFactor = 0.1f;

	/// <summary>
	/// Below this distance to the target point, speed scales down linearly; at 1.5 units it is
	/// halved.
	/// </summary>
	public float slowdownDistance = 3f;

	public float forwardLook = 1.0f;

	/// <summary>
	/// Lower bound on the facing factor, so a character facing away still moves at 24 × 0.5 = 12
	/// units per second with the defaults.
	/// </summary>
	public float minSpeed = 0.5f;

	// use for gameMode 00  行为怪 type 3
	public static string getMobTypeName(int type)
	{
		// Type 1 returns an empty label, types 2 to 4 return text passed through Util.@_, and any
		// other value returns the unknown label.
		switch (type)
		{
			case 1: //普通怪
				return string.Empty;
			case 2:  // 精英
				return Util.@_("[Elite]");  // Elite
			case 3: // 稀有精英
				return Util.@_("[Rare Elite]");  //“稀有精英”
			case 4: // Boss
				return Util.@_("[Boss]");  //  "Boss"
			default: return Util.@_("[UNKNOWN]");  // 不明白什么怪   type = 0 ，-1 or else
		}
	}

	public float checkDeadPathTime = 1.0f;
	/// <summary>
	/// Stores the transform that gets moved; moveTo does nothing while parentTr is null, and
	/// moveDir and Update dereference it.
	/// </summary>
	public void setup(Transform tr, CharacterController controller)
	{
		seeker = GetComponent<Seeker>();
		parentTr = tr;
		this.controller = controller;
		if (controller == null)
		{
			Debug.LogError(string.Format("Hero \"{0}\" don't have CharacterController component.", name));
		}
		lastFoundWaypointPosition = parentTr.position;
	}

	public void moveTo(Vector3 position)
	{
		if (seeker != null)
		{
			if (parentTr != null)
			{
				// Pathfinding is asynchronous, so the path arrives later in
				// onPathfindingCompleted.
				seeker.StartPath(parentTr.position, position, onPathfindingCompleted);
			}
		}
		else
		{
			Debug.LogError("There is no seeker for path finding.");
		}
	}

	// 机身握把  (没需要改变位置的父节点(不是cachedTr) 时 就是写在父节点上，尽可能在父节点上控制不要在两个节点上控制啥的)
	public void moveDir(Vector3 dir)
	{
		// stop跟随
		stop();

		// 前方
		Vector3 __f = parentTr.forward;

		// 自己到目标方向
		parentTr.rotation = Quaternion.Slerp(
			parentTr.rotation,
			Quaternion.LookRotation(dir),
			rotationSpeed * Time.deltaTime);

		// Keeps only the yaw after the slerp, so the body never pitches or rolls.
		parentTr.eulerAngles = new Vector3(
			0,
			parentTr.eulerAngles.y,
			0);

		// Uses the forward direction captured before this frame's rotation and scales it by
		// alignment clamped to 0..1: full speed when facing dir, zero at 90 degrees or more away.
		__f *= speed;
		__f *= Mathf.Clamp01(Vector3.Dot(dir.normalized, __f.normalized));

		// simpleMove 不考虑时间，这个跟每货代码不是主要用这个来控制方向的，那个是主要控制方向的
		controller.SimpleMove(__f);
	}

	/// <summary>
	/// onStopE fires only when a path was actually being followed, so repeated calls do not repeat
	/// the event.
	/// </summary>
	public void stop()
	{
		if (currentPath != null)
		{
			currentPath = null;
			currentWaypoint = 0;

			// 发给 Hero.cs 的回调 
			if (onStopE != null)
			{
				onStopE();
			}
		}
	}

	public bool isStop()
	{
		return currentPath == null;
	}

	public void setSpeed(float speed)
	{
		this.speed = speed;
	}

	public void setRotSpeed(float speed)
	{
		this.rotationSpeed = speed;
	}

	Vector3 targetDirection;

	protected Vector3 calculateVelocity(Vector3 currentPosition)
	{
		if (currentPath == null || currentPath.vectorPath == null || currentPath.vectorPath.Count == 0)
		{
			return Vector3.zero;
		}

		List<Vector3> vPath = currentPath.vectorPath;
		// Inserts the current position into the path's own point list, so a one-point path gains a
		// segment to steer along.
		if (vPath.Count == 1)
		{
			vPath.Insert(0, currentPosition);
		}

		// Keeps currentWaypoint within 1..Count-1 so that vPath[currentWaypoint - 1] always
		// exists.
		if (currentWaypoint >= vPath.Count)
		{
			currentWaypoint = vPath.Count - 1;
		}

		if (currentWaypoint <= 1)
		{
			currentWaypoint = 1;
		}

		while (true)
		{
			if (currentWaypoint < vPath.Count - 1)
			{
				//There is a "next path segment"
				float dist = XZSqrMagnitude(vPath[currentWaypoint], currentPosition);
				// Compares squared XZ distances, so the 5-unit default becomes a test against 25;
				// it skips over every waypoint already within reach but never moves past the last
				// one.
				if (dist < nextWaypointDistance * nextWaypointDistance)
				{
					lastFoundWaypointPosition = currentPosition;
					lastFoundWaypointTime = Time.time;
					currentWaypoint++;
					continue;
				}
				//If we are not close to the next waypoint, start moving towards it
				else
				{
					break;
				}
			}
			else
			{
				break;
			}
		}

		Vector3 dir = vPath[currentWaypoint] - vPath[currentWaypoint - 1];
		Vector3 targetPosition = CalculateTargetPoint(currentPosition, vPath[currentWaypoint - 1], vPath[currentWaypoint]);
		dir = targetPosition - currentPosition;
		dir.y = 0;
		float targetDist = dir.magnitude;

		float slowdown = Mathf.Clamp01(targetDist / slowdownDistance);
		targetDirection = dir;

		// Arrival is tested only on the final segment; stop runs once, and the zero velocity keeps
		// Update from moving the character.
		if (currentWaypoint == vPath.Count - 1 && targetDist <= nextWaypointDistance * targetReachedFactor)
		{
			//ReachedEndOfPath
			if (!isTargetReached)
			{
				isTargetReached = true;
				stop();
			}
			return Vector3.zero;
		}

		Vector3 forward = parentTr.forward;
		float dot = Vector3.Dot(dir.normalized, forward);
		// The velocity follows the facing direction, not dir, so rotateTowards does the steering.
		float sp = speed * Mathf.Max(dot, minSpeed) * slowdown;

		if (Time.deltaTime > 0)
		{
			// Limits the frame's step to half the remaining distance: with 2 units left and a 0.02
			// s frame the cap is 50 units/s, or 1 unit this frame.
			sp = Mathf.Clamp(sp, 0, targetDist / (Time.deltaTime * 2));
		}

		return forward * sp;
	}

	protected virtual void rotateTowards(Vector3 dir)
	{
		if (dir == Vector3.zero)
			return;
		Quaternion rot = parentTr.rotation;
		Quaternion toTarget = Quaternion.LookRotation(dir);
		rot = Quaternion.Slerp(rot, toTarget, rotationSpeed * Time.deltaTime);
		Vector3 euler = rot.eulerAngles;
		euler.z = 0;
		euler.x = 0;
		rot = Quaternion.Euler(euler);
		parentTr.rotation = rot;
	}

	/// <summary>
	/// Projects p onto segment a–b flattened to p's height, then looks ahead along it by
	/// forwardLook minus p's distance from it, clamped to b. For example, with a (0,0,0), b
	/// (10,0,0) and p (2,0,0.5), closest is 0.2, distance 0.5, offset 0.05 + 0.2 = 0.25, and the
	/// result is (2.5,0,0).
	/// </summary>
	Vector3 CalculateTargetPoint(Vector3 p, Vector3 a, Vector3 b)
	{
		a.y = p.y;
		b.y = p.y;

		float magn = (a - b).magnitude;
		if (magn == 0)
			return a;

		float closest = AstarMath.Clamp01(AstarMath.NearestPointFactor(a, b, p));
		Vector3 point = (b - a) * closest + a;
		float distance = (point - p).magnitude;

		float lookAhead = Mathf.Clamp(forwardLook - distance, 0.0f, forwardLook);

		float offset = lookAhead / magn;
		offset = Mathf.Clamp(offset + closest, 0.0f, 1f);
		return (b - a) * offset + a;

	}

	public delegate void OnMove(Path p);

	public delegate void OnStop();

	public event OnMove onMoveE;
	public event OnStop onStopE;

	void OnEnable()
	{
		if (parentTr != null)
		{
			lastFoundWaypointPosition = parentTr.position;
		}
		else
		{
			lastFoundWaypointPosition = CachedTr.position;
		}
	}

	/// <summary>
	/// Ends a pending search and releases the claimed path, which pairs with Claim in
	/// onPathfindingCompleted.
	/// </summary>
	void OnDisable()
	{
		if (seeker != null && !seeker.IsDone())
		{
			seeker.GetCurrentPath().Error();
		}

		if (currentPath != null)
		{
			currentPath.Release(this);
		}
		currentPath = null;
	}

	void Update()
	{
		if (currentPath != null && controller != null)
		{
			float temp = Time.deltaTime;
			// check dead path
			if ((parentTr.position - lastPosition).magnitude / temp < speed / 2)
			{
				checkDeadPathTimer += temp;
				if (checkDeadPathTimer > checkDeadPathTime)
				{
					checkDeadPathTimer = 0;
					stop();
					return;
				}
			}
			else
			{
				checkDeadPathTimer = 0;
			}
			lastPosition = parentTr.position;

			// 计算速度
			Vector3 moveVelocity = calculateVelocity(parentTr.position);
			if (targetDirection.sqrMagnitude > float.Epsilon)
			{
				// 旋转角度
				rotateTowards(targetDirection);
			}

			// 是否有速度
			if (moveVelocity.sqrMagnitude > (float.Epsilon))
			{
				moveVelocity.y -= 980 * Time.deltaTime;
				controller.Move(moveVelocity * Time.deltaTime);
			}
		}
	}

	/// <summary>
	/// On success it claims the new path before releasing the old one, then replays
	/// calculateVelocity from where the path began (or from the last waypoint switch, if that was
	/// under 0.3 s ago) up to the current position, one unit per call. For example, 12 units gives
	/// steps = 2 with the default 5, so there are three calls. onMoveE fires for failed paths as
	/// well.
	/// </summary>
	void onPathfindingCompleted(Path _p)
	{
		if (!_p.error)
		{
			ABPath p = _p as ABPath;

			if (p == null)
			{
				throw new System.Exception("This function only handles ABPaths, do not use special path types");
			}

			p.Claim(this);

			if (currentPath != null)
			{
				currentPath.Release(this);
			}

			currentPath = p;
			currentWaypoint = 0;
			isTargetReached = false;

			//Simulate movement from the point where the path was requested
			//to where the agent is right now
			Vector3 prev = (Time.time - lastFoundWaypointTime) < 0.3f ? lastFoundWaypointPosition : p.originalStartPoint;
			Vector3 targetPos = parentTr.position;
			Vector3 dir = (targetPos - prev);
			float dist = dir.magnitude;
			dir /= dist;
			int steps = (int)(dist / nextWaypointDistance);
			for (int i = 0; i <= steps; i++)
			{
				calculateVelocity(prev);
				prev += dir;
			}
		}

		if (onMoveE != null)
		{
			onMoveE(_p);
		}
	}

	/// <summary>
	/// Forwards to onAnimationAttackEvent on the parent object; there is no error if nothing
	/// handles it.
	/// </summary>
	private void onAttackTarget()
	{
		transform.parent.gameObject.SendMessage("onAnimationAttackEvent", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Ignores height and skips the square root; callers compare the result with a squared
	/// distance.
	/// </summary>
	float XZSqrMagnitude(Vector3 a, Vector3 b)
	{
		float dx = b.x - a.x;
		float dz = b.z - a.z;
		return dx * dx + dz * dz;
	}

}
