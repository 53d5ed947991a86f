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

namespace A
{
	/// <summary>The second name under which the code reads the hidden strings.</summary>
	internal static class ccf2ded33a17a3d7d067376c349870cd6
	{
		public static string c4fb0688fef2f680134dc693b87069672(int entry)
		{
			return ZalleNex.ResourceStrings.Get(entry);
		}
	}
}
