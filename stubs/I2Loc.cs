// Stand-in for I2 Localization's LocalizationManager: the current language code is only stored.
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private static string currentLanguageCode = "en";

        static LocalizationManager()
        {
            Host.Resetting += () => currentLanguageCode = "en";
        }

        public static string CurrentLanguageCode
        {
            get { return currentLanguageCode; }
            set { currentLanguageCode = value; }
        }
    }
}
