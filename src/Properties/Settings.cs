/*
 * Exposes the program's configuration through one shared instance, Default. language and
 * connection are application-scoped and read-only. currency, isonline, expire and demo are
 * user-scoped and can be set at run time. Each getter casts the stored value, and
 * DefaultSettingValue supplies it when the config file has none.
 */
namespace PosFastFood.Properties
{
    /// <summary>
    /// The program's settings; their values come from App.config (PosFastFood.exe.config).
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that access from several threads is locked.
        /// DBConnection reads connection here for each command.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("ar")]
        public string language
        {
            get { return (string)this["language"]; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("ج.م")]
        public string currency
        {
            get { return (string)this["currency"]; }
            set { this["currency"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool isonline
        {
            get { return (bool)this["isonline"]; }
            set { this["isonline"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string expire
        {
            get { return (string)this["expire"]; }
            set { this["expire"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool demo
        {
            get { return (bool)this["demo"]; }
            set { this["demo"] = value; }
        }

        /// <summary>
        /// The default points to a MySQL server on the local machine at port 3306. DBConnection
        /// opens a new connection with this string for each command.
        /// </summary>
        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("server=127.0.0.1;port=3306;database=pos;uid=pos;pwd=pos;charset=utf8mb4;SslMode=None")]
        public string connection
        {
            get { return (string)this["connection"]; }
        }
    }
}
