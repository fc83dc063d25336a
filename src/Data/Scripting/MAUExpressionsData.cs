/*
 * Holds per-phrase keyframe tracks of weighted layers in memory, keyed first by language and then
 * by phrase, and moves them to and from a binary file. PrepareAssets must run before Load: it
 * copies the Resources asset's bytes into rawData. ExpressionsFile.Load then deserializes those
 * bytes, rebuilds each keyframe's AnimationCurve and clears rawData. GetExpressions and
 * SetExpressions act only while MAUWorld reports it is loaded. Save flattens the dictionaries into
 * ExpressionsFile's arrays and writes them under the project's Resources folder.
 */
using System.Collections.Generic;

using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public static class MAUExpressionsData {

    /// <summary>
    /// Bytes of the packed asset waiting to be deserialized; Load sets this back to null once it
    /// has built the dictionary from them.
    /// </summary>
    public static byte[] rawData;

    /// <summary>
    /// Outer key is the language and inner key the phrase; each value is that phrase's keyframe
    /// array.
    /// </summary>
    public static Dictionary<string, Dictionary<string, MAUKeyFrame[]>> expressions;

    public static void Save () {
        ExpressionsFile.Save(expressions);
    }


    /// <summary>
    /// Builds a deep copy of one language's table: every keyframe goes through Clone, so edits to
    /// the copy leave the source arrays and keyframes untouched.
    /// </summary>
    private static Dictionary<string, MAUKeyFrame[]> CloneLanguage (Dictionary<string, MAUKeyFrame[]> source) {
        Dictionary<string, MAUKeyFrame[]> clone = new Dictionary<string, MAUKeyFrame[]>();

        foreach (KeyValuePair<string, MAUKeyFrame[]> data in source) {
            List<MAUKeyFrame> keyFrames = new List<MAUKeyFrame>();

            foreach (MAUKeyFrame keyframe in data.Value) {
                keyFrames.Add(keyframe.Clone());
            }
            clone.Add(data.Key, keyFrames.ToArray());
        }
        return clone;
    }

    public static void PrepareAssets() {
        TextAsset expresionsText = Resources.Load("Voice/ExpressionsData") as TextAsset;

        if (expresionsText != null) {
            rawData = expresionsText.bytes;
            // Once the bytes are held in rawData, the asset itself is unloaded.
            Resources.UnloadAsset(expresionsText);
        }
    } 

    public static void Load () {
        expressions = ExpressionsFile.Load();
    }

    public static MAUKeyFrame[] GetExpressions(string key, string language) {
        // Returns the stored array itself, not a copy. Returns null when the world is not loaded,
        // nothing is loaded, or the language or phrase is missing.
        if (MAUWorld.isLoaded && expressions != null && expressions.ContainsKey(language) && expressions[language] != null && expressions[language].ContainsKey(key)) {
            return expressions[language][key];
        }
        return null;
    }


    public static void SetExpressions(string key, string language, MAUKeyFrame[] list) {
        if (MAUWorld.isLoaded) {
            if (expressions == null) {
                expressions = new Dictionary<string, Dictionary<string, MAUKeyFrame[]>>();
            }

            if (!expressions.ContainsKey(language)) {
                expressions.Add(language, new Dictionary<string, MAUKeyFrame[]>());
            }

            // The indexer adds a new phrase or replaces an existing one; calls made before the
            // world is loaded are dropped.
            expressions[language][key] = list;
        }
    }
}

[Serializable]
public class MAUKeyFrame : IComparable {

    public float startTime;
    public float transitionTime;

    /// <summary>
    /// The curve is left out of binary serialization. serializedCurve carries it instead:
    /// ExpressionsFile.Save fills it and ExpressionsFile.Load turns it back into curve.
    /// </summary>
    [NonSerialized]
    public AnimationCurve curve;
    public SerializableAnimationCurve serializedCurve;

    public string character;

    public LayerWeight[] expressionList;

