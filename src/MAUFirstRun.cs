/*
 * On start, if no world is loaded yet, instantiates the world prefab from Resources and keeps it
 * across scene loads.
 */
using UnityEngine;

public class MAUFirstRun : MonoBehaviour
{
    public Font m_MainFont;
    public Font m_JapaneseFont;
    void Start()
    {
        if (!MAUWorld.isLoaded)
        {
            // INSTANCIAMOS EL MAUWORLD
            GameObject mauWorldGO = Instantiate(Resources.Load("MAUv1/MAUWorld")) as GameObject;
            if (mauWorldGO != null)
            {
                DontDestroyOnLoad(mauWorldGO);
            }
        }
    }

    void Update()
    {

    }
}
