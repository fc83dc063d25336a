/*
 * Marks a spot in the scene with a string key, m_Key, which the inspector can set.
 */
using UnityEngine;

public class MAUSpawnPoint : MonoBehaviour
{
    public string m_Key = string.Empty;

    public MAUSpawnPoint() : base()
    {
    }
    
	void Start ()
    {
	}
	
	void Update ()
    {
	}
    
    public void OnPlayerSpawn()
    {
    }
}
