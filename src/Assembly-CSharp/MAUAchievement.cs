/*
 * Tracks one achievement as a list of targets, each checked against either a named counter from
 * MAUAchievementsManager or incident state from MAUSL and MAUWorld. percentCompleted averages the
 * progress of all targets for display, while isReadyToUnlock needs every target to pass its
 * comparison. The unlocked flag is not kept on the object; it is read and written through the
 * saved-game config, keyed by id. OnProgressUpdate ties these together: when the achievement is
 * not yet unlocked and every target passes, Unlock saves the flag and then notifies the manager.
 */
using UnityEngine;

[System.Serializable]
public class MAUAchievement
{
    [SerializeField]
    public string m_id; 

    [SerializeField]
    public bool m_hidden ;

    [SerializeField]
    public Target[] m_targets ;
   
    public bool isCompleted {
        get {
            return this.percentCompleted == 1;
        }
    }

    public bool isHidden {
        get {
            return m_hidden;
        }
        set { 
            m_hidden = value;
        }       
    }

    /// <summary>
    /// Unlock state lives in MAUSavedGamesManager's config keyed by id, so two instances with the
    /// same id, such as a Clone, share it.
    /// </summary>
    public bool isUnlocked {
        get {
            return MAUSavedGamesManager.Instance.config.GetAchievementIsUnlocked (this.id);
        }
        set {
            MAUSavedGamesManager.Instance.config.SetAchievementIsUnlocked(this.id, value);
        }
    }

    public string id {
        get {
            return m_id;
        }
        set {m_id=value;}
    }

    /// <summary>
    /// Each target adds its counter value divided by its target value, and a missing counter adds
    /// 0. The sum is averaged over all targets and clamped, so one target past its goal can cover
    /// for another: ratios 0.5 and 2.0 average to 1.25, which clamps to 1, and isCompleted is then
    /// true.
    /// </summary>
    public float percentCompleted {
        get {
            float result = 0;
            if(m_targets!=null && m_targets.Length>0)
            {
                foreach(Target t in m_targets)
                {
                    MAUAchievementVariable var = MAUAchievementsManager.GetVariable(t.m_name);
                    if(var!=null)
                    {
                        result += (float)var.Value/t.m_value;
                    }
                }
                result = Mathf.Clamp(result/m_targets.Length,0,1);
            }

            return result;

        }
    }

    /// <summary>
    /// All targets must pass, and the first failing one returns false; an empty or null target list
    /// is never ready.
    /// </summary>
    public bool isReadyToUnlock
    {
        get
        {
            if(m_targets==null || m_targets.Length==0)
                return false;

            foreach(Target t in m_targets)
            {
                int value=0;                
                // For conversation targets the incident is looked up with the last four characters
                // removed from m_name, e.g. "a_b_c_2_3" becomes "a_b_c". If the incident is
                // missing, the target falls back to the counter lookup below.
                if(t.m_incidentType && MAUSL.HasIncident((t.m_incident!=ETypeIncident.CONVERSATION?t.m_name:t.m_name.Substring(0,t.m_name.Length-4))))
                {
                    switch(t.m_incident)
                    {
                        case ETypeIncident.UNDEFINED:
                            // Incidents of undefined type are matched by state string, and
                            // continue skips the numeric comparison below.
                            if(MAUSL.GetCurrentIncidentState(t.m_name)!=t.m_string)
                                return false;
                            continue;
                        case ETypeIncident.CONVERSATION:
                            // m_name needs at least five '_'-separated parts: the first three name
                            // the incident, and the fourth and fifth are parsed as integers for
                            // the option count, e.g. "a_b_c_2_3" reads the count for (2, 3) from
                            // incident "a_b_c".
                            string[] values= t.m_name.Split('_');
                            string fileName = values[0] + "_" + values[1] + "_" + values[2];                            
                            value=((MAUIncidentConversation)MAUWorld.Instance.GetIncident(fileName)).GetConversationOptionChosenTimes(int.Parse(values[3]),int.Parse(values[4]));
                            break;
                        case ETypeIncident.INTEGER:
                            value = ((MAUIncidentInteger)MAUWorld.Instance.GetIncident(t.m_name)).Value;
                            break;
                        case ETypeIncident.ACTIVATEDTIMES:
					        value=MAUSL.GetActivatedTimes(t.m_name);
                            break;
                        // Chain incidents leave value at 0, which is then compared like any other
                        // value.
                        case ETypeIncident.CHAIN:                    
                             break;
                    }
                }
                else
                {
                    // A counter that is not registered leaves value at 0.
                    MAUAchievementVariable var = MAUAchievementsManager.GetVariable(t.m_name);
                    if(var!=null)
                    {
                        value = var.Value;
                    }
                }

                switch(t.m_type)
                {
                    case Target.TargetType.Equal:
                        if(value!=t.m_value)
                            return false;
                        break;
                    case Target.TargetType.EqualOrLess:
                        if(value> t.m_value)
                            return false;
                        break;
                    case Target.TargetType.EqualOrMore:
                        if(value < t.m_value)
                            return false;
                        break;
                    case Target.TargetType.LessThan:
                        if(value >= t.m_value)
                            return false;
                        break;
                    case Target.TargetType.MoreThan:
                        if(value <= t.m_value)
                            return false;
                        break;

                }
                               
            }
            return true;
        }
    }

