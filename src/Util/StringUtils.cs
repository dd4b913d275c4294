using System.Text.RegularExpressions;

namespace MEPIFCDictEdit.Util
{
	public static class StringUtils
	{
		/// <summary>Makes a text usable as a property name: removes its white space (a format's {0} stays).</summary>
		public static string Sanitize(string text)
		{
			// Every white-space run, tabs and newlines included, is removed: "Nominal Width" gives
			// "NominalWidth".
			return Regex.Replace(text, @"\s+", string.Empty);
		}
	}
}
