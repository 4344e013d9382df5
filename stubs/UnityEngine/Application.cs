// Stand-in for Unity's device settings: the platform, the language, the screen and the frame rate.
using System.Globalization;

namespace UnityEngine
{
	public static class Application
	{
		//The game's target; a test may set another
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate;

		public static SystemLanguage systemLanguage
		{
			get
			{
				switch(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "fr": return SystemLanguage.French;
					case "es": return SystemLanguage.Spanish;
					case "de": return SystemLanguage.German;
					case "ru": return SystemLanguage.Russian;
					case "ko": return SystemLanguage.Korean;
					case "ja": return SystemLanguage.Japanese;
					default: return SystemLanguage.English;
				}
			}
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public enum RuntimePlatform
	{
		WindowsEditor,
		WindowsPlayer,
		IPhonePlayer,
		Android
	}

	public enum SystemLanguage
	{
		English,
		French,
		German,
		Japanese,
		Korean,
		Russian,
		Spanish
	}
}
