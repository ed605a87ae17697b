// Part of the PlayMaker stand-in: the FSM of the town's heroes (the Scenes/hero object), an FSM
// asset and so engine data, absent here. It runs the states the town's hero code sends events to,
// acting on the FSM variable "mob" (the hero's model) once "isResourceLoaded" is set: "run" walks
// the model to the variable "waypoint" (its moveTo) playing "run"; "reach waypoint" and "stop" go
// back to "idle", playing "idle1"; "run dir" plays "run" while the code steers the model.
using UnityEngine;

public class TownHeroFsm : MonoBehaviour
{
	string lastState;
	Vector3 lastWaypoint;

	void Update()
	{
		PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
		if (fsm == null || !fsm.enabled || !fsm.Fsm.GetFsmBool("isResourceLoaded").Value) return;
		GameObject mob = fsm.Fsm.GetFsmGameObject("mob").Value;
		if (mob == null) return;
		string state = fsm.ActiveStateName;
		Vector3 waypoint = fsm.Fsm.GetFsmVector3("waypoint").Value;
		if (state == "run" && (lastState != "run" || waypoint != lastWaypoint))
		{
			mob.SendMessage("moveTo", waypoint);
			play(mob, "run");
		}
		else if (state == "run dir" && lastState != "run dir") play(mob, "run");
		else if (state == "reach waypoint" || state == "stop")
		{
			fsm.Fsm.Event("idle");
			play(mob, "idle1");
		}
		lastState = fsm.ActiveStateName;
		lastWaypoint = waypoint;
	}

	static void play(GameObject mob, string clip)
	{
		Animation animation = mob.GetComponent<Animation>();
		if (animation != null && animation.GetClip(clip) != null) animation.Play(clip);
	}
}
