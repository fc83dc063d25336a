/*
 * Per-language sprite set for an image button: Awake registers the component with its
 * MAUMenuButtonImage and indexes the serialized entries by language, and UpdateButtonLanguage
 * hands the matching sprites and text width to the button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MAUMenuButtonImage))]
public class MAUMenuButtonLanguage : MonoBehaviour
{
    private MAUMenuButtonImage button;

    public ButtonLanguage[] buttonLanguages;

    private Dictionary<MAULanguage, ButtonLanguage> languagesDict = new Dictionary<MAULanguage, ButtonLanguage>();

    [Serializable]
    public class ButtonLanguage
    {
        public MAULanguage language;
        public Sprite unfocusSprite;
        public Sprite focusSprite;
        public int textWidth;
    }

    void Awake()
    {
        this.button = GetComponent<MAUMenuButtonImage>();
        button.SetButtonLanguage(this);
        // A repeated language keeps its first entry and logs an error for each later one.
        foreach (ButtonLanguage l in buttonLanguages)
        {
            if (this.languagesDict.ContainsKey(l.language))
            {
                Debug.LogError("[MAUMenuButtonLanguage] El boton " + this.name + " tiene repetido el lenguaje " + l.language.ToString());
            }
            else
            {
                this.languagesDict.Add(l.language, l);
            }
        }
    }

    /// <summary>
    /// A null argument means the language manager's current language; a language with no entry
    /// sends null sprites and width 0, so the button clears its images, collapses the raycast zone
    /// to zero width and logs an error.
    /// </summary>
    public void UpdateButtonLanguage(MAULanguage? language = null)
    {
        MAULanguage currentLanguage = (language == null ? MAUWorld.Instance.LanguageManager.CurrentLanguageEnum : language.Value);
        if (!this.languagesDict.ContainsKey(currentLanguage))
        {
            this.button.UpdateButtonGraphics(null, null, 0);
        }
        else
        {
            this.button.UpdateButtonGraphics(this.languagesDict[currentLanguage].focusSprite, this.languagesDict[currentLanguage].unfocusSprite,this.languagesDict[currentLanguage].textWidth);
        }
    }
}
