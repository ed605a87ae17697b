using UnityEngine;

/// <summary>
/// The game's handle on the PlayMaker FSM of a scene or NPC object (heroes, chat bubbles, scene
/// cuts, treasure boxes): the FSM is the PlayMakerFSM on the same object, or else the first one
/// below it; null when there is none. Disabling this component stops the FSM, enabling it again
/// restarts it; deactivating the whole object leaves the FSM's own state alone.
/// </summary>
public class PlayMakerObject : MonoBehaviour
{
	private PlayMakerFSM fsm;
	private bool fsmStoppedByThis;

	public PlayMakerFSM PlayMakerFSM
	{
		get
		{
			if (fsm == null)
			{
				fsm = GetComponent<PlayMakerFSM>();
				if (fsm == null)
				{
					fsm = GetComponentInChildren<PlayMakerFSM>();
				}
			}
			return fsm;
		}
	}

	private void OnEnable()
	{
		if (fsmStoppedByThis)
		{
			fsmStoppedByThis = false;
			PlayMakerFSM machine = PlayMakerFSM;
			if (machine != null)
			{
				machine.enabled = true;
			}
		}
	}

	private void OnDisable()
	{
		// enabled is already false when this component itself was switched off; it stays true
		// when the object is only deactivated.
		if (!enabled)
		{
			PlayMakerFSM machine = PlayMakerFSM;
			if (machine != null)
			{
				machine.enabled = false;
				fsmStoppedByThis = true;
			}
		}
	}
}
