/*
 * Extension methods decode Unity vectors, quaternions and transforms from a binary stream as
 * consecutive 32-bit floats, in the same order BinaryWriterExtension writes them.
 */
using System.IO;
using UnityEngine;

public static class BinaryReaderExtension {
    /// <summary>
    /// Reads ten floats in order: local position, local rotation as x, y, z, w, then local scale;
    /// the stream must hold them in exactly this layout.
    /// </summary>
    public static void ReadTransform(this BinaryReader src, Transform transform) {
        transform.localPosition = ReadVector3(src);
        transform.localRotation = ReadQuaternion(src);
        transform.localScale = ReadVector3(src);
    }

    public static Vector3 ReadVector3(this BinaryReader src) {
        var x = src.ReadSingle();
        var y = src.ReadSingle();
        var z = src.ReadSingle();

        return new Vector3(x, y, z);
    }

    public static Vector3 ReadVector2(this BinaryReader src) {
        var x = src.ReadSingle();
        var y = src.ReadSingle();

        return new Vector2(x, y);
    }

    public static Quaternion ReadQuaternion(this BinaryReader src) {
        var quaternion = Quaternion.identity;
        var x = src.ReadSingle();
        var y = src.ReadSingle();
        var z = src.ReadSingle();
        var w = src.ReadSingle();
        
        quaternion.Set(x, y, z, w);

        return quaternion;
    }
}
