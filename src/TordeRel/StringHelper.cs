namespace TordeRel
{
	public static class StringHelper
	{
		/// <summary>
		/// An ordinal prefix test, without culture rules.
		/// </summary>
		public static bool StartsWithFast(string text, string prefix)
		{
			return text.StartsWith(prefix, System.StringComparison.Ordinal);
		}

		public static string Quoted(string text)
		{
			return "\"" + text + "\"";
		}
	}
}
