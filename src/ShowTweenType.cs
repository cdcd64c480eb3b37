/// <summary>
/// How a view plays in when it opens.
/// </summary>
public enum ShowTweenType
{
	NONE,
	SCALE,
	ALPHA,
}
