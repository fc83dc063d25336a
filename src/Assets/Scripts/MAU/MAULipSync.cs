/*
 * Loads lip-sync data in two steps. PrepareLipSyncDataResources copies the bytes of a Resources
 * text asset into rawData, then LoadLipSyncData deserializes them with BinaryFormatter into the
 * shared lipSyncData and configures its dictionary, so Prepare must run first. GetLength returns
 * the end time of the last phoneme in an array.
 */
using System.IO;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public static class MAULipSync
{
    /// <summary>
    /// Null until LoadLipSyncData deserializes a non-null object.
    /// </summary>
    public static LipSyncData lipSyncData;

    /// <summary>
    /// Holds the asset bytes between the two loading steps; cleared only after a successful load.
    /// </summary>
    public static byte[] rawData = null;

    /// <summary>
    /// Tabla de transiciones en tiempo entre boca cerrada y fonemas.
    /// </summary>
    public static float[,] TransitionTableTimes = new float[9, 9] {{0.0f,  0.2f,  0.1f,  0.1f,  0.1f,  0.15f, 0.1f,  0.1f,  0.1f},
                                                                   {0.2f,  0.0f,  0.1f,  0.1f,  0.15f, 0.1f,  0.2f,  0.15f, 0.1f},
                                                                   {0.1f,  0.1f,  0.0f,  0.05f, 0.1f,  0.1f,  0.15f, 0.1f,  0.05f},
                                                                   {0.1f,  0.1f,  0.05f, 0.0f,  0.1f,  0.05f, 0.15f, 0.1f,  0.1f},
                                                                   {0.1f,  0.15f, 0.1f,  0.05f, 0.0f,  0.1f,  0.1f,  0.1f,  0.05f},
                                                                   {0.15f, 0.1f,  0.1f,  0.05f, 0.1f,  0.0f,  0.15f, 0.1f,  0.1f},
                                                                   {0.1f,  0.2f,  0.15f, 0.05f, 0.1f,  0.15f, 0.0f,  0.1f,  0.1f},
                                                                   {0.1f,  0.2f,  0.1f,  0.1f,  0.05f, 0.15f, 0.1f,  0.0f,  0.05f},
                                                                   {0.1f,  0.1f,  0.05f, 0.1f,  0.05f, 0.1f,  0.1f,  0.05f, 0.0f}};

    public static MAUPhoneme phonemeMouthClosed = new MAUPhoneme(40, 0.0f, 0.0f);





    /// <summary>
    /// Devuelve la duración de los fonemas que se le pasan como parámetro.
    /// </summary>
    public static float GetLength(MAUPhoneme[] phonemes) {
        if (phonemes != null && phonemes.Length > 0) {
            // Reads only the last phoneme; with end times 0.2, 0.5 and 0.9 the result is 0.9,
            // whatever the earlier entries hold.
            return phonemes[phonemes.Length-1].endSeconds;
        } else {
            // A null or empty array gives zero length.
            return 0.0f;
        }
    }

    public static void PrepareLipSyncDataResources() {
        TextAsset lipSyncDataAsset = Resources.Load("Voice/LipSyncData") as TextAsset;
        if (lipSyncDataAsset != null) {
            // The bytes are read before the asset is unloaded; if the asset is missing, rawData
            // keeps whatever it held before.
            rawData = lipSyncDataAsset.bytes;
            Resources.UnloadAsset(lipSyncDataAsset);
        }
    }

    /// <summary>
    /// Carga de datos de sincronización de los labios.
    /// </summary>
    public static void LoadLipSyncData() {
        IFormatter formatter = new BinaryFormatter();
        if (rawData != null) {
            Stream stream = new MemoryStream(rawData);
            if (stream != null) {
                lipSyncData = (LipSyncData)formatter.Deserialize(stream);
                stream.Close();

                if (lipSyncData != null) {
                    lipSyncData.ConfigureDictionary();
                    // Once rawData is null, a later LoadLipSyncData call logs the error and leaves
                    // lipSyncData unchanged.
                    rawData = null;
                    return;
                }
            }
        }

        // Reached when rawData is null or deserialization yields null; exceptions from Deserialize
        // are not caught here.
        Debug.LogError("[MAULipSync] Error al cargar LipSyncData.");
    }
}
