/*
 * Mirrors AnimationCurve and its keyframes in public fields of Serializable classes, so a curve
 * can be stored by serializers that handle plain fields. The AnimationCurve constructor copies
 * every key plus both wrap modes. GetAnimationCurve builds a new curve from them, and the nested
 * SerializableKeyframe does the same conversion for a single Keyframe.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SerializableAnimationCurve
{
    public SerializableKeyframe[] keys;
    public WrapMode preWrapMode;
    public WrapMode postWrapMode;

    /// <summary>
    /// An empty constructor lets a serializer create an instance before it fills the fields.
    /// </summary>
    public SerializableAnimationCurve()
    {

    }

    public SerializableAnimationCurve(AnimationCurve originalCurve)
    {
        List<SerializableKeyframe> keyList = new List<SerializableKeyframe>();

        foreach (Keyframe key in originalCurve.keys)
        {
            keyList.Add(new SerializableKeyframe(key));
        }

        keys = keyList.ToArray();
        postWrapMode = originalCurve.postWrapMode;
        preWrapMode = originalCurve.preWrapMode;
    }

    public AnimationCurve GetAnimationCurve()
    {
        AnimationCurve curve = new AnimationCurve();
        List<Keyframe> keyList = new List<Keyframe>();

        // keys must be set before this call, because a foreach over a null array throws.
        foreach (SerializableKeyframe key in keys)
        {
            keyList.Add(key.GetKeyFrame());
        }

        curve.keys = keyList.ToArray();
        curve.postWrapMode = postWrapMode;
        curve.preWrapMode = preWrapMode;
        return curve;
    }

    [System.Serializable]
    public class SerializableKeyframe
    {
        public float inTangent;
        public float outTangent;
        public int tangentMode;
        public float time;
        public float value;

        public SerializableKeyframe()
        {

        }

        public SerializableKeyframe(Keyframe key)
        {
            inTangent = key.inTangent;
            outTangent = key.outTangent;
            tangentMode = key.tangentMode;
            time = key.time;
            value = key.value;
        }

        public Keyframe GetKeyFrame()
        {
            Keyframe key = new Keyframe();
            key.inTangent = inTangent;
            key.outTangent = outTangent;
            key.tangentMode = tangentMode;
            key.time = time;
            key.value = value;
            return key;
        }
    }
}