    public void Unlock ()
    {
        this.isUnlocked = true;
        MAUAchievementsManager.OnAchievementUnlocked(id);
    }

    public void OnProgressUpdate()
    {
        // if the achievement is not unlocked but completed, unlock it
        if (!this.isUnlocked && this.isReadyToUnlock)
        {
            Unlock();
        }
    }


	[System.Serializable]
    public struct Target
    {
        public enum TargetType
        {
            Equal,
            EqualOrLess,
            EqualOrMore,
            LessThan,
            MoreThan
        }

        [SerializeField]
        public bool m_incidentType;

        [SerializeField]
        public ETypeIncident m_incident;

        [SerializeField]
        public bool m_optional;

        [SerializeField]
        public string m_name;

        [SerializeField]
        public int m_value;

        [SerializeField]
        public string m_string;    

        [SerializeField]
        public TargetType m_type;
    }
    
    /// <summary>
    /// Conversation targets match any id that is a prefix of their name, so their full names with
    /// the option suffix are found; every other target needs an exact name match.
    /// </summary>
    public bool ContainsVariable(string _id)
    {
        if(m_targets!=null)
        {
            foreach(Target t in m_targets)
            {           
			    if(t.m_incident!=ETypeIncident.CONVERSATION?t.m_name==_id:t.m_name.StartsWith(_id))
                    return true;
		    }
	    }
        return false;
    }

    /// <summary>
    /// Builds a new target array field by field, so changing the clone's targets leaves this
    /// instance's array untouched.
    /// </summary>
    public virtual MAUAchievement Clone()
    {
        MAUAchievement clone = new MAUAchievement();
        clone.m_id=this.m_id;       
        clone.m_hidden=this.m_hidden;    
        clone.m_targets=new Target[m_targets.Length];
        for(int i=0;i<m_targets.Length;i++)
        {
            Target t=new Target();
            t.m_name=m_targets[i].m_name;
            t.m_type=m_targets[i].m_type;
            t.m_value=m_targets[i].m_value;
            t.m_string=m_targets[i].m_string;
            t.m_incident=m_targets[i].m_incident;
            t.m_incidentType=m_targets[i].m_incidentType;
            t.m_optional=m_targets[i].m_optional;

            clone.m_targets[i]=t;
        }
       
        return clone;
    }

    /// <summary>
    /// Two achievements count as equal when their ids match, whatever their targets or hidden flag.
    /// </summary>
    public static bool Equals(MAUAchievement a,MAUAchievement b)
    {
        return a.m_id==b.m_id;
    }
}