    /// <summary>
    /// Linear search that returns the first layer with exactly that name, or null when there is
    /// none.
    /// </summary>
    public LayerWeight GetExpression (string exp){
        if (expressionList != null){
            for (int i = 0; i < expressionList.Length; i++){
                if(expressionList[i].layerName == exp) {
                    return expressionList[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Updates the first layer with that name, or appends a new one by rebuilding the array, then
    /// returns the entry as now stored.
    /// </summary>
    public LayerWeight SetWeight(string exp, float weight) {
        bool found = false;

        // Si estaba añadido se actualiza
        if (expressionList != null) {
            for (int i = 0; i < expressionList.Length; i++) {
                if (expressionList[i].layerName == exp) {
                    expressionList[i].weight = weight;
                    found = true;
                    break;
                }
            }
        }

        // Si no es necesario añadirlo
        if (!found) {
            List<LayerWeight> list = new List<LayerWeight>();

            if (expressionList != null && expressionList.Length > 0) {
                list.AddRange(expressionList);
            }

            LayerWeight newLayer = new LayerWeight();
            newLayer.layerName = exp;
            newLayer.weight = weight;

            list.Add(newLayer);
            expressionList = list.ToArray();
        }

        return GetExpression(exp);
    }

    /// <summary>
    /// Ordering by startTime lets an array of keyframes be sorted into play order; a null compares
    /// as smaller.
    /// </summary>
    public int CompareTo(object obj) {
        if (obj == null) return 1;

        MAUKeyFrame keyframe = obj as MAUKeyFrame;

        if (keyframe != null) {
            return startTime.CompareTo(keyframe.startTime);
        } else {
            throw new ArgumentException("Object is not a MAUKeyFrame");
        }
    }

    public MAUKeyFrame Clone() {
        MAUKeyFrame clon = new MAUKeyFrame();

        clon.startTime = this.startTime;
        clon.transitionTime = this.transitionTime;
        clon.character = this.character;

        // The curve is rebuilt through a SerializableAnimationCurve round trip instead of
        // assigning the source's reference.
        clon.curve = new SerializableAnimationCurve(this.curve).GetAnimationCurve();

        // Weights go through SetWeight, so the clone gets its own LayerWeight objects. If the
        // source repeats a layer name, the clone holds one entry carrying the last weight.
        for (int i = 0; this.expressionList != null && i < this.expressionList.Length; i++) {
            clon.SetWeight(this.expressionList[i].layerName, this.expressionList[i].weight);
        }
        return clon;
    }


    [Serializable]
    public class LayerWeight {
        public string layerName;
        public float weight;
    }
}

/// <summary>
/// Array-based mirror of the nested language and phrase dictionaries; this is the shape written and
/// read with BinaryFormatter.
/// </summary>
[Serializable]
public class ExpressionsFile {
    [Serializable]
    public class KeyframesPerPhrase {
        public string Phrase;
        public MAUKeyFrame[] Keyframes;
    }

    [Serializable]
    public class PhrasesPerLanguage {
        public string Language;
        public KeyframesPerPhrase[] Phrases;
    }

    public PhrasesPerLanguage[] Languages;

    public static void Save(Dictionary<string, Dictionary<string, MAUKeyFrame[]>> expressions) {

        ExpressionsFile savedExpressions = new ExpressionsFile();
        savedExpressions.Languages = new PhrasesPerLanguage[expressions.Count];

        int n = 0;
        foreach (KeyValuePair<string, Dictionary<string, MAUKeyFrame[]>> data in expressions) {
            savedExpressions.Languages[n] = new PhrasesPerLanguage();
            savedExpressions.Languages[n].Language = data.Key;
            savedExpressions.Languages[n].Phrases = new KeyframesPerPhrase[data.Value.Count];

            int m = 0;
            foreach (KeyValuePair<string, MAUKeyFrame[]> phraseData in data.Value) {
                savedExpressions.Languages[n].Phrases[m] = new KeyframesPerPhrase();
                savedExpressions.Languages[n].Phrases[m].Phrase = phraseData.Key;
                savedExpressions.Languages[n].Phrases[m].Keyframes = phraseData.Value;

                // Each live keyframe gets a fresh serializedCurve from its current curve, so curve
                // edits made since loading are saved.
                foreach (MAUKeyFrame key in savedExpressions.Languages[n].Phrases[m].Keyframes) {
                    key.serializedCurve = new SerializableAnimationCurve(key.curve);
                }
                m++;
            }
            n++;
        }

        IFormatter formatter = new BinaryFormatter();
        // FileMode.Create replaces any earlier file at this path.
        Stream stream = new FileStream(Application.dataPath + "/Resources/Voice/ExpressionsData.bytes", FileMode.Create, FileAccess.Write, FileShare.None);

        if (stream != null) {
            formatter.Serialize(stream, savedExpressions);
            Debug.Log("[MAULipSync] Se ha creado el fichero: " + Application.dataPath + "/Resources/Voice/ExpressionsData.bytes");

            stream.Close();
        }
    }

    public static Dictionary<string, Dictionary<string, MAUKeyFrame[]>> Load() {
        Dictionary<string, Dictionary<string, MAUKeyFrame[]>> expressions = null;
        ExpressionsFile loadExpressions = null;

        IFormatter formatter = new BinaryFormatter();

        if (MAUExpressionsData.rawData != null) {
            Stream stream = new MemoryStream(MAUExpressionsData.rawData);
            if (stream != null) {
                loadExpressions = (ExpressionsFile)formatter.Deserialize(stream);
                stream.Close();
                
                if (loadExpressions != null) {
                    expressions = new Dictionary<string, Dictionary<string, MAUKeyFrame[]>>();

                    // Language names go through Dictionary.Add, which throws on a repeated
                    // language. Repeated phrase names use the indexer, so the last one wins.
                    foreach (PhrasesPerLanguage expression in loadExpressions.Languages) {
                        Dictionary<string, MAUKeyFrame[]> phrases = new Dictionary<string, MAUKeyFrame[]>();

                        foreach (KeyframesPerPhrase phrase in expression.Phrases) {
                            foreach (MAUKeyFrame key in phrase.Keyframes) {
                                key.curve = key.serializedCurve.GetAnimationCurve();
                            }
                            phrases[phrase.Phrase] = phrase.Keyframes;
                        }
                        expressions.Add(expression.Language, phrases);
                    }
                    // With rawData cleared, a second Load returns null unless PrepareAssets runs
                    // again.
                    MAUExpressionsData.rawData = null;
                }
            }
        }

        return expressions;
    }
}
