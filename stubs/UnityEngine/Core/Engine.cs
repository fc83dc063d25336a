// Stand-in for Unity: the engine's inner loop (not a Unity name): objects, messages, coroutines, invokes, destroys, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Holds every object, behaviour, coroutine, pending Invoke, pending Destroy and queued scene
	/// load in static lists, and Frame advances them in a fixed order: scene loads, Start,
	/// FixedUpdate, Update, coroutines, Invokes, LateUpdate, end-of-frame coroutines, then
	/// destroys. Awake, OnEnable and OnDisable run from Refresh whenever active state, parent or
	/// scene changes, and Awake waits until the object's scene is loaded and ready. Messages are
	/// found by name through reflection and cached per type, and exceptions they throw are logged
	/// rather than rethrown. Reset marks the registered objects destroyed and empties these lists.
	/// </summary>
	internal static class Engine
	{
		sealed class InvokeEntry
		{
			public MonoBehaviour Owner;
			public string Method;
			public float Time;
			public float Repeat;
			public bool Cancelled;
		}

		sealed class SceneLoad
		{
			public string Name;
			public LoadSceneMode Mode;
			public AsyncOperation Operation;
		}

		sealed class RefComparer : IEqualityComparer<object>
		{
			public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
		}

		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<SceneLoad> s_PendingLoads = new List<SceneLoad>();
		static readonly List<SceneData> s_Scenes = new List<SceneData>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static SceneData s_DontDestroy = new SceneData { Name = "DontDestroyOnLoad", BuildIndex = -1 };
		static SceneData s_Building;
		internal static SceneData s_ActiveScene;

		internal static SceneData SceneForNewObjects { get { return s_Building ?? s_ActiveScene; } }
		internal static bool IsLoadingScene { get { return s_PendingLoads.Count > 0; } }

		internal static void Reset()
		{
			foreach (GameObject go in s_Objects)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
			}
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_PendingStart.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_PendingDestroy.Clear();
			s_PendingLoads.Clear();
			foreach (SceneData scene in s_Scenes) scene.IsLoaded = false;
			s_Scenes.Clear();
			s_DontDestroy.IsLoaded = false;
			s_DontDestroy = new SceneData { Name = "DontDestroyOnLoad", BuildIndex = -1 };
			s_Building = null;
			s_ActiveScene = null;
		}

		internal static void Register(GameObject go) { s_Objects.Add(go); }

		// Objects of the loaded scenes and of DontDestroyOnLoad, active or not.
		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.m_Scene != null && go.m_Scene.IsLoaded) yield return go;
		}

		internal static List<GameObject> RootObjects(SceneData scene)
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in LiveObjects())
				if (go.m_Scene == scene && go.m_Transform.m_Parent == null) roots.Add(go);
			return roots;
		}

		static bool IsLive(GameObject go)
		{
			return !go.m_Destroyed && !go.m_BeingDestroyed && go.m_Scene != null && go.m_Scene.IsLoaded && go.m_Scene.Ready && go.activeInHierarchy;
		}

		internal static void SetScene(GameObject go, SceneData scene)
		{
			go.m_Scene = scene;
			foreach (Transform child in go.m_Transform.m_Children) SetScene(child.m_GameObject, scene);
		}

		internal static void MakePersistent(GameObject root)
		{
			if (root.m_Scene == null || root.m_Scene == s_DontDestroy) return;
			SetScene(root, s_DontDestroy);
			Refresh(root);
		}

		// Awake / OnEnable / OnDisable for the behaviours of go and its children, after a change of active state, parent or scene.
		internal static void Refresh(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour) RefreshBehaviour((MonoBehaviour)c);
			foreach (Transform child in go.m_Transform.m_Children.ToArray()) Refresh(child.m_GameObject);
		}

		internal static void RefreshBehaviour(MonoBehaviour mb)
		{
			if (mb.m_Destroyed) return;
			GameObject go = mb.m_GameObject;
			if (!mb.m_Awoken && IsLive(go))
			{
				mb.m_Awoken = true;
				CallMessage(mb, "Awake");
			}
			bool enable = !mb.m_Destroyed && mb.m_Awoken && mb.m_Enabled && IsLive(go);
			if (enable && !mb.m_OnEnabled)
			{
				mb.m_OnEnabled = true;
				if (!mb.m_StartQueued)
				{
					mb.m_StartQueued = true;
					s_PendingStart.Add(mb);
				}
				CallMessage(mb, "OnEnable");
			}
			else if (!enable && mb.m_OnEnabled)
			{
				mb.m_OnEnabled = false;
				CallMessage(mb, "OnDisable");
			}
			if (!IsLive(go) && !go.m_BeingDestroyed) StopCoroutines(mb, c => true);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == typeof(RectTransform))
			{
				if (!(go.m_Transform is RectTransform)) ReplaceWithRectTransform(go);
				return go.m_Transform;
			}
			if (type == typeof(Transform)) return go.m_Transform;
			if (type.IsAbstract)
			{
				Debug.LogError("Cannot add component of abstract type " + type.Name + " to " + go.name);
				return null;
			}
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type required in require.m_Types)
					if (required != null && !required.IsAbstract && go.GetComponent(required) == null) AddComponent(go, required);
			}
			Component c = CreateComponent(go, type);
			if (c is MonoBehaviour) RefreshBehaviour((MonoBehaviour)c);
			return c;
		}

		static Component CreateComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (c is MonoBehaviour) s_Behaviours.Add((MonoBehaviour)c);
			FillSerializedFields(c);
			return c;
		}

		// Unity's serializer leaves no serialized field of a [Serializable] class, array or List null.
		static void FillSerializedFields(object target)
		{
			for (Type t = target.GetType(); !IsEngineCore(t) && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo field in t.GetFields(Declared))
				{
					if (!IsSerializedField(field) || field.GetValue(target) != null) continue;
					Type ft = field.FieldType;
					if (ft.IsArray && !typeof(Object).IsAssignableFrom(ft)) field.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType || IsPlainSerializable(ft))
					{
						ConstructorInfo ctor = ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
						if (ctor != null) field.SetValue(target, ctor.Invoke(null));
					}
				}
		}

		static void ReplaceWithRectTransform(GameObject go)
		{
			Transform old = go.m_Transform;
			RectTransform rt = new RectTransform();
			rt.m_GameObject = go;
			rt.m_Parent = old.m_Parent;
			if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
			rt.m_Children.AddRange(old.m_Children);
			foreach (Transform child in rt.m_Children) child.m_Parent = rt;
			rt.CopyFrom(old);
			go.m_Components[0] = rt;
			go.m_Transform = rt;
			old.m_Destroyed = true;
		}

		// ---- messages

		static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> methods;
			if (!s_Methods.TryGetValue(type, out methods)) s_Methods[type] = methods = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (methods.TryGetValue(name, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Declared))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
			}
			methods[name] = found;
			return found;
		}

		static object Call(MonoBehaviour mb, MethodInfo method, object argument)
		{
			try
			{
				return method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		static void CallMessage(MonoBehaviour mb, string name)
		{
			MethodInfo method = FindMethod(mb.GetType(), name);
			if (method != null) Call(mb, method, null);
		}

		internal static object CallByName(MonoBehaviour mb, string name)
		{
			MethodInfo method = FindMethod(mb.GetType(), name);
			if (method == null)
			{
				Debug.LogError("Coroutine '" + name + "' couldn't be started!");
				return null;
			}
			return Call(mb, method, null);
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue)
		{
			if (!go.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				MethodInfo method = FindMethod(mb.GetType(), name);
				if (method == null) continue;
				received = true;
				IEnumerator routine = Call(mb, method, value) as IEnumerator;
				if (routine != null) StartCoroutine(mb, routine, null);
			}
			if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!IsLive(mb.m_GameObject))
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = mb, m_Root = routine, m_MethodName = methodName };
			c.m_Stack.Push(routine);
			s_Coroutines.Add(c);
			Step(c);
			return c;
		}

		// Runs the coroutine up to its next yield; a yielded IEnumerator (CustomYieldInstruction too) runs nested.
		static void Step(Coroutine c)
		{
			while (!c.m_Done)
			{
				if (c.m_Stack.Count == 0)
				{
					c.m_Done = true;
					return;
				}
				IEnumerator e = c.m_Stack.Peek();
				bool moved;
				try
				{
					moved = e.MoveNext();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
					c.m_Done = true;
					return;
				}
				if (c.m_Done) return;
				if (!moved)
				{
					c.m_Stack.Pop();
					continue;
				}
				object yielded = e.Current;
				if (yielded is IEnumerator)
				{
					c.m_Stack.Push((IEnumerator)yielded);
					continue;
				}
				c.m_Wait = yielded;
				c.m_WaitFrame = Time.frameCount;
				if (yielded is WaitForSeconds) c.m_WaitUntil = Time.time + ((WaitForSeconds)yielded).m_Seconds;
				return;
			}
		}

		static bool IsReady(Coroutine c, bool endOfFrame)
		{
			object wait = c.m_Wait;
			if (wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (wait is WaitForSeconds) return Time.time >= c.m_WaitUntil && Time.frameCount > c.m_WaitFrame;
			if (wait is Coroutine) return ((Coroutine)wait).m_Done;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			// Any other yielded value, null included, resumes on a later frame just after Update;
			// Unity resumes WaitForFixedUpdate after FixedUpdate, which this stub does not tell
			// apart from null.
			return Time.frameCount > c.m_WaitFrame;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done || !IsReady(c, endOfFrame)) continue;
				if (!Object.IsAlive(c.m_Owner) || !IsLive(c.m_Owner.m_GameObject)) c.m_Done = true;
				else Step(c);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in s_Coroutines)
				if (ReferenceEquals(c.m_Owner, mb) && match(c)) c.m_Done = true;
		}

		// ---- Invoke

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeatRate)
		{
			s_Invokes.Add(new InvokeEntry { Owner = mb, Method = name, Time = Time.time + time, Repeat = repeatRate });
		}

		internal static void CancelInvokes(MonoBehaviour mb, string name)
		{
			foreach (InvokeEntry e in s_Invokes)
				if (ReferenceEquals(e.Owner, mb) && (name == null || e.Method == name)) e.Cancelled = true;
		}

		internal static bool IsInvoking(MonoBehaviour mb, string name)
		{
			foreach (InvokeEntry e in s_Invokes)
				if (!e.Cancelled && ReferenceEquals(e.Owner, mb) && e.Method == name) return true;
			return false;
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (e.Cancelled || Time.time < e.Time) continue;
				GameObject go = e.Owner.m_GameObject;
				if (!Object.IsAlive(e.Owner) || go.m_Scene == null || !go.m_Scene.IsLoaded)
				{
					e.Cancelled = true;
					continue;
				}
				if (e.Repeat > 0f) e.Time = Math.Max(e.Time + e.Repeat, Time.time);
				else e.Cancelled = true;
				MethodInfo method = FindMethod(e.Owner.GetType(), e.Method);
				if (method == null)
				{
					Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
					e.Cancelled = true;
				}
				else Call(e.Owner, method, null);
			}
			s_Invokes.RemoveAll(e => e.Cancelled);
		}

		// ---- Destroy

		internal static void QueueDestroy(Object obj, float delay)
		{
			s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void ProcessDestroys()
		{
			for (int round = 0; round < 100; round++)
			{
				List<Object> due = new List<Object>();
				for (int i = s_PendingDestroy.Count - 1; i >= 0; i--)
				{
					if (s_PendingDestroy[i].Value > Time.time) continue;
					due.Insert(0, s_PendingDestroy[i].Key);
					s_PendingDestroy.RemoveAt(i);
				}
				if (due.Count == 0) return;
				foreach (Object obj in due) DestroyNow(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.IsAlive(obj)) return;
			if (obj is GameObject) DestroyGameObject((GameObject)obj);
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component) DestroyComponent((Component)obj);
			else obj.m_Destroyed = true;
		}

		static void CollectHierarchy(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.m_Transform.m_Children) CollectHierarchy(child.m_GameObject, list);
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.m_BeingDestroyed) return;
			List<GameObject> all = new List<GameObject>();
			CollectHierarchy(go, all);
			foreach (GameObject g in all) g.m_BeingDestroyed = true;
			foreach (GameObject g in all)
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.m_OnEnabled)
					{
						mb.m_OnEnabled = false;
						CallMessage(mb, "OnDisable");
					}
				}
			foreach (GameObject g in all)
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.m_Awoken) CallMessage(mb, "OnDestroy");
				}
			foreach (GameObject g in all)
			{
				foreach (Component c in g.m_Components) Forget(c);
				g.m_Destroyed = true;
			}
			Transform parent = go.m_Transform.m_Parent;
			if (parent != null && !parent.m_GameObject.m_BeingDestroyed) parent.m_Children.Remove(go.m_Transform);
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.m_OnEnabled)
				{
					mb.m_OnEnabled = false;
					CallMessage(mb, "OnDisable");
				}
				if (mb.m_Awoken) CallMessage(mb, "OnDestroy");
			}
			Forget(c);
			c.m_GameObject.m_Components.Remove(c);
		}

		static void Forget(Component c)
		{
			c.m_Destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			StopCoroutines(mb, x => true);
			CancelInvokes(mb, null);
		}

		// ---- Instantiate

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>(new RefComparer());
			GameObject source = original as GameObject;
			if ((object)source == null && original is Component) source = ((Component)original).m_GameObject;
			if ((object)source == null)
			{
				Object copy = original is ScriptableObject ? ScriptableObject.CreateInstance(original.GetType()) : original.CloneAsset();
				map[original] = copy;
				if (original is ScriptableObject) CopyFields(original, copy, map, false);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject clone = CloneHierarchy(source, map);
			clone.name = source.name + "(Clone)";
			if (position.HasValue)
			{
				clone.m_Transform.position = position.Value;
				clone.m_Transform.rotation = rotation.Value;
			}
			else if (source.m_Transform.m_Parent != null && !(source.m_Transform is RectTransform))
			{
				clone.m_Transform.position = source.m_Transform.position;
				clone.m_Transform.rotation = source.m_Transform.rotation;
			}
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, false);
			SetScene(clone, SceneForNewObjects);
			Refresh(clone);
			return (Object)map[original];
		}

		static GameObject CloneHierarchy(GameObject source, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name, (SceneData)null);
			map[source] = go;
			go.m_ActiveSelf = source.m_ActiveSelf;
			go.tag = source.tag;
			go.layer = source.layer;
			if (source.m_Transform is RectTransform) ReplaceWithRectTransform(go);
			go.m_Transform.CopyFrom(source.m_Transform);
			map[source.m_Transform] = go.m_Transform;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component copy = CreateComponent(go, c.GetType());
				if (c is Behaviour) ((Behaviour)copy).m_Enabled = ((Behaviour)c).m_Enabled;
				map[c] = copy;
			}
			foreach (Transform child in source.m_Transform.m_Children)
			{
				if (child.m_GameObject.m_Destroyed) continue;
				GameObject childCopy = CloneHierarchy(child.m_GameObject, map);
				childCopy.m_Transform.m_Parent = go.m_Transform;
				go.m_Transform.m_Children.Add(childCopy.m_Transform);
			}
			return go;
		}

		static bool IsEngineCore(Type t)
		{
			return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
				|| t == typeof(MonoBehaviour) || t == typeof(ScriptableObject);
		}

		// The game's own classes copy what Unity serializes; the engine's own classes (UI, Animator, UnityEvent...) copy every field.
		static void CopyFields(object source, object target, Dictionary<object, object> map, bool deep)
		{
			Assembly engine = typeof(Object).Assembly;
			for (Type t = source.GetType(); !IsEngineCore(t); t = t.BaseType)
			{
				bool all = deep || t.Assembly == engine;
				foreach (FieldInfo field in t.GetFields(Declared))
				{
					if (field.IsLiteral || (!all && !IsSerializedField(field))) continue;
					object value = field.GetValue(source);
					if (value == null && !all && IsPlainSerializable(field.FieldType)) continue;
					field.SetValue(target, CopyValue(value, map, all));
				}
			}
		}

		static object CopyValue(object value, Dictionary<object, object> map, bool deep)
		{
			if (value == null) return null;
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType) return value;
			object done;
			if (map.TryGetValue(value, out done)) return done;
			if (value is Object) return value;
			if (value is Delegate) return Rebind((Delegate)value, map);
			if (value is Array)
			{
				Array array = (Array)value;
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				map[value] = copy;
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, deep), i);
				return copy;
			}
			if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(List<>) || (deep && value is IDictionary)))
			{
				object copy = Activator.CreateInstance(t);
				map[value] = copy;
				if (value is IDictionary)
					foreach (DictionaryEntry entry in (IDictionary)value) ((IDictionary)copy)[CopyValue(entry.Key, map, deep)] = CopyValue(entry.Value, map, deep);
				else
					foreach (object item in (IList)value) ((IList)copy).Add(CopyValue(item, map, deep));
				return copy;
			}
			if (IsFramework(t) || !(t.IsSerializable || t.Assembly == typeof(Object).Assembly)) return value;
			ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			object clone = ctor != null ? ctor.Invoke(null) : FormatterServices.GetUninitializedObject(t);
			map[value] = clone;
			CopyFields(value, clone, map, deep);
			return clone;
		}

		// A listener bound to an object of the cloned hierarchy is bound to its clone.
		static Delegate Rebind(Delegate d, Dictionary<object, object> map)
		{
			Delegate result = null;
			foreach (Delegate part in d.GetInvocationList())
			{
				object target;
				Delegate bound = part;
				if (part.Target != null && map.TryGetValue(part.Target, out target))
					bound = Delegate.CreateDelegate(part.GetType(), target, part.Method, false) ?? part;
				result = Delegate.Combine(result, bound);
			}
			return result;
		}

		static bool HasSerializeField(FieldInfo field)
		{
			foreach (object attribute in field.GetCustomAttributes(true))
				if (attribute.GetType().Name == "SerializeField") return true;
			return false;
		}

		internal static bool IsSerializedField(FieldInfo field)
		{
			if (field.IsStatic || field.IsInitOnly || field.IsLiteral || field.IsNotSerialized) return false;
			return (field.IsPublic || HasSerializeField(field)) && IsSerializableType(field.FieldType);
		}

		static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializableType(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface) return false;
			if (t.IsValueType) return true;
			return IsPlainSerializable(t);
		}

		static bool IsPlainSerializable(Type t)
		{
			return t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsSerializable && !IsFramework(t)
				&& !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);
		}

		static bool IsFramework(Type t) { return t.Namespace != null && (t.Namespace == "System" || t.Namespace.StartsWith("System.")); }

		internal static List<Object> FindObjectsOfType(Type type)
		{
			List<Object> result = new List<Object>();
			foreach (GameObject go in LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) result.Add(go);
				foreach (Component c in go.m_Components)
					if (!c.m_Destroyed && type.IsInstanceOfType(c)) result.Add(c);
			}
			return result;
		}

		// ---- scenes

		internal static void QueueSceneLoad(string name, LoadSceneMode mode, AsyncOperation operation)
		{
			s_PendingLoads.Add(new SceneLoad { Name = name, Mode = mode, Operation = operation });
		}

		static int BuildIndex(string name)
		{
			// Build indices come from the scene name, not from build settings as in Unity:
			// KickStart is 0, Loading is 1, and any other name hashes into 2 to 100001, so two
			// names can share an index.
			if (name == "KickStart") return 0;
			if (name == "Loading") return 1;
			uint hash = 2166136261;
			foreach (char ch in name) hash = (hash ^ ch) * 16777619;
			return 2 + (int)(hash % 100000);
		}

		static void ProcessSceneLoads()
		{
			int count = s_PendingLoads.Count;
			for (int i = 0; i < count && s_PendingLoads.Count > 0; i++)
			{
				SceneLoad load = s_PendingLoads[0];
				if (load.Operation != null && !load.Operation.allowSceneActivation)
				{
					load.Operation.m_Progress = 0.9f;
					return;
				}
				s_PendingLoads.RemoveAt(0);
				LoadSceneNow(load);
			}
		}

		static void LoadSceneNow(SceneLoad load)
		{
			if (load.Mode == LoadSceneMode.Single)
			{
				foreach (SceneData old in s_Scenes.ToArray())
				{
					foreach (GameObject root in RootObjects(old)) DestroyGameObject(root);
					old.IsLoaded = false;
				}
				s_Scenes.Clear();
			}
			SceneData scene = new SceneData { Name = load.Name, BuildIndex = BuildIndex(load.Name), Ready = false };
			s_Scenes.Add(scene);
			if (load.Mode == LoadSceneMode.Single || s_ActiveScene == null || !s_ActiveScene.IsLoaded) s_ActiveScene = scene;
			s_Building = scene;
			bool built = false;
			try
			{
				// The scene's content comes from the host's SceneBuilder callback, which creates
				// objects into s_Building while it runs; Unity loads the scene's saved content
				// from the build instead.
				built = PlayerHost.SceneBuilder != null && PlayerHost.SceneBuilder(load.Name);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				s_Building = null;
			}
			if (!built) Debug.LogError("Scene '" + load.Name + "' couldn't be loaded because it has not been added to the build settings.");
			// A scene that failed to build stays loaded and empty, may already have become the
			// active scene above, and still raises sceneLoaded; Unity logs this error and loads
			// nothing.
			scene.Ready = true;
			foreach (GameObject root in RootObjects(scene)) Refresh(root);
			if (load.Operation != null) load.Operation.Complete();
			try
			{
				SceneManager.RaiseSceneLoaded(new Scene(scene), load.Mode);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			if (load.Mode != LoadSceneMode.Single) return;
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (!mb.m_OnEnabled || !IsLive(mb.m_GameObject)) continue;
				MethodInfo method = FindMethod(mb.GetType(), "OnLevelWasLoaded");
				if (method != null) Call(mb, method, scene.BuildIndex);
			}
		}

		internal static bool UnloadScene(string name)
		{
			SceneData scene = s_Scenes.Find(s => s.Name == name);
			if (scene == null)
			{
				Debug.LogError("Scene to unload is invalid: " + name);
				return false;
			}
			foreach (GameObject root in RootObjects(scene)) QueueDestroy(root, 0f);
			s_Scenes.Remove(scene);
			scene.IsLoaded = false;
			if (s_ActiveScene == scene) s_ActiveScene = s_Scenes.Count > 0 ? s_Scenes[0] : null;
			return true;
		}

		// ---- the frame

		internal static void Frame()
		{
			// No physics, animation or rendering step runs between these calls, unlike Unity's
			// player loop.
			Time.Advance();
			Input.BeginFrame();
			ProcessSceneLoads();
			RunStarts();
			// FixedUpdate runs exactly once per frame here, just before Update, whereas Unity runs
			// it on a fixed timestep, zero or more times per frame.
			RunMessage("FixedUpdate");
			RunMessage("Update");
			FrameTick.AfterUpdate();
			RunCoroutines(false);
			RunInvokes();
			RunMessage("LateUpdate");
			RunCoroutines(true);
			ProcessDestroys();
			Input.EndFrame();
			s_Objects.RemoveAll(go => go.m_Destroyed);
			s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
		}

		static void RunStarts()
		{
			for (int round = 0; round < 10 && s_PendingStart.Count > 0; round++)
			{
				List<MonoBehaviour> batch = new List<MonoBehaviour>(s_PendingStart);
				s_PendingStart.Clear();
				bool started = false;
				foreach (MonoBehaviour mb in batch)
				{
					if (mb.m_Destroyed) continue;
					if (!mb.m_OnEnabled || !IsLive(mb.m_GameObject))
					{
						s_PendingStart.Add(mb);
						continue;
					}
					mb.m_Started = true;
					started = true;
					MethodInfo method = FindMethod(mb.GetType(), "Start");
					IEnumerator routine = method == null ? null : Call(mb, method, null) as IEnumerator;
					if (routine != null) StartCoroutine(mb, routine, null);
				}
				if (!started) return;
			}
		}

		static void RunMessage(string name)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Destroyed || !mb.m_Started || !mb.m_OnEnabled || !IsLive(mb.m_GameObject)) continue;
				MethodInfo method = FindMethod(mb.GetType(), name);
				if (method != null) Call(mb, method, null);
			}
		}
	}
}
