/*
 * Asset holding the achievement and variable lists edited in the Inspector, with lookups by id;
 * each lookup scans its list in order and returns the first match, or the default value when no
 * entry has that id.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MAUAchievementDatabase : ScriptableObject
{   
    //Inspector values
    [SerializeField]
    public List<MAUAchievement> m_achievementsList =new List<MAUAchievement>();
    [SerializeField]    
    public List<MAUAchievementVariable> m_variablesList =new List<MAUAchievementVariable>();

    public MAUAchievement GetAchievement(string id)
    {
       return  m_achievementsList.Find(x => x.id == id );    
    }

    public MAUAchievementVariable GetVariable(string id)
    {
        return m_variablesList.Find(x => x.m_id == id);        
    }
}
