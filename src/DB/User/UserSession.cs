/*
 * Keeps the logged-in user, their log and shift ids, and the shop settings in static fields that
 * every screen reads. setUser stores the user, updateSettings replaces most settings in one call,
 * and the getters turn stored 0/1 flags into booleans.
 */
using System.IO;
using System.Windows.Forms;

namespace PosFastFood.DB.User
{
    /// <summary>
    /// The logged-in user, the open log and shift, and the shop's settings row.
    /// </summary>
    class UserSession
    {
        public static int id;
        public static string name = "";
        public static int type;
        public static int logId;
        public static int shiftId;

        public static string logo = "";
        public static string shopName = "";
        public static string phone1 = "";
        public static string phone2 = "";
        public static string printerName = "";
        public static double service;
        public static double tax;
        public static string message = "";
        public static string footerText = "";
        public static string qrcode = "";
        /// <summary>
        /// The default of 1 is the value for which LoginScreen opens PosScreen instead of the
        /// barcode screen.
        /// </summary>
        public static int service_type = 1;
        public static int allow_store;
        public static int allow_barcode;
        public static int allow_wholesale_price;
        public static int allow_expire_date;

        /// <summary>
        /// type arrives as text. A non-numeric value throws FormatException after id and name have
        /// already been set.
        /// </summary>
        public static void setUser(int id, string name, string type)
        {
            UserSession.id = id;
            UserSession.name = name;
            UserSession.type = int.Parse(type);
        }

        /// <summary>
        /// Any positive id counts as logged in. The default of 0 means no one is.
        /// </summary>
        public static bool isLoggin()
        {
            return id > 0;
        }

        /// <summary>
        /// footerText and qrcode are not parameters, so this call leaves them unchanged.
        /// </summary>
        public static void updateSettings(string shopName, string logo, string phone1, string phone2, string printerName,
            double service, double tax, string message, int allowStore, int allowBarcode, int allowWholesalePrice,
            int allowExpireDate, int serviceType)
        {
            UserSession.shopName = shopName;
            UserSession.logo = logo;
            UserSession.phone1 = phone1;
            UserSession.phone2 = phone2;
            UserSession.printerName = printerName;
            UserSession.service = service;
            UserSession.tax = tax;
            UserSession.message = message;
            allow_store = allowStore;
            allow_barcode = allowBarcode;
            allow_wholesale_price = allowWholesalePrice;
            allow_expire_date = allowExpireDate;
            service_type = serviceType;
        }

        public static string getLogo()
        {
            return previewImage(logo);
        }

        /// <summary>
        /// A stored image name is looked up in the images folder beside the program; a full path
        /// stays as it is. No name gives an empty path.
        /// </summary>
        public static string previewImage(string file)
        {
            // Null and empty both give an empty path, which callers can test for.
            if (string.IsNullOrEmpty(file))
            {
                return "";
            }
            // Example: logo.png becomes StartupPath\images\logo.png.
            return Path.Combine(Application.StartupPath, "images", file);
        }

        public static bool isAllowStore()
        {
            // Only the value 1 counts as allowed; any other number means off.
            return allow_store == 1;
        }

        public static bool isAllowWholeSalePrice()
        {
            return allow_wholesale_price == 1;
        }
    }
}
