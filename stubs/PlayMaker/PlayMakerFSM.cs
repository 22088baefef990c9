// Stand-in for the PlayMaker plugin (PlayMakerFSM, Fsm): the graphs are scene data, so this keeps
// only the active state and a transition table that the host fills (state + event -> state).
// Where a graph would act (move the player, call a script), the host does.
using System.Collections.Generic;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	public readonly Fsm Fsm = new Fsm();

	public string ActiveStateName { get { return Fsm.ActiveStateName; } }
	public bool Active { get { return Fsm.Active; } }
}

public class Fsm
{
	private readonly Dictionary<string, string> transitions = new Dictionary<string, string>();
	private readonly Dictionary<string, FsmVector3> vectors = new Dictionary<string, FsmVector3>();
	private string current = string.Empty;
	public string StartState = string.Empty;
	public bool Active;

	public string ActiveStateName { get { return current; } }

	/// <summary>Host side: the graph's edge from a state on an event ("" for any state).</summary>
	public void AddTransition(string fromState, string fsmEvent, string toState)
	{
		transitions[fromState + "/" + fsmEvent] = toState;
	}

	public void Event(string fsmEvent)
	{
		if (!Active) return;
		string next;
		if (transitions.TryGetValue(current + "/" + fsmEvent, out next) || transitions.TryGetValue("/" + fsmEvent, out next)) current = next;
	}

	public void Start()
	{
		Active = true;
		current = StartState;
	}

	public void Stop()
	{
		Active = false;
	}

	public FsmVector3 GetFsmVector3(string name)
	{
		FsmVector3 v;
		if (!vectors.TryGetValue(name, out v)) vectors[name] = v = new FsmVector3();
		return v;
	}
}

public class FsmVector3
{
	public Vector3 Value;
}
