// Stand-in for the LeanTween tweening library: a sequence runs its appended tweens one after another.
public class LTSeq
{
	float end;

	public LTSeq append(LTDescr tween)
	{
		tween.delay += end;
		end = tween.delay + tween.time;
		return this;
	}
}
