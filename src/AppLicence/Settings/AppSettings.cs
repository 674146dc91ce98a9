/*
 * Reads and writes the persisted settings for online mode, expiry timestamp, demo flag and
 * language. Every setter calls Save right away, so each change is stored on its own. All instances
 * read the same default settings object, so a value set through one instance is seen by any other.
 */
using PosFastFood.Properties;

namespace PosFastFood.AppLicence.Settings
{
    class AppSettings
    {
        public bool isOnline()
        {
            return Properties.Settings.Default.isonline;
        }
        public static string getLanguage()
        {
            return Properties.Settings.Default.language;
        }
        public void setOnline(bool isOnline)
        {
         
            Properties.Settings.Default.isonline = isOnline;
            Properties.Settings.Default.Save();
        }

        public void setExpire(string timeStamp)
        {
 
            Properties.Settings.Default.expire = timeStamp;
            Properties.Settings.Default.Save();
        }

        public string getExpire()
        {
            return Properties.Settings.Default.expire;
        }


        public void setDemo(string isDemo)
        {
            // Only the exact, case-sensitive string "true" turns demo mode on; "True", null or any
            // other text stores false.
            if(isDemo == "true")
            {
                Properties.Settings.Default.demo = true;
            }
            else
            {
                Properties.Settings.Default.demo = false;
            }
            Properties.Settings.Default.Save();
        }

        public bool getDemo()
        {
            return Properties.Settings.Default.demo;
        }
    }
}
