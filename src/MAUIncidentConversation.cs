/*
 * Counts how often a conversation is opened and how often each option and each level is chosen,
 * keeping the choice counts as key/value pairs in an array that grows by one entry per new key.
 * Option choices are keyed as level_option and levels as level_Level, and each choice updates both
 * keys before notifying MAUAchievementsManager. Opening only raises the open counter, without any
 * notification.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MAUIncidentConversation : MAUIncidentObject {

	public int m_iTimesActivated;
	/// <summary>
	/// Null until the first choice; the readers treat null and a missing key as zero.
	/// </summary>
	public KeyValuePair<string, int>[] m_vOptionsTimesChosen;

	public MAUIncidentConversation():base(){
		
	}
	public MAUIncidentConversation( string _strKey, List<string> _vStatus ): 
	base(_strKey, _vStatus){
		
	}

	public int TimesActivated{
		get{ return m_iTimesActivated;}
	}

	public override MAUIncidentObject Clone(){
		MAUIncidentConversation itemCloned = (MAUIncidentConversation)base.Clone();
		itemCloned.m_iTimesActivated = m_iTimesActivated;

		// Copies entry by entry into a new array, so later counts on either object don't show in
		// the other; a null array stays null in the clone.
		if (m_vOptionsTimesChosen != null) {
			itemCloned.m_vOptionsTimesChosen = new KeyValuePair<string, int>[m_vOptionsTimesChosen.Length];
			for( int i = 0; i < m_vOptionsTimesChosen.Length; ++i ){
				itemCloned.m_vOptionsTimesChosen[i] = new KeyValuePair<string, int>(m_vOptionsTimesChosen[i].Key, m_vOptionsTimesChosen[i].Value);
			}
		}
		return itemCloned;
	}
	protected override MAUIncidentObject CreateInstanceForClone(){
		return new MAUIncidentConversation();
	}
	
	public override ETypeIncident IncidentType{
		get {
			return ETypeIncident.CONVERSATION;
		}
	}

	public void OnConversationOpen(){
		m_iTimesActivated = m_iTimesActivated + 1;
	}

	public void OnConversationOptionChoosen( int _iLevel, int _iOption){
		// For level 2 and option 3 this builds the key 2_3; the second lookup below uses 2_Level,
		// so each choice also counts toward its level.
		string strOptionKey = _iLevel.ToString() + "_" + _iOption.ToString();
		int index = TimesChosenContains (strOptionKey);
		// A new key starts at 1. KeyValuePair is immutable, so an existing count is raised by
		// replacing the pair in place.
		if (index < 0) {
			m_vOptionsTimesChosen = AddItemToArray (this.m_vOptionsTimesChosen, new KeyValuePair<string, int>(strOptionKey, 1) );
		} else {
			m_vOptionsTimesChosen[index] = new KeyValuePair<string, int>( m_vOptionsTimesChosen[index].Key, m_vOptionsTimesChosen[index].Value + 1);
		}

		strOptionKey = _iLevel.ToString() + "_Level";
		index = TimesChosenContains (strOptionKey);
		if (index < 0) {
			m_vOptionsTimesChosen = AddItemToArray (this.m_vOptionsTimesChosen, new KeyValuePair<string, int>(strOptionKey, 1) );
		} else {
			m_vOptionsTimesChosen[index] = new KeyValuePair<string, int>( m_vOptionsTimesChosen[index].Key, m_vOptionsTimesChosen[index].Value + 1);
		}

		MAUAchievementsManager.IncidentActivatedTimesChanged (this);
	}

	public int GetConversationOptionChosenTimes( int _iLevel, int _iOption ){
		string strOptionKey = _iLevel.ToString() + "_" + _iOption.ToString();
		int index = TimesChosenContains (strOptionKey);
		// TimesChosenContains returns -1 for a missing key, which GetTimesChosen maps to 0.
		return GetTimesChosen (index);
	}

	public int GetConversationLevelChosenTimes( int _iLevel){
		string strLevelKey = _iLevel.ToString() + "_Level";
		int index = TimesChosenContains (strLevelKey);
		return GetTimesChosen (index);
	}

	private int GetTimesChosen(string key)
	{
		if (m_vOptionsTimesChosen != null) {
			for (int i = 0; i < m_vOptionsTimesChosen.Length; ++i) {
				if (m_vOptionsTimesChosen [i].Key == key) {
					return m_vOptionsTimesChosen [i].Value;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Any negative index gives 0. A non-negative index must be inside the array.
	/// </summary>
	private int GetTimesChosen(int i)
	{
		if (m_vOptionsTimesChosen != null && i >= 0) {
			return m_vOptionsTimesChosen [i].Value;
		} else
			return 0;
	}

	private int TimesChosenContains(string key)
	{
		if (m_vOptionsTimesChosen != null) {
			for (int i = 0; i < m_vOptionsTimesChosen.Length; ++i) {
				if (m_vOptionsTimesChosen [i].Key == key) {
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Adds an item to an array
	/// </summary>
	/// <param name="original">the original array</param>
	/// <param name="itemToAdd">the item to add</param>
	/// <typeparam name="T">the item type</typeparam>
	/// <returns>a new array with incremented length and the new value in the last index.</returns>
	public static T[] AddItemToArray<T>(T[] original, T itemToAdd)
	{
		// A null source is treated as empty, so the first call yields a one-element array.
		if (original == null)
		{
			original = new T[0];
		}
		
		T[] destination = new T[original.Length + 1];
		for (int i = 0; i < original.Length; i++)
		{
			destination[i] = original[i];
		}
		destination[destination.Length - 1] = itemToAdd;
		
		return destination;
	}
}
