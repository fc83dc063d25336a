/*
 * A channel whose only own behavior is tagging its sound type as Voice.
 */
using UnityEngine;

public class MAUChannelVoice : MAUChannel
{
	public override void Awake()
	{
		base.Awake();
		soundType = MAUSoundType.Voice;
	}
}
