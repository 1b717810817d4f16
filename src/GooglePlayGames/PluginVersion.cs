/*
 * Compile-time version constants; C# inlines const values into any code that references them.
 */
namespace GooglePlayGames
{
	public class PluginVersion
	{
		public const int VersionInt = 2306;
		public const string VersionString = "0.9.02";
		public const long MinGmsCoreVersionCode = 4452000L;
	}
}
