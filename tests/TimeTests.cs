/*
 * Steps simulated time with EngineHost.Run after Play.Fresh and checks when KJTime callbacks fire:
 * delays, repeat counts, removal, replacement, and System timers that run under a zero time scale
 * and survive RemoveAll.
 */
using UnityEngine;
using Xunit;

public class TimeTests
{
	[Fact]
	public void TimerRunsItsCountOneDelayApartAndStopsWhenRemoved()
	{
		Play.Fresh();
		int five = 0, once = 0, removed = 0, frames = 0;
		KJ.VoidDelegate drop = () => removed++;
		KJTime.Add(() => five++, 0.1f, 5);
		KJTime.Add(() => once++, 0.5f);
		KJTime.Add(drop, 0.1f, 100);
		KJTime.Add(KJTime.TimeSpaceType.System, () => frames++);
		EngineHost.Run(0.05f);
		Assert.Equal(0, five);
		EngineHost.Run(0.1f);
		Assert.Equal(1, five);
		KJTime.Remove(drop);
		EngineHost.Run(1f);
		// A delay of 0.1 with a count of 5 ends at 0.5 s; drop fired once at 0.1 before removal.
		Assert.Equal((5, 1, 1), (five, once, removed));
		// 69 matches 1.15 s at 60 steps per second.
		Assert.Equal(69, frames);
		// RemoveAll drops the game-time timers only; the toolkit's System ones run on.
		KJTime.Add(() => once++, 0.1f);
		KJTime.RemoveAll();
		EngineHost.Run(0.5f);
		Assert.Equal((1, 99), (once, frames));
	}

	[Fact]
	public void AddingAPendingCallbackAgainReplacesIt()
	{
		Play.Fresh();
		int runs = 0, steps = 0;
		KJ.VoidDelegate tick = () => runs++, step = () => steps++;
		KJTime.Add(tick, 0.5f, 3);
		KJTime.Add(KJTime.TimeSpaceType.System, step);
		EngineHost.Run(0.3f);
		// Re-adding restarts the delay from 0.3 s with the default count, so tick first fires at
		// 0.8 s and only once.
		KJTime.Add(tick, 0.5f);
		KJTime.Add(KJTime.TimeSpaceType.System, step);
		EngineHost.Run(0.4f);
		// 42 steps in 0.7 s shows the second System add did not double step.
		Assert.Equal((0, 42), (runs, steps));
		EngineHost.Run(2f);
		Assert.Equal(1, runs);
	}

	[Fact]
	public void SystemTimersRunWhileTheGameIsPaused()
	{
		Play.Fresh();
		int game = 0, system = 0;
		Time.timeScale = 0f;
		KJTime.Add(() => game++, 0.2f);
		KJTime.Add(KJTime.TimeSpaceType.System, () => system++, 0.2f);
		EngineHost.Run(1f);
		Assert.Equal((0, 1), (game, system));
	}

	[Fact]
	public void TimerCallbackMayAddAndRemoveTimers()
	{
		Play.Fresh();
		int a = 0, b = 0;
		KJ.VoidDelegate other = () => b++;
		KJTime.Add(other, 0.1f, 10);
		// At 0.05 s this removes other before its first firing at 0.1 s and adds a timer that
		// fires at 0.15 s.
		KJTime.Add(() => { a++; KJTime.Remove(other); KJTime.Add(() => a += 10, 0.1f); }, 0.05f);
		EngineHost.Run(1f);
		Assert.Equal((11, 0), (a, b));
	}
}
