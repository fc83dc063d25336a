// Stand-in for Unity: RuntimeAnimatorController, AnimationClip, Avatar, AnimatorControllerParameter, StateMachineBehaviour, legacy Animation.
// A controller here is built by the host: its layers, states (length, loop, next state, behaviours), parameters and transitions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public class Avatar : Object
	{
	}

	public class AnimatorControllerParameter
	{
		public string name { get; set; }
		public AnimatorControllerParameterType type { get; set; }
		public float defaultFloat { get; set; }
		public int defaultInt { get; set; }
		public bool defaultBool { get; set; }
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class RuntimeAnimatorController : Object
	{
		// Stand-in (not a Unity name): a state of the controller as the host describes it.
		public class State
		{
			public string name;
			public int layer;
			public AnimationClip clip;
			public bool loop;
			public string next;                 // state entered when a non-looping state ends (null: stays)
			public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
			public float length { get { return clip != null ? clip.length : 1f; } }
		}

		// Stand-in: a transition from a state (null: from any state) when its trigger is set or its condition holds.
		public class Transition
		{
			public string from;
			public string to;
			public string trigger;
			public Func<Animator, bool> condition;
		}

		public readonly List<string> layers = new List<string> { "Base Layer" };
		public readonly List<State> states = new List<State>();
		public readonly List<Transition> transitions = new List<Transition>();
		public readonly List<AnimatorControllerParameter> declaredParameters = new List<AnimatorControllerParameter>();

		public AnimationClip[] animationClips
		{
			get { return states.FindAll(s => s.clip != null).ConvertAll(s => s.clip).ToArray(); }
		}

		// Stand-in host API: the first state added to a layer is its default state.
		public State AddState(string stateName, float length = 1f, bool loop = false, int layer = 0)
		{
			State state = new State { name = stateName, layer = layer, loop = loop, clip = new AnimationClip { name = stateName, length = length } };
			states.Add(state);
			return state;
		}

		public void AddTransition(string from, string to, string trigger)
		{
			transitions.Add(new Transition { from = from, to = to, trigger = trigger });
		}

		public void AddTransition(string from, string to, Func<Animator, bool> condition)
		{
			transitions.Add(new Transition { from = from, to = to, condition = condition });
		}

		public AnimatorControllerParameter AddParameter(string parameterName, AnimatorControllerParameterType type)
		{
			AnimatorControllerParameter parameter = new AnimatorControllerParameter { name = parameterName, type = type };
			declaredParameters.Add(parameter);
			return parameter;
		}

		internal State FindState(int hash, int layer)
		{
			foreach (State s in states)
				if ((layer < 0 || s.layer == layer) && (Animator.StringToHash(s.name) == hash || Animator.StringToHash(layers[s.layer] + "." + s.name) == hash))
					return s;
			return null;
		}
	}

	public sealed class AnimationState
	{
		public string name { get; internal set; }
		public float normalizedTime { get; set; }
	}

	// Legacy Animation component: Play only marks it playing; its states hold their normalized time.
	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

		public bool isPlaying { get; private set; }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!m_States.TryGetValue(name, out state))
					m_States[name] = state = new AnimationState { name = name };
				return state;
			}
		}

		public bool Play()
		{
			isPlaying = true;
			return true;
		}
	}
}
