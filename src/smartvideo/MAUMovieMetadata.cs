/*
 * Keeps per-movie lengths in a static list read from an XML resource. MAUMovieMetadata holds one
 * movie's path, its length and its file name without extension. MAUMovieMetadataManager loads the
 * list lazily on the first query and looks movies up by that name. It can also write the list back
 * as XML under the project's Resources folder.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

public class MAUMovieMetadata
{
    public string fullPath;
    public string resourceName;
    public float lengthSeconds;


    public MAUMovieMetadata()
    {

    }

    public MAUMovieMetadata(string fullPath, float lengthSeconds)
    {
        this.fullPath = fullPath;
        this.lengthSeconds = lengthSeconds;
        // This is the lookup key: a path ending in Intro.ogv gives Intro.
        this.resourceName = Path.GetFileNameWithoutExtension(fullPath);
    }
}

public static class MAUMovieMetadataManager
{
    public static List<MAUMovieMetadata> metadata = null;
    static string metadataFileResourcePath = "Movies/MovieMetadata.xml";
    /// <summary>
    /// Absolute path to the same file that LoadFromDisk reads through Resources.
    /// </summary>
    static string metadataFilePath { get { return Application.dataPath + "/Resources/" + metadataFileResourcePath; } }

    static void SaveToDisk()
    {
        // Nothing is written until metadata has been loaded or assigned.
        if (metadata == null)
        {
            Debug.Log("[MAUMovieMetadataManager] No se ha creado informacion de metadatos.");
            return;
        }

        XmlSerializer serializer = new XmlSerializer(typeof(List<MAUMovieMetadata>));

        using (TextWriter writer = new StreamWriter(metadataFilePath))
        {
            serializer.Serialize(writer, metadata);
        }

        Debug.Log("[MAUMovieMetadataManager] Guardado el ficheo de metadatos de videos: " + metadataFilePath);
    }

    static bool LoadFromDisk()
    {
        // Resources.Load takes paths without an extension, so this loads Movies/MovieMetadata.
        TextAsset file = Resources.Load<TextAsset>(metadataFileResourcePath.Replace(".xml", string.Empty));

        if (file != null)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(List<MAUMovieMetadata>));

            using (StringReader reader = new StringReader(file.text))
            {
                metadata = (List<MAUMovieMetadata>)serializer.Deserialize(reader);
            }

            Debug.Log("[MAUVideoController] Cargado el ficheo de metadatos de video: " + metadataFileResourcePath);

            return true;
        }
        else
        {
            Debug.Log("[MAUVideoController] No se ha creado el fichero de metadatos de videos");
            return false;
        }
    }

    public static float GetVideoLengthSeconds(string name)
    {
        // Loads on first use; if no file exists, metadata stays null and every later call retries
        // the load and returns 0.
        if (metadata == null && LoadFromDisk() == false)
            return 0f;

        MAUMovieMetadata aux = null;

        // If names repeat, the first entry whose name matches exactly wins.
        foreach(MAUMovieMetadata m in metadata)
        {
            if (m.resourceName == name)
            {
                aux = m;
                break;
            }
        }

        if ( aux == null )
        {
            Debug.Log("[MAUVideoController] No hay informaci�n de metadatos del video " + name);
            return 0f;
        }

        return aux.lengthSeconds;
    }

    public static string[] GetMoviesList()
    {
        List<string> moviesList = new List<string>();

        // Returns an empty array when no metadata file exists.
        if (metadata == null && LoadFromDisk() == false)
            return moviesList.ToArray();

        foreach (MAUMovieMetadata m in metadata)
        {
            moviesList.Add(m.resourceName);
        }

        return moviesList.ToArray();
    }
}
