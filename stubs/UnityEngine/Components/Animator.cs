// Stand-in for Unity: Animator, AnimatorStateInfo, AnimatorClipInfo (parameters held; the current state's time advances each frame; no pose).
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string m_Name;
		internal string m_Layer;

		public int shortNameHash { get; internal set; }
		public int fullPathHash { get; internal set; }
		public int nameHash { get { return fullPathHash; } }
		public float normalizedTime { get; internal set; }
		public float length { get; internal set; }
		public float speed { get; internal set; }
		public bool loop { get; internal set; }

		public bool IsName(string name)
		{
			return m_Name != null && (name == m_Name || name == m_Layer + "." + m_Name);
		}
	}

	public struct AnimatorClipInfo
	{
		public AnimationClip clip { get; internal set; }
		public float weight { get; internal set; }
	}

	public sealed class Animator : Behaviour
	{
		static readonly Dictionary<int, string> s_Names = new Dictionary<int, string>();
		// Kept outside the fields so that Instantiate does not share them between clones.
		static readonly ConditionalWeakTable<Animator, Dictionary<string, List<StateMachineBehaviour>>> s_Behaviours = new ConditionalWeakTable<Animator, Dictionary<string, List<StateMachineBehaviour>>>();

		class Layer
		{
			public string name;
			public float weight;
			public RuntimeAnimatorController.State def;   // null when the state is not in the controller
			public string state;
			public float time;                            // seconds in the current state
			public bool entered;                          // OnStateEnter called for the current state
		}

		RuntimeAnimatorController m_Controller;
		readonly List<Layer> m_Layers = new List<Layer>();
		readonly Dictionary<string, AnimatorControllerParameter> m_ParamDefs = new Dictionary<string, AnimatorControllerParameter>();
		readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();
		bool m_Playback;

		public Animator()
		{
			m_Layers.Add(new Layer { name = "Base Layer", weight = 1f });
		}

		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public AnimatorUpdateMode updateMode { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }
		public Avatar avatar { get; set; }
		public bool isInitialized { get { return m_Controller != null; } }
		public int layerCount { get { return m_Controller != null ? m_Layers.Count : 0; } }

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return m_Controller; }
			set
			{
				m_Controller = value;
				m_Layers.Clear();
				m_ParamDefs.Clear();
				m_Values.Clear();
				s_Behaviours.Remove(this);
				List<string> names = value != null ? value.layers : new List<string> { "Base Layer" };
				for (int i = 0; i < names.Count; i++)
				{
					Layer layer = new Layer { name = names[i], weight = i == 0 ? 1f : 0f };
					m_Layers.Add(layer);
					if (value != null)
					{
						RuntimeAnimatorController.State first = value.states.Find(s => s.layer == i);
						if (first != null)
							Enter(layer, first, first.name, 0f);
					}
				}
				if (value == null)
					return;
				foreach (AnimatorControllerParameter p in value.declaredParameters)
				{
					m_ParamDefs[p.name] = p;
					m_Values[p.name] = p.type == AnimatorControllerParameterType.Float ? p.defaultFloat : p.type == AnimatorControllerParameterType.Int ? p.defaultInt : p.defaultBool ? 1f : 0f;
				}
			}
		}

		public AnimatorControllerParameter[] parameters { get { return new List<AnimatorControllerParameter>(m_ParamDefs.Values).ToArray(); } }

		// CRC-32 of the name, as Unity hashes names.
		public static int StringToHash(string name)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(name);
			int hash = (int)Crc32.Compute(bytes, 0, bytes.Length);
			lock (s_Names)
				s_Names[hash] = name;
			return hash;
		}

		// --- parameters ---

		string NameOf(int id)
		{
			string name;
			return s_Names.TryGetValue(id, out name) ? name : id.ToString();
		}

		void Set(string name, float value, AnimatorControllerParameterType type)
		{
			// A name the controller does not declare is added here as a new parameter of the given
			// type; Unity leaves such a call without effect and logs a warning.
			if (!m_ParamDefs.ContainsKey(name))
				m_ParamDefs[name] = new AnimatorControllerParameter { name = name, type = type };
			m_Values[name] = value;
		}

		float Get(string name)
		{
			float value;
			return m_Values.TryGetValue(name, out value) ? value : 0f;
		}

		public void SetBool(string name, bool value) { Set(name, value ? 1f : 0f, AnimatorControllerParameterType.Bool); }
		public void SetBool(int id, bool value) { SetBool(NameOf(id), value); }
		public bool GetBool(string name) { return Get(name) != 0f; }
		public bool GetBool(int id) { return GetBool(NameOf(id)); }
		public void SetFloat(string name, float value) { Set(name, value, AnimatorControllerParameterType.Float); }
		public void SetFloat(int id, float value) { SetFloat(NameOf(id), value); }
		public float GetFloat(string name) { return Get(name); }
		public float GetFloat(int id) { return GetFloat(NameOf(id)); }
		public void SetInteger(string name, int value) { Set(name, value, AnimatorControllerParameterType.Int); }
		public void SetInteger(int id, int value) { SetInteger(NameOf(id), value); }
		public int GetInteger(string name) { return (int)Get(name); }
		public int GetInteger(int id) { return GetInteger(NameOf(id)); }
		public void SetTrigger(string name) { Set(name, 1f, AnimatorControllerParameterType.Trigger); }
		public void SetTrigger(int id) { SetTrigger(NameOf(id)); }
		public void ResetTrigger(string name) { Set(name, 0f, AnimatorControllerParameterType.Trigger); }
		public void ResetTrigger(int id) { ResetTrigger(NameOf(id)); }

		// --- layers ---

		public string GetLayerName(int layerIndex) { return m_Layers[layerIndex].name; }
		public float GetLayerWeight(int layerIndex) { return m_Layers[layerIndex].weight; }
		public void SetLayerWeight(int layerIndex, float weight) { m_Layers[layerIndex].weight = weight; }

		// --- states ---

		public bool HasState(int layerIndex, int stateID)
		{
			if (m_Controller != null && m_Controller.FindState(stateID, layerIndex) != null)
				return true;
			// Any hash that StringToHash has ever produced counts as a state here, on any layer
			// and even with no controller; Unity checks only the controller's states.
			return s_Names.ContainsKey(stateID);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			Layer layer = m_Layers[layerIndex];
			if (layer.state == null)
				return new AnimatorStateInfo();
			float length = StateLength(layer);
			return new AnimatorStateInfo
			{
				m_Name = layer.state,
				m_Layer = layer.name,
				shortNameHash = StringToHash(layer.state),
				fullPathHash = StringToHash(layer.name + "." + layer.state),
				normalizedTime = layer.time / length,
				length = length,
				speed = speed,
				loop = layer.def != null && layer.def.loop
			};
		}

		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
		{
			Layer layer = m_Layers[layerIndex];
			if (layer.state == null)
				return new AnimatorClipInfo[0];
			AnimationClip clip = layer.def != null ? layer.def.clip : new AnimationClip { name = layer.state };
			return new[] { new AnimatorClipInfo { clip = clip, weight = 1f } };
		}

		static float StateLength(Layer layer) { return layer.def != null && layer.def.length > 0f ? layer.def.length : 1f; }

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
		public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer, float normalizedTime) { Switch(stateNameHash, layer, normalizedTime, false); }

		public void PlayInFixedTime(string stateName, int layer, float fixedTime) { Switch(StringToHash(stateName), layer, fixedTime, true); }

		public void CrossFade(string stateName, float normalizedTransitionDuration) { CrossFade(stateName, normalizedTransitionDuration, -1, float.NegativeInfinity); }
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) { CrossFade(stateName, normalizedTransitionDuration, layer, float.NegativeInfinity); }
		/// <summary>
		/// The switch is immediate and the transition duration is ignored here, in this and the
		/// overloads below; Unity blends the two states over that duration.
		/// </summary>
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset) { Play(stateName, layer, normalizedTimeOffset); }
		public void CrossFade(int stateHashName, float normalizedTransitionDuration) { Play(stateHashName, -1, float.NegativeInfinity); }
		public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer) { Play(stateHashName, layer, float.NegativeInfinity); }

		/// <summary>
		/// The transition duration is ignored here too, and the state changes at once with no
		/// blend.
		/// </summary>
		public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) { Play(stateName, -1, float.NegativeInfinity); }

		/// <summary>
		/// Playback mode only freezes Tick here; Unity then plays back recorded frames chosen by
		/// playbackTime instead.
		/// </summary>
		public void StartPlayback() { m_Playback = true; }
		public void StopPlayback() { m_Playback = false; }

		// Makes the state current (the time given normalized or in seconds; -Infinity keeps a state already playing).
		void Switch(int hash, int layerIndex, float time, bool seconds)
		{
			RuntimeAnimatorController.State def = m_Controller != null ? m_Controller.FindState(hash, layerIndex) : null;
			if (layerIndex < 0)
				layerIndex = def != null ? def.layer : 0;
			if (layerIndex >= m_Layers.Count)
				return;
			Layer layer = m_Layers[layerIndex];
			string name = def != null ? def.name : NameOf(hash);
			int dot = name.LastIndexOf('.');
			if (def == null && dot >= 0 && name.Substring(0, dot) == layer.name)
				name = name.Substring(dot + 1);
			if (float.IsNegativeInfinity(time))
			{
				if (layer.state == name)
					return;
				time = 0f;
			}
			// The layer changes state at once, so GetCurrentAnimatorStateInfo in the same frame
			// already reports the new state; Unity applies Play at the animator's next update.
			Exit(layer);
			Enter(layer, def, name, 0f);
			layer.time = seconds ? time : time * StateLength(layer);
		}

		void Enter(Layer layer, RuntimeAnimatorController.State def, string name, float time)
		{
			layer.def = def;
			layer.state = name;
			layer.time = time;
			layer.entered = false;
		}

		void Exit(Layer layer)
		{
			if (layer.state == null || !layer.entered)
				return;
			AnimatorStateInfo info = GetCurrentAnimatorStateInfo(m_Layers.IndexOf(layer));
			foreach (StateMachineBehaviour b in BehavioursOf(layer))
				b.OnStateExit(this, info, m_Layers.IndexOf(layer));
		}

		// This animator's own copies of a state's behaviours, as Unity gives each Animator its own.
		StateMachineBehaviour[] BehavioursOf(Layer layer)
		{
			if (layer.def == null)
				return new StateMachineBehaviour[0];
			Dictionary<string, List<StateMachineBehaviour>> copies = s_Behaviours.GetOrCreateValue(this);
			string key = layer.def.layer + "." + layer.def.name;
			List<StateMachineBehaviour> list;
			if (!copies.TryGetValue(key, out list))
				copies[key] = list = layer.def.behaviours.ConvertAll(b => (StateMachineBehaviour)b.CloneAsset());
			return list.ToArray();
		}

		// --- frame ---

		// One frame: enters pending states, advances time, calls the state behaviours, takes transitions.
		internal void Tick(float deltaTime)
		{
			if (m_Playback)
				return;
			for (int i = 0; i < m_Layers.Count; i++)
			{
				Layer layer = m_Layers[i];
				if (layer.state == null)
					continue;
				if (!layer.entered)
				{
					layer.entered = true;
					foreach (StateMachineBehaviour b in BehavioursOf(layer))
						b.OnStateEnter(this, GetCurrentAnimatorStateInfo(i), i);
					continue;
				}
				layer.time += deltaTime * speed;
				foreach (StateMachineBehaviour b in BehavioursOf(layer))
					b.OnStateUpdate(this, GetCurrentAnimatorStateInfo(i), i);
				TakeTransition(layer, i);
			}
		}

		void TakeTransition(Layer layer, int index)
		{
			if (m_Controller == null)
				return;
			foreach (RuntimeAnimatorController.Transition t in m_Controller.transitions)
			{
				RuntimeAnimatorController.State to = m_Controller.FindState(StringToHash(t.to), index);
				if (to == null || (t.from != null ? t.from != layer.state : layer.state == t.to))
					continue;
				bool go = t.trigger != null ? GetBool(t.trigger) : t.condition(this);
				if (!go)
					continue;
				if (t.trigger != null)
					ResetTrigger(t.trigger);
				Exit(layer);
				Enter(layer, to, to.name, 0f);
				return;
			}
			if (layer.def != null && !layer.def.loop && layer.def.next != null && layer.time >= StateLength(layer))
			{
				RuntimeAnimatorController.State next = m_Controller.FindState(StringToHash(layer.def.next), index);
				if (next != null)
				{
					Exit(layer);
					Enter(layer, next, next.name, 0f);
				}
			}
		}

		// Every active animator of the loaded scenes, once a frame.
		internal static void TickAll(float deltaTime)
		{
			foreach (Animator animator in FindObjectsOfType<Animator>())
				if (animator.isActiveAndEnabled)
					animator.Tick(deltaTime);
		}
	}
}
