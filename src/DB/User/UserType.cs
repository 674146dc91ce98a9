/*
 * Maps the user type numbers from Constants to Arabic display names and gives an empty string for
 * any unknown number. ADMIN and SUPERVISOR copy two of those constants as static fields.
 */
using PosFastFood.Base;

namespace PosFastFood.DB.User
{
    class UserType
    {
        public static int ADMIN = Constants.USER_TYPE_ADMIN;
        public static int SUPERVISOR = Constants.USER_TYPE_SUPERVISOR;

        public static string getType(int type)
        {
            if (type == Constants.USER_TYPE_ADMIN)
            {
                return "مدير";
            }
            else if (type == Constants.USER_TYPE_CASHIER)
            {
                return "كاشير";
            }
            else if (type == Constants.USER_TYPE_TABLE)
            {
                return "طاولات";
            }
            else if (type == Constants.USER_TYPE_DELIVERY)
            {
                return "دليفرى";
            }
            else if (type == Constants.USER_TYPE_SUPERVISOR)
            {
                return "مشرف";
            }
            return "";
        }
    }
}
