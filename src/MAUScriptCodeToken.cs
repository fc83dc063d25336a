/*
 * Pairs a token name with its value, both set by the constructor and changeable afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class MAUScriptCodeToken
{
	public string TokenName { get; set; }
	public string TokenValue { get; set; }

	public MAUScriptCodeToken( string _strName, string _strValue )
	{
		TokenName = _strName;
		TokenValue = _strValue;
	}

}
