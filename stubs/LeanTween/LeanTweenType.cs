// Stand-in for the LeanTween tweening library: the ease curves a tween can follow.
public enum LeanTweenType
{
	linear,
	easeOutBack,
	easeInBack,
	easeInOutSine,
	easeInOutExpo,
	easeInOutBack,
	punch
}
