/*
 * Keeps one gamepad marker per scene hotspot, grouped by the owner allowed to use it, and tracks
 * which marker is currently selected for gamepad navigation. AddHotspot clones a marker from a
 * template, places it in screen space and files it under the hotspot's owner; exit hotspots also
 * get a rotated arrow image with the marker stacked beyond it. LateUpdate moves markers whose
 * hotspot tracks a moving position, but only while no viewport is open. The ActiveDefault variants
 * choose an initial selection and ActiveNext moves it in a d-pad direction; they store the choice
 * in ActiveUIHotspot and broadcast ActiveGamepadHotspotUI when a new marker is picked. Lookups and
 * selection only consider the owner groups Any and the current player control.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityStandardAssets.ImageEffects;

public class MAUGamePadUI : MonoBehaviour
{
    /// <summary>
    /// Cloned once per hotspot in AddHotspot, so every marker starts from this template's layout.
    /// </summary>
    public MAUGamePadUIHotspot gamePadUIHotspotTemplate;
    /// <summary>
    /// Current selection, or null when nothing is selected. It is written by the ActiveDefault
    /// variants and ActiveNext, and ActiveNext reads its anchored position as the starting point
    /// for directional moves.
    /// </summary>
    public MAUGamePadUIHotspot ActiveUIHotspot;
    public MAUGamePadUIHotspot miniATemplate;
    public GameObject exitArrowTemplate;

    private MAUGamePadUIHotspot miniA;
    /// <summary>
    /// Created on first read from miniATemplate, activated and sized 48 by 48. Later reads return
    /// the same instance until it is destroyed.
    /// </summary>
    public MAUGamePadUIHotspot MiniA { get {
            if (miniA == null)
            {
                miniA = Instantiate<MAUGamePadUIHotspot>(miniATemplate);
                miniA.gameObject.SetActive(true);
                miniA.name = "MiniA";
                miniA.rect.SetWidth(48f);
                miniA.rect.SetHeight(48f);
            }
            return miniA;
        }
    } 

    public MAUGamePadUIHotspot inventoryY;

    /// <summary>
    /// Outer key is the owner that may use the hotspot; inner key is the scene hotspot and the
    /// value is its on-screen marker. Clear empties both levels.
    /// </summary>
    private Dictionary<MAUSceneObjectOwner, Dictionary<MAUHotspot, MAUGamePadUIHotspot>> uiHotspots = new Dictionary<MAUSceneObjectOwner, Dictionary<MAUHotspot, MAUGamePadUIHotspot>>();
    public MAUGamePadUI()
        : base()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// LateUpdate runs after every Update in the frame, so a marker follows the position its
    /// hotspot has reached in this frame. Only visible markers whose hotspot has
    /// TrackButtonHotspotPosition set are moved, to the hotspot's screen position plus its tracking
    /// offset.
    /// </summary>
    void LateUpdate()
    {
        if (MAUViewportManager.Instance.CurrentViewport == null)
        {
            foreach(var kvp in uiHotspots)
            {
                foreach (var kvp2 in kvp.Value)
                {
                    if (kvp2.Value.Visible && kvp2.Key.TrackButtonHotspotPosition)
                    {
                        kvp2.Value.UpdatePosition(MAUResolutionManager.GetCalcFinalScreenPosition(kvp2.Key.transform.position) + new Vector3(kvp2.Key.trackingButtonOffset.x, kvp2.Key.trackingButtonOffset.y, 0f));
                    }
                }
            }
        }
    }

    /// <summary>
    /// The exit arrow is a separate GameObject parented to this object rather than to the marker,
    /// so destroying the marker alone would leave the arrow on screen.
    /// </summary>
    public void Clear()
    {
        foreach (var kvp in uiHotspots)
        {
            foreach (var kvp2 in kvp.Value)
            {
                if (kvp2.Value.arrowImage != null)
                {
                    Destroy(kvp2.Value.arrowImage.gameObject);
                }
                Destroy(kvp2.Value.gameObject);
            }
            // Each inner dictionary is emptied before the outer one is cleared.
            kvp.Value.Clear();
        }
        uiHotspots.Clear();
    }

    /// <summary>
    /// A null hotspot is ignored. Adding the same hotspot twice under one owner throws, because
    /// Dictionary.Add rejects duplicate keys.
    /// </summary>
    public void AddHotspot(MAUHotspot hotspot)
    {
        if (hotspot == null)
            return;
        
        var ui = Instantiate<MAUGamePadUIHotspot>(gamePadUIHotspotTemplate);
        // Markers are parented to this object so they share its canvas space.
        ui.transform.SetParent(this.transform);
        ui.name = hotspot.FullName;

        ui.gamePadUI = this;

        // Exit hotspots get an arrow placed at exitArrowPosition and rotated by exitArrowAngle,
        // and the marker is positioned relative to that arrow instead of to the hotspot.
        if (hotspot.IsExit)
        {
            GameObject exitArrow = Instantiate<GameObject>(exitArrowTemplate);
            exitArrow.name = hotspot.FullName + "_Arrow";
            exitArrow.SetActive(true);
            exitArrow.transform.SetParent(this.transform);

            RectTransform rt = exitArrow.GetComponent<RectTransform>();
            rt.SetDefaultScale();
            // HalfExtraBottomSpace is added here and subtracted again when the marker is placed,
            // so the marker ends up in the same space as the arrow's configured position.
            rt.anchoredPosition = hotspot.exitArrowPosition + new Vector2(0f, MAUResolutionManager.HalfExtraBottomSpace);
            rt.Rotate(new Vector3(0f, 0f, hotspot.exitArrowAngle));

            // The angle between up and the arrow's right axis (0 to 180) is divided by 90, and
            // Lerp clamps that to 0..1. With a rotation of 0 the right axis is (1,0), the angle is
            // 90 and the nudge is +8. With a rotation of 90 the right axis is (0,1), the angle is
            // 0 and the nudge is -8. At 45 degrees the nudge is 0.
            float v = Mathf.Lerp(-8f, 8f, Vector2.Angle(Vector2.up, rt.right) / 90f);
            // Puts the marker's centre above the arrow's centre by half the arrow's height plus
            // half the marker's height, so the two stack without overlapping.
            v += (rt.anchoredPosition.y + rt.GetHeight() / 2f + ui.rect.GetHeight() / 2f);

            // The marker keeps the arrow's x and is also given a fixed 50 by 50 vector.
            ui.SetPosition(new Vector2(rt.anchoredPosition.x, v - MAUResolutionManager.HalfExtraBottomSpace),
                new Vector2(50f, 50f));

            ui.arrowImage = exitArrow.GetComponent<Image>();

            MAUActionOpenScene open = hotspot.GetComponent<MAUActionOpenScene>();
            // Stores the first three characters of the target scene name; for example "ABCdef"
            // gives "ABC". It is empty when there is no MAUActionOpenScene component or the name
            // is shorter than three characters.
            ui.exitName = open == null || open.OpenScene.Length < 3 ? string.Empty : open.OpenScene.Substring(0, 3);            
        }
        else if (hotspot.OverrideButtonHotspotPosition)
        {
            // A hand-set screen position takes precedence over the hotspot's world position.
            ui.SetPosition(hotspot.customButtonHotspotPosition);
        }
        else
        {
            // Default placement is the hotspot's projected screen position. It is only refreshed
            // later by LateUpdate if the hotspot tracks its position.
            ui.SetPosition(MAUResolutionManager.GetCalcFinalScreenPosition(hotspot.transform.position));
        }

        // Owner groups are created on demand, so only owners that have at least one hotspot
        // appear.
        if (!uiHotspots.ContainsKey(hotspot.hotspotOwner))
        {
            uiHotspots.Add(hotspot.hotspotOwner, new Dictionary<MAUHotspot, MAUGamePadUIHotspot>());
        }

        uiHotspots[hotspot.hotspotOwner].Add(hotspot, ui);
    }

    /// <summary>
    /// Only the Any group and the current player's group are searched. A hotspot registered under
    /// another player's owner is reported as not found, logged as an error, and null is returned.
    /// </summary>
    public MAUGamePadUIHotspot GetHotspot(MAUHotspot hotspot)
    {
        foreach (var kvp in uiHotspots)
        {
            // The player control value is cast to MAUSceneObjectOwner, so the match depends on the
            // two enums sharing underlying numeric values.
            if (kvp.Key == MAUSceneObjectOwner.Any || kvp.Key == (MAUSceneObjectOwner)MAUWorld.Instance.CurrentPlayerControl)
            {
                if (kvp.Value.ContainsKey(hotspot))
                    return kvp.Value[hotspot];
            }
        }
        Debug.LogError("[MAUGamePadUI] No se ha encontrado " + hotspot.FullName);
        return null;
    }

    /// <summary>
    /// Keeps defaultHotspot if the current selection is still visible. Otherwise it selects the
    /// first visible marker other than the current one, in Dictionary enumeration order, which is
    /// not specified.
    /// </summary>
    public MAUHotspot ActiveDefault_OLD(MAUHotspot defaultHotspot)
    {
        if (ActiveUIHotspot != null && ActiveUIHotspot.Visible)
        {
            return defaultHotspot;
        }

        foreach (var kvp in uiHotspots)
        {
            if (kvp.Key == MAUSceneObjectOwner.Any || kvp.Key == (MAUSceneObjectOwner)MAUWorld.Instance.CurrentPlayerControl)
            {
                foreach (var kvp2 in kvp.Value)
                {
                    if (kvp2.Value.Visible && kvp2.Value != ActiveUIHotspot)
                    {
                        ActiveUIHotspot = kvp2.Value;
                        Debug.Log("[MAUGamePadUI] Active: " + ActiveUIHotspot.name);
                        MAUMessaging.Send(GameEvent.ActiveGamepadHotspotUI, ActiveUIHotspot);
                        return kvp2.Key;
                    }
                }
            }
        }
        // No visible candidate clears the selection.
        ActiveUIHotspot = null;
        return null;
    }

    /// <summary>
    /// Returns defaultHotspot unchanged when a visible marker is already selected and a default was
    /// given. Otherwise it selects the visible marker whose hotspot's PlayerPosition is closest to
    /// the player.
    /// </summary>
    public MAUHotspot ActiveDefault(MAUHotspot defaultHotspot)
    {
        MAUGamePadUIHotspot a = null;
        MAUHotspot aa = null;

        if (ActiveUIHotspot != null && ActiveUIHotspot.Visible && defaultHotspot != null)
        {
            return defaultHotspot;
        }

        // The player's height is zeroed, so vertical position does not count on the player's side
        // of the distance.
        Vector3 heroPosition = new Vector3(MAUWorld.Instance.CurrentPlayerGameObject.transform.position.x, 0f, MAUWorld.Instance.CurrentPlayerGameObject.transform.position.z);
        float menor = float.PositiveInfinity;

        foreach (var kvp in uiHotspots)
        {
            if (kvp.Key == MAUSceneObjectOwner.Any || kvp.Key == (MAUSceneObjectOwner)MAUWorld.Instance.CurrentPlayerControl)
            {
                foreach (var kvp2 in kvp.Value)
                {
                    Vector3 t = kvp2.Key.PlayerPosition;
                    float d = Vector3.Distance(heroPosition, new Vector3(t.x, t.y, t.z));
                    // The strict comparison keeps the first hotspot found on ties, and hidden
                    // markers are never chosen.
                    if (d < menor && kvp2.Value.Visible)
                    {
                        a = kvp2.Value;
                        aa = kvp2.Key;
                        menor = d;
                    }
                }
            }
        }

        // The broadcast lets listeners react to the new selection; the chosen scene hotspot is
        // returned to the caller.
        if (a != null && a != ActiveUIHotspot)
        {
            ActiveUIHotspot = a;
            Debug.Log("[MAUGamePadUI] Active: " + ActiveUIHotspot.name);
            MAUMessaging.Send(GameEvent.ActiveGamepadHotspotUI, ActiveUIHotspot);
            return aa;
        }
        ActiveUIHotspot = null;
        return null;
    }

    /// <summary>
    /// Same guard as ActiveDefault, but it picks the first visible marker in enumeration order
    /// without any distance test, for cases with no player position to measure from.
    /// </summary>
    public MAUHotspot ActiveDefaultNoPlayer(MAUHotspot defaultHotspot)
    {
        MAUGamePadUIHotspot a = null;
        MAUHotspot aa = null;

        if (ActiveUIHotspot != null && ActiveUIHotspot.Visible && defaultHotspot != null)
        {
            return defaultHotspot;
        }

        // break only leaves the inner loop, so this flag stops the outer loop as soon as a marker
        // is found.
        bool exit = false;
        foreach (var kvp in uiHotspots)
        {
            if (kvp.Key == MAUSceneObjectOwner.Any || kvp.Key == (MAUSceneObjectOwner)MAUWorld.Instance.CurrentPlayerControl)
            {
                foreach (var kvp2 in kvp.Value)
                {
                    if (kvp2.Value.Visible)
                    {
                        a =  kvp2.Value;
                        aa = kvp2.Key;
                        exit = true;
                        break;
                    }
                }
            }
            if (exit)
                break;
        }

        if (a != null && a != ActiveUIHotspot)
        {
            ActiveUIHotspot = a;
            Debug.Log("[MAUGamePadUI] Active: " + ActiveUIHotspot.name);
            MAUMessaging.Send(GameEvent.ActiveGamepadHotspotUI, ActiveUIHotspot);
            return aa;
        }
        ActiveUIHotspot = null;
        return null;
    }



    /// <summary>
    /// Busca el siguiente hotspot en la dirección especificada.
    /// Filtra los hotspots que estén en el cuadrante que corresponda con el botón del d-pad y busca entre los que quedan el más cercano
    /// a la dirección del analógico derecho.
    /// </summary>
    public MAUHotspot ActiveNext(MAUGamePadButton dPadButton, MAUHotspot defaultHotspot)
    {
        // Without a current selection there is no origin to move from, so the default is returned
        // unchanged.
        if (ActiveUIHotspot == null)
        {
            return defaultHotspot;
        }

        // Candidates are the visible markers other than the current one, from the allowed owner
        // groups.
        var dicHotspots = new List<KeyValuePair<MAUHotspot, MAUGamePadUIHotspot>>();
        foreach (var kvp in uiHotspots)
        {
            if (kvp.Key == MAUSceneObjectOwner.Any || kvp.Key == (MAUSceneObjectOwner)MAUWorld.Instance.CurrentPlayerControl)
            {
                foreach (var kvp2 in kvp.Value)
                {
                    if (kvp2.Value.Visible && kvp2.Value != ActiveUIHotspot)
                    {
                        // A hotspot that compares equal to null has its marker hidden, so it is
                        // not offered again on later calls.
                        if (kvp2.Key == null)
                        {
                            kvp2.Value.Show(false);
                            continue;
                        }

                        dicHotspots.Add(kvp2);
                    }
                }
            }
        }

        // Remains null until one of the two selection passes picks a candidate.
        KeyValuePair<MAUHotspot, MAUGamePadUIHotspot>? t = null;

        // The first pass, using the region test and the stick direction, runs only with two or
        // more candidates; a single candidate is taken directly by the fallback.
        if (dicHotspots.Count > 1 && ActiveUIHotspot != null)
        {
            // The region rectangle uses reference-resolution coordinates with y measured from the
            // top, which is why anchored y values are subtracted from h.
            float w = MAUConstants.REFERENCE_RESOLUTION_WIDTH;
            float h = MAUConstants.REFERENCE_RESOLUTION_HEIGHT;

            Rect r = new Rect();
            // Candidates must lie at least 75 units past the current marker in the pressed
            // direction. For DPadRight with the current marker at x = 400, the region starts at x
            // = 475.
            float offset = 75f;

            switch (dPadButton)
            {
                case MAUGamePadButton.DPadUp:
                    // Rows 0 to h - y - 75 in top-down space correspond to anchored y above y +
                    // 75. With the current marker at y = 300, only candidates above 375 qualify.
                    r = new Rect(0f, 0f, w, h - ActiveUIHotspot.rect.anchoredPosition.y - offset);
                    break;

                case MAUGamePadButton.DPadRight:
                    r = new Rect(ActiveUIHotspot.rect.anchoredPosition.x + offset, 0f, w - ActiveUIHotspot.rect.anchoredPosition.x - offset, h);
                    break;

                case MAUGamePadButton.DPadDown:
                    r = new Rect(0f, h - ActiveUIHotspot.rect.anchoredPosition.y + offset, w, ActiveUIHotspot.rect.anchoredPosition.y - offset);
                    break;

                case MAUGamePadButton.DPadLeft:
                    r = new Rect(0f, 0f, ActiveUIHotspot.rect.anchoredPosition.x - offset, w);
                    break;
            }

            var tt = new List<KeyValuePair<MAUHotspot, MAUGamePadUIHotspot>>();
            var sss = string.Empty;
            foreach (var hotspot in dicHotspots)
            {
                // Flips the candidate's anchored y into the same top-down space as r before the
                // containment test.
                var p = new Vector2(hotspot.Value.rect.anchoredPosition.x, h - hotspot.Value.rect.anchoredPosition.y);
                if (r.Contains(p))
                {
                    sss += hotspot.Key.Name + " ";
                    tt.Add(hotspot);
                }
            }

            // The right stick's axes are negated and projected 600 units from the current marker.
            // Among candidates inside the region, the one with the smallest squared distance to
            // that segment wins.
            Vector2 v = new Vector2(-Input.GetAxisRaw(MAUButtonsMapping.Mapping.AxisRightHorizontal), -Input.GetAxisRaw(MAUButtonsMapping.Mapping.AxisRightVertical));
            Vector2 p1 = ActiveUIHotspot.rect.anchoredPosition;
            Vector2 p2 = ActiveUIHotspot.rect.anchoredPosition + v * 600f;
            float menor = float.MaxValue;
            MAUHotspot gg = null;
            foreach (var tex in tt)
            {
                var r1 = MAUUtils.SqrDistanceToDiscrete2DLine(p1, p2, tex.Value.rect.anchoredPosition);
                // The strict comparison keeps the first candidate on ties. If no candidate fell
                // inside the region, t stays null and the fallback below runs.
                if (r1 < menor)
                {
                    menor = r1;
                    gg = tex.Key;
                    t = tex;
                }
            }

        }

        // The fallback ignores the stick and the 75-unit margin and compares only anchored
        // coordinates along the pressed axis.
        if (t == null)
        {
            // A lone candidate is chosen whatever direction was pressed.
            if (dicHotspots.Count == 1)
            {
                t = dicHotspots[0];
            }
            else if (dicHotspots.Count > 1)
            {
                float menor = float.MaxValue;
                float mayor = float.MinValue;

                switch (dPadButton)
                {
                    // Picks the nearest marker above the current one. If none is above, it wraps
                    // to the farthest marker below. With the current marker at y = 300 and
                    // candidates at 350 and 100, 350 wins; with candidates only at 100 and 50, 50
                    // wins. Markers at exactly the same height are never chosen.
                    case MAUGamePadButton.DPadUp:
                        foreach (var kvp in dicHotspots)
                        {
                            if (kvp.Value == null)
                                continue;

                            float x = kvp.Value.rect.anchoredPosition.y - ActiveUIHotspot.rect.anchoredPosition.y;
                            if (x > 0f && x < menor)
                            {
                                menor = x;
                                t = kvp;
                            }
                        }
                        if (t == null)
                        {
                            foreach (var kvp in dicHotspots)
                            {
                                if (kvp.Value == null)
                                    continue;

                                float x = ActiveUIHotspot.rect.anchoredPosition.y - kvp.Value.rect.anchoredPosition.y;
                                if (x > 0f && x > mayor)
                                {
                                    mayor = x;
                                    t = kvp;
                                }
                            }
                        }

                        break;

                    // Mirror of DPadUp: the nearest marker below is chosen, otherwise it wraps to
                    // the farthest marker above.
                    case MAUGamePadButton.DPadDown:
                        foreach (var kvp in dicHotspots)
                        {
                            if (kvp.Value == null)
                                continue;

                            float x = ActiveUIHotspot.rect.anchoredPosition.y - kvp.Value.rect.anchoredPosition.y;
                            if (x > 0f && x < menor)
                            {
                                menor = x;
                                t = kvp;
                            }
                        }
                        if (t == null)
                        {
                            foreach (var kvp in dicHotspots)
                            {
                                if (kvp.Value == null)
                                    continue;

                                float x = kvp.Value.rect.anchoredPosition.y - ActiveUIHotspot.rect.anchoredPosition.y;
                                if (x > 0f && x > mayor)
                                {
                                    mayor = x;
                                    t = kvp;
                                }
                            }
                        }
                        break;

                    // Same scheme on x: the nearest marker to the right is chosen, otherwise it
                    // wraps to the farthest marker on the left.
                    case MAUGamePadButton.DPadRight:
                        foreach (var kvp in dicHotspots)
                        {
                            if (kvp.Value == null)
                                continue;

                            float x = kvp.Value.rect.anchoredPosition.x - ActiveUIHotspot.rect.anchoredPosition.x;
                            if (x > 0f && x < menor)
                            {
                                menor = x;
                                t = kvp;
                            }
                        }
                        if (t == null)
                        {
                            foreach (var kvp in dicHotspots)
                            {
                                if (kvp.Value == null)
                                    continue;

                                float x = ActiveUIHotspot.rect.anchoredPosition.x - kvp.Value.rect.anchoredPosition.x;
                                if (x > 0f && x > mayor)
                                {
                                    mayor = x;
                                    t = kvp;
                                }
                            }
                        }
                        break;

                    // The nearest marker to the left is chosen, otherwise it wraps to the farthest
                    // marker on the right.
                    case MAUGamePadButton.DPadLeft:
                        foreach (var kvp in dicHotspots)
                        {
                            if (kvp.Value == null)
                                continue;

                            float x = ActiveUIHotspot.rect.anchoredPosition.x - kvp.Value.rect.anchoredPosition.x;
                            if (x > 0f && x < menor)
                            {
                                menor = x;
                                t = kvp;
                            }
                        }
                        if (t == null)
                        {
                            foreach (var kvp in dicHotspots)
                            {
                                if (kvp.Value == null)
                                    continue;

                                float x = kvp.Value.rect.anchoredPosition.x - ActiveUIHotspot.rect.anchoredPosition.x;
                                if (x > 0f && x > mayor)
                                {
                                    mayor = x;
                                    t = kvp;
                                }
                            }
                        }
                        break;
                }
            }
        }

        // Any chosen candidate differs from the current selection, because the current marker was
        // excluded when candidates were gathered.
        if (t != null)
        {
            ActiveUIHotspot = t.Value.Value;
            Debug.Log("[MAUGamePadUI] Active: " + ActiveUIHotspot.name);
            MAUMessaging.Send(GameEvent.ActiveGamepadHotspotUI, ActiveUIHotspot);
            return t.Value.Key;
        }

        // Returned when no candidate could be chosen; the current selection is left as it was.
        return defaultHotspot;
    }



    /// <summary>
    /// Hides every marker in all owner groups without destroying it and without changing
    /// ActiveUIHotspot.
    /// </summary>
    public void HideAll()
    {
        foreach (var kvp in uiHotspots)
        {
            foreach (var kvp2 in kvp.Value)
            {
                kvp2.Value.Show(false);
            }
        }
    }
}
