/*
 * Exercises MAUMessaging's listener rules: dispatch order by priority, a handler returning true
 * stopping the send and making Send return true, once-only listeners, and how changes made during
 * a send take effect. Listeners are registered through static calls and so outlive a test. The
 * tests that keep listeners past their send therefore remove them in a finally block.
 */
using System.Collections.Generic;
using Xunit;

public class MessagingTests
{
	[Fact]
	public void ListenersRunByPriorityAndATrueHandlerConsumesTheEvent()
	{
		List<string> log = new List<string>();
		MAUMessaging.Callback low = (e, p) => { log.Add("L"); return false; };
		MAUMessaging.Callback highest = (e, p) => { log.Add("H"); return false; };
		MAUMessaging.Callback medium = (e, p) => { log.Add("M"); return false; };
		MAUMessaging.Callback consumer = (e, p) => { log.Add("C"); return true; };
		MAUMessaging.AddListener(GameEvent.DoubleClick, low, MAUMessaging.Priority.Low);
		MAUMessaging.AddListener(GameEvent.DoubleClick, highest, MAUMessaging.Priority.Highest);
		// Without a priority, the listener runs after Highest and before Low, giving the order H,
		// M, L.
		MAUMessaging.AddListener(GameEvent.DoubleClick, medium);
		try
		{
			Assert.False(MAUMessaging.Send(GameEvent.DoubleClick));
			Assert.Equal(new[] { "H", "M", "L" }, log);

			log.Clear();
			MAUMessaging.AddListener(GameEvent.DoubleClick, consumer, MAUMessaging.Priority.High);
			// The High consumer runs right after Highest and returns true, so Medium and Low never
			// run and Send reports true.
			Assert.True(MAUMessaging.Send(GameEvent.DoubleClick));
			Assert.Equal(new[] { "H", "C" }, log);
		}
		finally
		{
			foreach (MAUMessaging.Callback c in new[] { low, highest, medium, consumer }) MAUMessaging.RemoveListener(GameEvent.DoubleClick, c);
		}
	}

	[Fact]
	public void AOnceListenerIsCalledOnlyOnce()
	{
		int calls = 0;
		// The true argument marks the listener as once-only, so the second Send no longer finds
		// it.
		MAUMessaging.AddListener(GameEvent.BeginDrag, (e, p) => { calls++; return false; }, true);
		MAUMessaging.Send(GameEvent.BeginDrag);
		MAUMessaging.Send(GameEvent.BeginDrag);
		Assert.Equal(1, calls);
	}

	[Fact]
	public void ListenersAddedOrRemovedDuringASendTakeEffectAsTheRulesSay()
	{
		int b = 0, c = 0;
		MAUMessaging.Callback cb = (e, p) => { b++; return false; };
		MAUMessaging.Callback cc = (e, p) => { c++; return false; };
		MAUMessaging.Callback ca = (e, p) =>
		{
			MAUMessaging.RemoveListener(GameEvent.EndDrag, cb);
			MAUMessaging.AddListener(GameEvent.EndDrag, cc, MAUMessaging.Priority.Lowest);
			return false;
		};
		MAUMessaging.AddListener(GameEvent.EndDrag, ca, MAUMessaging.Priority.Highest);
		MAUMessaging.AddListener(GameEvent.EndDrag, cb, MAUMessaging.Priority.Low);
		try
		{
			// During the first send, ca removes cb before cb's turn comes, so cb is skipped. cc,
			// added at Lowest during that same send, is first called on the next send.
			MAUMessaging.Send(GameEvent.EndDrag);
			Assert.Equal(0, b);
			Assert.Equal(0, c);
			MAUMessaging.Send(GameEvent.EndDrag);
			Assert.Equal(0, b);
			Assert.Equal(1, c);
		}
		finally
		{
			MAUMessaging.RemoveListener(GameEvent.EndDrag, ca);
			MAUMessaging.RemoveListener(GameEvent.EndDrag, cc);
		}
	}
}
