/*
 * An FX channel that reuses the base behaviour with soundType FX.
 */
using UnityEngine;

public class MAUChannelFX : MAUChannel
{

	override public void Awake( )
	{
		base.Awake();
		this.soundType = MAUSoundType.FX;
	}

}
