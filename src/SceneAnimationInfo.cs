// Animación extra que lanza un MAUSceneEntryPoint al entrar por él
[System.Serializable]
public class SceneAnimationInfo
{
    /// <summary>
    /// Public fields of a serializable class, so they are edited in the Inspector.
    /// </summary>
    public string m_animatorName;
    public string m_stateName;
    public int m_stateLayer;
    public float m_delay;
}
