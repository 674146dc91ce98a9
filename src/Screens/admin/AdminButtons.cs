/*
 * Places five buttons at x, x+140 and so on up to x+560 on one y, so their default width of 130
 * leaves 10-pixel gaps. Each click creates a new screen and shows it modally, so the main form
 * waits until it closes.
 */
using PosFastFood.Base;
using PosFastFood.DB.User;
using PosFastFood.Screens.reports;
using System.Windows.Forms;

namespace PosFastFood.Screens.admin
{
    /// <summary>
    /// The admin screens' buttons on a main screen, in one row; only an admin gets them.
    /// </summary>
    static class AdminButtons
    {
        public static void add(Form form, int x, int y)
        {
            // For any other user type the method returns before adding a control.
            if (UserSession.type != Constants.USER_TYPE_ADMIN)
            {
                return;
            }
            FormBuilder.button(form, "btn_users", "المستخدمين", x, y, (sender, e) => new UsersScreen().ShowDialog());
            FormBuilder.button(form, "btn_categories", "الاقسام", x + 140, y, (sender, e) => new CategoriesScreen().ShowDialog());
            FormBuilder.button(form, "btn_discounts", "الخصومات", x + 280, y, (sender, e) => new DiscountsScreen().ShowDialog());
            FormBuilder.button(form, "btn_settings", "الاعدادات", x + 420, y, (sender, e) => new SettingsScreen().ShowDialog());
            FormBuilder.button(form, "btn_reports", "التقارير", x + 560, y, (sender, e) => new ReportsScreen().ShowDialog());
        }
    }
}
