// Stand-in for I2 Localization's LocalizationManager: the current language code, kept in
// PlayerPrefs so that the chosen language outlives a start ("en" until one is chosen).
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private const string Key = "LocalizationManager.CurrentLanguageCode";

        public static string CurrentLanguageCode
        {
            get { return PlayerPrefs.GetString(Key, "en"); }
            set { PlayerPrefs.SetString(Key, value); }
        }
    }
}
