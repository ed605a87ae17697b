// Stand-in for PlayMaker (HutongGames): the PlayMakerFSM component, its Fsm with named variables,
// states and events. FSM assets are engine data and absent here, so variables are kept by name
// (made on first Get), an event only makes its name the active state, and the few state actions
// the game reaches into are made from the layout its code names. A layout may replace an FSM
// asset by plain states (PlayMakerFSM.states): entering one of them runs its actions on the next
// Update, then its FINISHED transition.
using System;
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

public class PlayMakerFSM : MonoBehaviour
{
	Fsm fsm;

	/// <summary>Each component has its own Fsm, also after Instantiate copied the field.</summary>
	public Fsm Fsm
	{
		get
		{
			if (fsm == null) fsm = new Fsm(this);
			else if (fsm.Owner != this) fsm = fsm.copyFor(this);
			return fsm;
		}
	}

	public string ActiveStateName { get { return Fsm.ActiveStateName; } }

	/// <summary>The replacement of the FSM asset (engine data, from the layout): states that act.</summary>
	public List<FsmStateData> states = new List<FsmStateData>();

	public void SendEvent(string eventName) { Fsm.Event(eventName); }

	/// <summary>
	/// Runs the actions of a state of states once it has been entered: the transform goes to a
	/// Vector3 variable, bool variables turn true, the FINISHED transition is taken, then the
	/// messages are sent to this GameObject in order, then upwards.
	/// </summary>
	internal void Update()
	{
		Fsm f = Fsm;
		if (!f.entered) return;
		f.entered = false;
		FsmStateData state = states.Find(s => s.name == f.ActiveStateName);
		if (state == null) return;
		if (!string.IsNullOrEmpty(state.position)) transform.position = f.GetFsmVector3(state.position).Value;
		foreach (string b in state.setBools) f.GetFsmBool(b).Value = true;
		if (!string.IsNullOrEmpty(state.finished)) f.Event(state.finished);
		foreach (string m in state.sendMessages) gameObject.SendMessage(m, SendMessageOptions.DontRequireReceiver);
		foreach (string m in state.sendMessagesUpwards) gameObject.SendMessageUpwards(m, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>One state of an FSM asset's replacement (see PlayMakerFSM.states).</summary>
[Serializable]
public class FsmStateData
{
	public string name;
	/// <summary>A Vector3 variable the transform's position is set to; empty for none.</summary>
	public string position;
	public List<string> setBools = new List<string>();
	/// <summary>The state the FINISHED transition goes to; empty to stay.</summary>
	public string finished;
	public List<string> sendMessages = new List<string>();
	/// <summary>Sent to this GameObject and its parents (the panel that owns the FSM's object).</summary>
	public List<string> sendMessagesUpwards = new List<string>();
}

namespace HutongGames.PlayMaker
{
	public class Fsm
	{
		/// <summary>
		/// The state an FSM starts in and returns to on Reinitialize: "idle", the resting state the
		/// game waits for everywhere. A layout may set another.
		/// </summary>
		public string StartState = "idle";
		public string ActiveStateName { get; private set; }
		internal PlayMakerFSM Owner { get; private set; }
		/// <summary>A state was entered whose actions have not run yet.</summary>
		internal bool entered;
		readonly Dictionary<string, NamedVariable> variables = new Dictionary<string, NamedVariable>();
		readonly Dictionary<string, FsmState> states = new Dictionary<string, FsmState>();

		public Fsm(PlayMakerFSM owner = null)
		{
			Owner = owner;
			ActiveStateName = StartState;
		}

		internal Fsm copyFor(PlayMakerFSM owner)
		{
			var c = new Fsm(owner) { StartState = StartState };
			c.ActiveStateName = ActiveStateName;
			c.entered = entered;
			foreach (var kv in variables) c.variables[kv.Key] = kv.Value.copy();
			return c;
		}

		/// <summary>Events are not routed through transitions: the event's name becomes the active state.</summary>
		public void Event(string eventName)
		{
			if (string.IsNullOrEmpty(eventName)) return;
			ActiveStateName = eventName;
			entered = true;
		}

		/// <summary>Back to the start state; variables keep their values.</summary>
		public void Reinitialize() { ActiveStateName = StartState; }

		T get<T>(string name) where T : NamedVariable, new()
		{
			NamedVariable v;
			if (!variables.TryGetValue(name, out v) || !(v is T)) variables[name] = v = new T { Name = name };
			return (T)v;
		}

		public FsmString GetFsmString(string name) { return get<FsmString>(name); }
		public FsmBool GetFsmBool(string name) { return get<FsmBool>(name); }
		public FsmInt GetFsmInt(string name) { return get<FsmInt>(name); }
		public FsmFloat GetFsmFloat(string name) { return get<FsmFloat>(name); }
		public FsmVector3 GetFsmVector3(string name) { return get<FsmVector3>(name); }
		public FsmQuaternion GetFsmQuaternion(string name) { return get<FsmQuaternion>(name); }
		public FsmGameObject GetFsmGameObject(string name) { return get<FsmGameObject>(name); }

		public FsmState GetState(string name)
		{
			FsmState s;
			if (!states.TryGetValue(name, out s)) states[name] = s = new FsmState(name, defaultActions(name));
			return s;
		}

		/// <summary>
		/// The actions the game's code indexes in the absent FSM assets: CreateRole2Panel takes
		/// PlayRandomAnimation as action 0 of "play random animation" and AudioPlay as action 1 of "win".
		/// </summary>
		static FsmStateAction[] defaultActions(string state)
		{
			switch (state)
			{
				case "play random animation": return new FsmStateAction[] { new PlayRandomAnimation() };
				case "win": return new FsmStateAction[] { new FsmStateAction(), new AudioPlay() };
				default: return new FsmStateAction[0];
			}
		}
	}

	public class FsmState
	{
		public string Name { get; private set; }
		public FsmStateAction[] Actions { get; set; }

		public FsmState(string name, FsmStateAction[] actions)
		{
			Name = name;
			Actions = actions;
		}
	}

	public class FsmStateAction { }

	public abstract class NamedVariable
	{
		public string Name;
		public bool UseVariable;
		internal NamedVariable copy() { return (NamedVariable)MemberwiseClone(); }
	}

	public class FsmString : NamedVariable { public string Value = string.Empty; }
	public class FsmBool : NamedVariable { public bool Value; }
	public class FsmInt : NamedVariable { public int Value; }
	public class FsmVector3 : NamedVariable { public Vector3 Value; }
	public class FsmQuaternion : NamedVariable { public Quaternion Value = Quaternion.identity; }
	public class FsmGameObject : NamedVariable { public GameObject Value; }
	public class FsmObject : NamedVariable { public UnityEngine.Object Value; }

	public class FsmFloat : NamedVariable
	{
		public float Value;
		public FsmFloat() { }
		public FsmFloat(float value) { Value = value; }
	}
}

namespace HutongGames.PlayMaker.Actions
{
	public class PlayRandomAnimation : FsmStateAction
	{
		public FsmString[] animations = new FsmString[0];
		public FsmFloat[] weights = new FsmFloat[0];
	}

	public class AudioPlay : FsmStateAction
	{
		public FsmObject oneShotClip = new FsmObject();
	}
}
