/*
 * A holder for a character's quote and its time offset in seconds.
 */
using UnityEngine;

public class QuoteInfo
{
	public string characterName;
	public string quote;
	public float offsetSeconds;

	public QuoteInfo()
	{
	}

	public QuoteInfo(string c, string q, float o)
	{
		characterName = c;
		quote = q;
		offsetSeconds = o;
	}
}
