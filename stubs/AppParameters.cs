// Stand-in for the build configuration of the Advanced Builder editor plug-in, which fills these
// values when a build is made. releaseType starts empty, so the game's own fallback makes every run
// a trial build; nothing here fills it.
namespace PygmyMonkey.AdvancedBuilder
{
	public class AppParameters
	{
		static AppParameters s_instance = new AppParameters();

		public static AppParameters Get { get { return s_instance; } }

		public string releaseType = string.Empty;
		public string platformType = string.Empty;
		public string distributionPlatform = string.Empty;
		public string bundleIdentifier = string.Empty;
		public string productName = string.Empty;
	}
}
