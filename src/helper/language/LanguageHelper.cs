using System.Globalization;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace PosFastFood.helper.language
{
    /// <summary>
    /// Texts in the language of the settings: Arabic by default (Strings.resx), English when the
    /// language is "en" (Strings.en.resx).
    /// </summary>
    class LanguageHelper
    {
        private static readonly ResourceManager strings =
            new ResourceManager("PosFastFood.helper.language.Strings", typeof(LanguageHelper).Assembly);

        private static CultureInfo culture()
        {
            return new CultureInfo(Properties.Settings.Default.language);
        }

        public static string GetString(string key)
        {
            return strings.GetString(key, culture()) ?? key;
        }

        /// <summary>
        /// Called before InitializeComponent, so the form's resources load in that language.
        /// </summary>
        public static void SetLanguage(Form form)
        {
            Thread.CurrentThread.CurrentUICulture = culture();
        }
    }
}
