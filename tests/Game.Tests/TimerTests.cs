/*
 * Runs a one-shot timer at 1 s and a repeating one every 0.5 s. It checks how often each has fired
 * at given times and that cancelTimer stops the repeats.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TimerTests : GameTest
{
	[Fact]
	public void OneShotAndRepeatingTimersFireOnTimeAndCanBeCancelled()
	{
		var fired = new List<string>();
		var timers = timerManager.GetInstance();
		timers.addTimer(1f, (id, data) => fired.Add("once@" + Time.time.ToString("0.0")));
		int every = timers.addTimer(0.5f, 0.5f, (id, data) => fired.Add("every"));
		Engine.Run(0.9f);
		Assert.DoesNotContain(fired, f => f.StartsWith("once"));
		// By 1.1 s, the repeating timer has fired at 0.5 and 1.0, and the one-shot once.
		Engine.Run(0.2f);
		Assert.Contains("once@1.0", fired);
		Assert.Equal(2, fired.FindAll(f => f == "every").Count);
		timers.cancelTimer(every);
		Engine.Run(2f);
		Assert.Equal(2, fired.FindAll(f => f == "every").Count);
		Assert.Single(fired.FindAll(f => f.StartsWith("once")));
	}
}
