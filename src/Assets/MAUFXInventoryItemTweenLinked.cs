/*
 * Shows and hides a set of objects according to the status of one incident, cross-fading their
 * renderers with alpha tweens. Awake splits fadeSpeed into a fade duration and a wait, and
 * collects each entry's renderer objects. On enable the incident's current status is applied
 * instantly. Each later IncidentChanged message for the same key runs UpdateObjectState: it fades
 * out entries whose states lack the status, waits, then activates and fades in the rest, and
 * afterwards the viewport's hotspots are refound.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class MAUFXInventoryItemTweenLinked : MonoBehaviour 
{
	public string itemIncident;
	public FXTweenLinkedObject[] objects;
	public float fadeSpeed = 3;
	[Range(0,1)]
	public float crossfade = .35f;

	private float fadeTime,
				  waitTime;

	private void Awake()
	{
		// With fadeSpeed 3 and crossfade .35, fadeTime starts at 1.5, waitTime becomes 1.5 - 0.525
		// = 0.975 and fadeTime grows to 2.025, so fade-ins start while fade-outs still have about
		// 1.05 seconds to run.
		fadeTime = fadeSpeed / 2.0f;
		waitTime = fadeTime - (fadeTime * crossfade);
		fadeTime += (fadeTime * crossfade);
		for(int i=0, total = objects.Length; i< total; i++)
		{
			objects[i].FindRenderers();
		}
	}

	private void Start()
	{
		MAUMessaging.AddListener(GameEvent.IncidentChanged, OnIncidentChanged);
	}

	void OnDestroy()
	{
		// Don't forget to deregister!
		MAUMessaging.RemoveListener(GameEvent.IncidentChanged, OnIncidentChanged);
	}

	private bool OnIncidentChanged(GameEvent gameEvent, object[] param)
	{	
		// Inactive objects ignore the message; OnEnable brings them back in line with the incident
		// when they are enabled again.
		if (!gameObject.activeInHierarchy)
		{
			return false;
		}
		if (param != null && param.Length > 0)
		{
			MAUIIncident incident = (param[0] as MAUIIncident);
			if (incident != null && incident.IncidentKey == itemIncident)
			{
				StartCoroutine(UpdateObjectState(incident.CurrentStatus));
			}
		}
		return false;
	}
	
	void OnEnable()
	{
		MAUIIncident incident = MAUWorld.Instance.GetIncident(itemIncident);
		if (incident != null)
		{
			StartCoroutine(UpdateObjectState(incident.CurrentStatus, true));
		}
		else
		{
			Debug.LogError("[MAUFXTweenLinked] Incidencia de Item no encontrada para objeto '" + name + "'");
		}
	}

	IEnumerator UpdateObjectState(string incidentState, bool instantFade = false)
	{
		System.Collections.Generic.List<FXTweenLinkedObject> fadeInObjects = new System.Collections.Generic.List<FXTweenLinkedObject>();
		for(int i=0, total = objects.Length; i< total; i++)
		{
			if (objects[i].gameObject == null)
			{
				Debug.LogError("[MAUFXTweenLinked] En la lista de objetos del Item '" + name + "' hay algunos que no estan asignados :("); 
				continue;
			}
			bool mustFadeOut = true;
			// Spaces are stripped before splitting on '|', so "Open | Closed" yields Open and
			// Closed; the match is exact and case-sensitive.
			string[] states = objects[i].states.Replace(" ",string.Empty).Split('|');
			for(int s = 0; s < states.Length; s++)
			{
				if (states[s] == incidentState)
				{
					mustFadeOut = false;
					fadeInObjects.Add(objects[i]);
					break;
				}
			}
			
			if (mustFadeOut)
			{
				Tweener tween = null;
				tween = objects[i].FadeOut(instantFade ? 0 : fadeTime);
				StartCoroutine(DisableGameObjectOnTweenEnds(tween, objects[i].gameObject));
			}
			
		}
		
		// The instant path skips the wait, so fade-outs and fade-ins are all started in the same
		// frame.
		if (!instantFade)
		{
			yield return new WaitForSeconds(waitTime);
		}
		for(int i = 0; i < fadeInObjects.Count; i++)
		{
			fadeInObjects[i].gameObject.SetActive(true);
			fadeInObjects[i].FadeIn(instantFade ? 0 : fadeTime);
		}
		RefindHotspots();
	}
	
	IEnumerator DisableGameObjectOnTweenEnds(Tweener tween, GameObject go)
	{
		// A null tween, which FadeOut returns when there are no renderer objects, skips the wait
		// and the object is deactivated at once.
		while(tween != null && tween.enabled)
		{
			yield return null;
		}
		TweenAlpha alphaTween = tween as TweenAlpha;
		// If the tween now targets a visible alpha, a fade-in has been set on it, so the object is
		// left active.
		if (alphaTween != null && alphaTween.to > 0)
		{
			yield break;
		}
		go.SetActive(false);
		RefindHotspots();
	}
	
	void RefindHotspots()
	{
		if (MAUViewportManager.Instance.CurrentViewport != null)
		{
			MAUViewportManager.Instance.CurrentViewport.RefindSubhotspots(true);
		}
	}
}

[Serializable]
public class FXTweenLinkedObject
{
	public GameObject gameObject;
	public string states;
	[HideInInspector]
	public GameObject[] childrenWithRenderers;
	
	public void FindRenderers()
	{
		if (gameObject != null)
		{
			// Passing true includes inactive children, so renderers under disabled objects are
			// tweened too.
			var renderers = gameObject.GetComponentsInChildren<Renderer>(true);
			childrenWithRenderers = new GameObject[renderers.Length];
			for(int i = 0, total = renderers.Length; i < total; i++)
			{
				childrenWithRenderers[i] = renderers[i].gameObject;
			}
		}
	}
	
	public TweenAlpha FadeOut(float time)
	{
		TweenAlpha tween = null;
		// Only the last child's tween is returned, or null if there are none; the caller waits on
		// that one alone.
		for(int i=0, total = childrenWithRenderers.Length; i < total; i++)
		{
			tween = TweenAlpha.Begin(childrenWithRenderers[i], time, 0);
		}
		return tween;
	}
	
	public TweenAlpha FadeIn(float time)
	{
		TweenAlpha tween = null;
		for(int i=0, total = childrenWithRenderers.Length; i < total; i++)
		{
			 tween = TweenAlpha.Begin(childrenWithRenderers[i], time, 1);
		}
		return tween;
	}
}
