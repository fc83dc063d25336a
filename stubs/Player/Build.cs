// The Player's way of making objects as the Unity editor leaves them in a scene or prefab (not a Unity name).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Build
{
	const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	static readonly Assembly s_Engine = typeof(GameObject).Assembly;

	// A new object under parent, or a root of the scene being built; UI objects get a RectTransform.
	public static GameObject Object(string name, Transform parent, bool ui = false)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		if (ui || parent is RectTransform) go.AddComponent<RectTransform>();
		return go;
	}

	// A prefab root, outside every scene.
	public static GameObject Asset(string name, bool ui = false)
	{
		GameObject go = PlayerHost.CreateAsset(name);
		if (ui) go.AddComponent<RectTransform>();
		return go;
	}

	public static T Child<T>(Transform parent, string name, params string[] leaveNull) where T : Component
	{
		return Add<T>(Object(name, parent, IsUI(typeof(T))), leaveNull);
	}

	// AddComponent, then its serialized fields (and those of the components it requires) as Unity's serializer leaves them;
	// leaveNull names the references the inspector leaves empty (state the code sets itself).
	public static T Add<T>(GameObject go, params string[] leaveNull) where T : Component
	{
		return (T)Add(go, typeof(T), leaveNull);
	}

	public static Component Add(GameObject go, Type type, params string[] leaveNull)
	{
		List<Component> before = new List<Component>(go.GetComponents<Component>());
		Component c = go.GetComponent(type);
		if (c == null || type == typeof(AudioSource)) c = go.AddComponent(type);
		foreach (Component added in go.GetComponents<Component>())
		{
			if (before.Contains(added)) continue;
			if (added is MonoBehaviour) Fill((MonoBehaviour)added, leaveNull);
			if (added is Renderer && ((Renderer)added).sharedMaterial == null) ((Renderer)added).sharedMaterial = BlankMaterial();
		}
		return c;
	}

	public static Material BlankMaterial() { return new Material((Shader)null) { name = "Blank" }; }

	// Unity never leaves a serialized array, list, string or plain class null; an engine object the inspector would
	// reference (a GameObject, Transform, Image, Text, Camera...) becomes a blank child named after the field.
	static void Fill(MonoBehaviour mb, string[] leaveNull)
	{
		if (mb.GetType().Assembly == s_Engine) return;
		for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
		{
			if (t.Assembly == s_Engine) break;
			foreach (FieldInfo f in t.GetFields(Fields))
			{
				if (!IsSerialized(f) || f.GetValue(mb) != null || Array.IndexOf(leaveNull, f.Name) >= 0) continue;
				Type ft = f.FieldType;
				if (ft == typeof(GameObject)) f.SetValue(mb, Object(f.Name, mb.transform, mb.transform is RectTransform));
				else if (typeof(Component).IsAssignableFrom(ft) && ft.Assembly == s_Engine && !ft.IsAbstract)
					f.SetValue(mb, ft == typeof(Transform) ? Object(f.Name, mb.transform).transform : Add(Object(f.Name, mb.transform, IsUI(ft) || mb.transform is RectTransform), ft));
				else f.SetValue(mb, DefaultValue(ft));
			}
		}
	}

	static object DefaultValue(Type t)
	{
		if (t == typeof(string)) return "";
		if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
		if (t == typeof(AnimationCurve)) return new AnimationCurve();
		if (typeof(UnityEventBase).IsAssignableFrom(t) && !t.IsAbstract) return Activator.CreateInstance(t);
		if (t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(UnityEngine.Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
			&& t.GetConstructor(Type.EmptyTypes) != null)
		{
			object value = Activator.CreateInstance(t);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (IsSerialized(f) && f.GetValue(value) == null && f.FieldType != t) f.SetValue(value, DefaultValue(f.FieldType));
			return value;
		}
		return null;
	}

	static bool IsSerialized(FieldInfo f)
	{
		if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
		if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
		Type t = f.FieldType;
		return !typeof(Delegate).IsAssignableFrom(t) && !t.IsInterface && !(t.IsGenericType && t.GetGenericTypeDefinition() != typeof(List<>));
	}

	static bool IsUI(Type t)
	{
		return t == typeof(RectTransform) || typeof(Graphic).IsAssignableFrom(t) || typeof(Selectable).IsAssignableFrom(t)
			|| t == typeof(Canvas) || t.Namespace == "UnityEngine.UI";
	}

	// A listener wired in the inspector: target.method(argument), kept when the prefab is cloned.
	public static void OnClick(Button button, MonoBehaviour target, string method, object argument)
	{
		button.onClick.AddPersistentListener(Call(button.gameObject, target, method, argument).Invoke);
	}

	// The same for an event with the event's data (EventTrigger entries, MAUMenuButton.onClick, MAUMenuSlider.onValueChanged).
	public static void OnEvent(UnityEvent<UnityEngine.EventSystems.BaseEventData> e, GameObject go, MonoBehaviour target, string method, object argument)
	{
		e.AddPersistentListener(Call(go, target, method, argument).Invoke);
	}

	static PersistentCall Call(GameObject go, MonoBehaviour target, string method, object argument)
	{
		PersistentCall call = go.AddComponent<PersistentCall>();
		call.target = target;
		call.method = method;
		call.intArgument = argument is int ? (int)argument : argument is bool && (bool)argument ? 1 : 0;
		call.stringArgument = argument as string;
		call.objectArgument = argument as UnityEngine.Object;
		call.hasArgument = argument != null;
		return call;
	}
}

// Stand-in for a serialized UnityEvent call (target, method, an int (a bool as 1 or 0), string or object argument), as a component so that Instantiate remaps it.
public class PersistentCall : MonoBehaviour
{
	public MonoBehaviour target;
	public string method;
	public int intArgument;
	public string stringArgument;
	public UnityEngine.Object objectArgument;
	public bool hasArgument;

	public void Invoke(UnityEngine.EventSystems.BaseEventData data) { Invoke(); }

	public void Invoke()
	{
		MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		object argument = objectArgument != null ? objectArgument : stringArgument != null ? stringArgument : (object)intArgument;
		if (hasArgument && m.GetParameters()[0].ParameterType == typeof(bool)) argument = intArgument != 0;
		try
		{
			m.Invoke(target, hasArgument ? new object[] { argument } : null);
		}
		catch (TargetInvocationException e)
		{
			Debug.LogException(e.InnerException);
		}
	}
}
