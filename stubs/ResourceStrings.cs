// Stand-in for the program's hidden string table. It decodes nothing: every entry reads as its
// own number, so a text shows up as the number that the code asks for.
namespace ZalleNex
{
	internal static class ResourceStrings
	{
		public static string Get(int entry)
		{
			return entry.ToString();
		}
	}
}
