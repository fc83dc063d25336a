/*
 * Extension methods encode Unity vectors, quaternions and transforms as consecutive 32-bit floats
 * with no header or length, so a reader must know the layout in advance.
 */
using System.IO;
using UnityEngine;

public static class BinaryWriterExtension {

    /// <summary>
    /// Writes position, rotation, then scale, the order ReadTransform expects; a transform takes 40
    /// bytes.
    /// </summary>
    public static void WriteTransform(this BinaryWriter src,Transform transform) {
        WriteVector3(src, transform.localPosition);
        WriteQuaternion(src, transform.localRotation);
        WriteVector3(src, transform.localScale);
    }

    public static void WriteVector3(this BinaryWriter src, Vector3 vector3) {
        src.Write(vector3.x);
        src.Write(vector3.y);
        src.Write(vector3.z);
    }

    public static void WriteVector2(this BinaryWriter src, Vector2 vector2) {
        src.Write(vector2.x);
        src.Write(vector2.y);
    }

    public static void WriteQuaternion(this BinaryWriter src, Quaternion quaternion) {
        src.Write(quaternion.x);
        src.Write(quaternion.y);
        src.Write(quaternion.z);
        src.Write(quaternion.w);
    }
}
