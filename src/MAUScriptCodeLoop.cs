/*
 * Collects a loop's body as raw script lines, in order, through Fill until EndFill sets Filled. Do
 * then replays each stored line through the shared script engine. Dispose only sets Finished.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;


public class MAUScriptCodeLoop
{
	public MAULoopType Type { get; private set; }
	public bool         Filled { get; private set; }
	public string       Condition { get; private set; }
	public bool NegativeCondition { get; private set; }
	public bool         Finished { get; private set; }

	List<string>        m_vCodeLines = new List<string>();

	public MAUScriptCodeLoop( MAULoopType _type, string _strCondition )
	{
		Type = _type;
		Condition = _strCondition;
		// Case-sensitive and needs spaces on both sides, so "x NOT y" matches but a leading "NOT
		// y" does not.
		NegativeCondition = _strCondition.Contains( " NOT " );
		Filled = false;
	}

	public void Fill( string _strCodeLine )
	{
		m_vCodeLines.Add( _strCodeLine );
	}

	public void EndFill()
	{
		Filled = true;
	}

	/// <summary>
	/// Each call makes one pass over the stored lines; any repeating is the caller's job.
	/// </summary>
	public void Do()
	{
		foreach( string codeLine in m_vCodeLines )
			MAUScriptEngine.Instance.ExecuteScript( codeLine, null );
	}

	public void Dispose()
	{
		Finished = true;
	}

}
