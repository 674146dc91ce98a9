/*
 * Holds the shared numeric codes for order types, order statuses, product stock modes, tables,
 * printers, user roles and loans, plus a few setting keys, and turns codes into display text. Most
 * lookups pass a fixed key to LanguageHelper.GetString, so the text follows the chosen language.
 * The table-status and printer lookups return fixed Arabic text instead. Several groups reuse the
 * same numbers, so a code only has meaning together with its group.
 */
using System.Text;

namespace PosFastFood.Base
{
   class Constants
    {


        public static int ORDER_TYPE_TAKE_AWAY = 1;
        public static int ORDER_TYPE_DELIVERY = 2;
        public static int ORDER_TYPE_TABLE = 3;
        public static int ORDER_TYPE_PAY_LATER = 4;
      

       public static int ORDER_STATUS_CREATE = 1;
        public static int ORDER_STATUS_DELIVERY = 2;
        public static int ORDER_STATUS_FINISH = 3;
        public static int ORDER_STATUS_CANCEL = 4;
        public static int ORDER_STATUS_PAY_LATER = 5;

        public static int PRODUCT_STORE_NOT_DEPEND = 1;
        public static int PRODUCT_STORE_QTY = 2;
        public static int PRODUCT_STORE_DEPEND = 3;

        public static string FORMAT_DATE = "yyyy-MM-dd";
        public static string SHIFT_SUMMARY = "shift_summary";
        public static string PASSWORD = "password";
        public static string CLOSE_SHIFT = "close_shift";
        public static string WORKERS = "workers";
        public static string SUPPLIERS = "suppliers";
        public static string PROFIT = "profit";
        public static string WHOLE_SALE_PRICE = "whole_sale_price";

        public const string LANGUAGE_AR = "ar";


        public static int TABLE_STATUS_OPEN = 1;
        public static int TABLE_STATUS_BUSY = 2;
        public static int TABLE_STATUS_RESERVED = 3;


        /// <summary>
        /// Maps an order type code to its translated label. Pay-later orders use the "deposit" key,
        /// and an unknown code returns an empty string instead of throwing.
        /// </summary>
        public static string getOrderType(int type)
        {
            if(type == ORDER_TYPE_TAKE_AWAY)
            {
                return helper.language.LanguageHelper.GetString("take_away");
            }else if(type == ORDER_TYPE_DELIVERY)
            {
                return helper.language.LanguageHelper.GetString("delivery");

            }
            else if(type == ORDER_TYPE_TABLE)
            {
                return helper.language.LanguageHelper.GetString("tables");
            }
            else if(type == ORDER_TYPE_PAY_LATER)
            {
                return helper.language.LanguageHelper.GetString("deposit");
            }
            return "";
        }
        /// <summary>
        /// Translates a status code the same way: pay-later also uses the "deposit" key, and
        /// unknown codes give an empty string.
        /// </summary>
        public static string getOrderStatus(int status)
        {
            if (status == ORDER_STATUS_CREATE)
            {
                return helper.language.LanguageHelper.GetString("create");
            }
            else if (status == ORDER_STATUS_DELIVERY)
            {
                return helper.language.LanguageHelper.GetString("finished");

            }
            else if (status == ORDER_STATUS_FINISH)
            {
                return helper.language.LanguageHelper.GetString("finished");
            }
            else if(status == ORDER_STATUS_CANCEL)
            {
                return helper.language.LanguageHelper.GetString("canceled");
            }
            else if (status == ORDER_STATUS_PAY_LATER)
            {
                return helper.language.LanguageHelper.GetString("deposit");
            }

            return "";
        }


        /// <summary>
        /// Only code 1 gets the take-away restaurant label; every other value, including 0 or a
        /// negative number, falls through to the clothes label.
        /// </summary>
        public static string getServiceType(int service_type)
        {
            if(service_type == 1)
            {
                return helper.language.LanguageHelper.GetString("take_away_resturant");
            }

            return helper.language.LanguageHelper.GetString("clothes");
        }

        /// <summary>
        /// Any code other than open or busy gets the third text, not only the reserved code.
        /// </summary>
        public static string getTableStatusText(int table_status)
        {
            
            if(table_status == TABLE_STATUS_OPEN)
            {
                return "متاحة";
            } else if(table_status == TABLE_STATUS_BUSY)
            {
                return "مشغولة";
            }
            return "محجوزة";
        }


        /// <summary>
        /// getPrinterType labels only the first two codes, so PRINTER_KITCHEN_AND_ORDERS (3) and
        /// any other value give an empty string.
        /// </summary>
        public static int PRINTER_ORDERS = 1;
        public static int PRINTER_KITCHEN = 2;
        public static int PRINTER_KITCHEN_AND_ORDERS = 3;


        public static string getPrinterType(int type)
        {
            if(type == PRINTER_ORDERS)
            {
                return "طلبات";
            } else if(type == PRINTER_KITCHEN)
            {
                return "مطبخ";
            }

            return "";
        }




        /// <summary>
        /// Code 1 is labelled goods; any other value is labelled external.
        /// </summary>
        public static string getExpensesType(int type)
        {

            if (type == 1)
            {
                return helper.language.LanguageHelper.GetString("goods");
            }
            else
            {
                return helper.language.LanguageHelper.GetString("external");
            }
        }


        /// <summary>
        /// Read once, when the class is first initialized, so later changes to the language or
        /// currency settings do not show here until the application restarts.
        /// </summary>
        public static string LANGUAGE = Properties.Settings.Default.language;

        public static string CURRENCY = Properties.Settings.Default.currency;


        /// <summary>
        /// These update and cancel codes reuse the values 1 and 2 of the order type codes, so the
        /// two groups must not be compared with each other.
        /// </summary>
        public static int ORDER_TYPE_UPDATE = 1;
        public static int ORDER_TYPE_CANCEL = 2;


        /// <summary>
        /// Only LOAN_TYPE (1) is labelled as a borrow; every other value is shown as a discount.
        /// </summary>
        public static string getWorkerLoan(int type)
        {
            if (type == LOAN_TYPE)
            {
                return helper.language.LanguageHelper.GetString("borrow");
            }
            else
            {
                return helper.language.LanguageHelper.GetString("discount");
            }
        }





        public static int USER_TYPE_ADMIN = 1;
        public static int USER_TYPE_CASHIER = 2;
        public static int USER_TYPE_TABLE = 3;
        public static int USER_TYPE_DELIVERY = 4;
        public static int USER_TYPE_SUPERVISOR = 5;

        public static int LOAN_TYPE = 1;

    }
}
