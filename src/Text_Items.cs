/*
 * Holds the fixed refusal text that dropping two folders shows.
 */
namespace ZalleNex
{
	internal static class Text_Items
	{
		public const string error_only_one_folder = "Drop one folder only.";
	}
}
