using System.Collections.Generic;

namespace Drasarel
{
	/// <summary>
	/// Compares two strings by their numeric value when both are numbers, and as text otherwise.
	/// </summary>
	public class NumericComparer : IComparer<string>
	{
		public int Compare(string x, string y)
		{
			double a, b;
			if (double.TryParse(x, out a) && double.TryParse(y, out b))
				return a.CompareTo(b);
			return string.CompareOrdinal(x, y);
		}
	}
}
