/*
 * Frame-stepped unit tests, driven through PlayerHost, for MAUAnimatedFloat's easing curves,
 * MovingAverage's sliding window and MAUAnimatorResetStateTime on a built Animator state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AnimatedValueTests
{
	[Fact]
	public void AnimatedValuesPassTheEasedMidpointAndEndExactlyWhenTheirTimeIsUp()
	{
		PlayerHost.Reset();
		// With 0.25 s per frame and a 0.5 s duration, the first frame lands at half time and the
		// second at the end; for Linear from 2 to 6 the midpoint is 2 + 4 × 0.5 = 4.
		PlayerHost.DeltaTime = 0.25f;
		Time.timeScale = 0f; // menus and pauses: the values run on unscaled time
		try
		{
			// from 2 to 6: the value of each curve half-way through
			var midpoints = new Dictionary<MAUEasingType, float>
			{
				{ MAUEasingType.Linear, 4f }, { MAUEasingType.SineEaseIn, 3.1716f }, { MAUEasingType.SineEaseOut, 4.8284f },
				{ MAUEasingType.SineEaseInOut, 4f }, { MAUEasingType.CubicEaseIn, 2.5f }, { MAUEasingType.CubicEaseOut, 5.5f },
				{ MAUEasingType.CubicEaseInOut, 4f }, { MAUEasingType.QuartEaseIn, 2.25f }, { MAUEasingType.QuintEaseOut, 5.875f },
				{ MAUEasingType.ExpoEaseOut, 5.875f },
			};
			// Every MAUEasingType member needs an entry in midpoints, or the lookup throws.
			foreach (MAUEasingType type in Enum.GetValues(typeof(MAUEasingType)))
			{
				MAUAnimatedFloat value = new MAUAnimatedFloat(2f, 6f, 0.5f, type);
				PlayerHost.Frame();
				Assert.Equal(midpoints[type], value.Value, 3);
				Assert.False(value.IsDone);
				PlayerHost.Frame();
				Assert.Equal(6f, value.Value);
				// IsDone is read only after a further frame, once the end value has already been
				// shown.
				PlayerHost.Frame();
				Assert.True(value.IsDone);
			}
		}
		finally
		{
			Time.timeScale = 1f;
			PlayerHost.DeltaTime = 1f / 30f;
		}
	}

	[Fact]
	public void MovingAverageKeepsOnlyItsWindow()
	{
		MovingAverage average = new MovingAverage(3);
		for (int i = 1; i <= 4; i++) average.AddSample(new Vector3(i, 0, 0));
		// With a window of 3, sample 1 is dropped: (2 + 3 + 4) / 3 = 3.
		Assert.Equal(new Vector3(3, 0, 0), average.Average);
		average.Clear();
		Assert.Equal(Vector3.zero, average.Average);
	}

	[Fact]
	public void AStateResetOnEnterPlaysOnFromItsResetTime()
	{
		PlayerHost.Reset();
		SceneManager.LoadScene("T00");
		PlayerHost.Frame();
		MAUAnimatorResetStateTime reset = ScriptableObject.CreateInstance<MAUAnimatorResetStateTime>();
		reset.m_DoOnStateEnter = true;
		reset.m_ResetToTime = 0.5f;
		RuntimeAnimatorController controller = new RuntimeAnimatorController { name = "T00" };
		controller.AddState("Idle", 1f, true).behaviours.Add(reset);
		Animator animator = new GameObject("T00").AddComponent<Animator>();
		animator.runtimeAnimatorController = controller;
		for (int i = 0; i < 5; i++) PlayerHost.Frame();
		// Five frames after the state's first enter, a time past 0.5 means the reset ran once and
		// playback then advanced from there.
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.5f, "the state keeps restarting");
	}
}
