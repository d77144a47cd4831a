/*
 * Runs LeanTween moves, repeats and pause/resume through simulated time and checks the end values.
 */
using UnityEngine;
using Xunit;

public class TweenTests
{
	[Fact]
	public void TweensEndOnTargetRepeatAndPause()
	{
		Play.Fresh();
		GameObject a = new GameObject("a"), b = new GameObject("b");
		LeanTween.moveLocalX(a, 250f, 0.5f).setEaseOutBack();
		int loops = 0;
		LeanTween.delayedCall(0.2f, () => loops++).setRepeat(3);
		int id = LeanTween.scale(b, new Vector3(2f, 2f, 2f), 1f).id;
		EngineHost.Run(0.25f);
		LeanTween.pause(id);
		float paused = b.transform.localScale.x;
		EngineHost.Run(0.5f);
		Assert.Equal(paused, b.transform.localScale.x);
		// Ease-out-back overshoots midway, but by 0.75 s the half-second move sits exactly on 250.
		Assert.Equal(250f, a.transform.localPosition.x);
		LeanTween.resume(id);
		EngineHost.Run(1f);
		// The scale was paused at 0.25 s, so it needs another 0.75 s after resuming to reach 2.
		Assert.Equal(2f, b.transform.localScale.x);
		Assert.Equal(3, loops);
	}
}
