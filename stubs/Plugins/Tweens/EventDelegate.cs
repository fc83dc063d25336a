// Stands in for NGUI's EventDelegate: a callback that a tween's onFinished list calls; a oneShot one is removed after its call.
public class EventDelegate
{
	public delegate void Callback();

	public bool oneShot;

	readonly Callback m_Callback;

	public EventDelegate(Callback call) : this(call, false)
	{
	}

	public EventDelegate(Callback call, bool oneShot)
	{
		m_Callback = call;
		this.oneShot = oneShot;
	}

	/// <summary>
	/// Returns nothing, unlike NGUI's Execute, which returns a bool.
	/// </summary>
	internal void Execute()
	{
		if (m_Callback != null)
			m_Callback();
	}
}
