// Stand-in for vp_TimeUtility (the UFPS time helper): only the Units type that the xLua glue names.
public static class vp_TimeUtility
{
	public struct Units
	{
	}
}
