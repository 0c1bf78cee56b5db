// Stand-in for KGF's KGFUtility (helper functions): the one helper the game calls.
using System.Collections.Generic;

public static class KGFUtility
{
	public static List<T> ToDynList<T>(IEnumerable<T> items) { return new List<T>(items); }
}
