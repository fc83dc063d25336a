/*
 * Named integer value used by achievements; every assignment through Value is reported to
 * MAUAchievementsManager.
 */
using UnityEngine;

[System.Serializable]
public class MAUAchievementVariable
{
    [SerializeField]
    public string m_id; 

    [SerializeField]
    private int m_value ;
   
    public int Value {
        get {
             return m_value;           
        }
        set {
            m_value=value;
            // Runs on every set, even when the new value equals the old one.
            MAUAchievementsManager.OnUpdateVariable(this);
        }
    }

    /// <summary>
    /// Copies the fields directly, bypassing the Value setter, so cloning sends no update.
    /// </summary>
    public virtual MAUAchievementVariable Clone()
    {
        MAUAchievementVariable clone = new MAUAchievementVariable();
        clone.m_id=this.m_id;
        clone.m_value=this.m_value;
        return clone;
    }

    /// <summary>
    /// Identity rests on the id alone: two variables with the same id but different values compare
    /// equal.
    /// </summary>
    public static bool Equals(MAUAchievementVariable a,MAUAchievementVariable b)
    {
        return a.m_id==b.m_id;
    }
}
