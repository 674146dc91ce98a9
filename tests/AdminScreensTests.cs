/*
 * Each test resets the database and logs in, then drives one admin screen through its handlers. It
 * checks what was saved in the database, or on another screen that reads it. The areas covered are
 * users, categories, discounts, settings with printers, and which buttons a logged-in user sees.
 */
using PosFastFood.printing.order;
using PosFastFood.DB.Order;
using PosFastFood.Screens.admin;
using PosFastFood.Screens.pos;
using PosFastFood.Screens.pos.barcode;
using PosFastFood.Screens.pos.tables;
using PosFastFood.Screens.products;
using System.Windows.Forms;
using System.Linq;
using Xunit;

namespace PosFastFood.Tests
{
    public class AdminScreensTests
    {
        public AdminScreensTests()
        {
            Db.Reset();
            Db.Login();
        }

        /// <summary>
        /// Simulates a left click on the given gv_items row, so later buttons act on it.
        /// </summary>
        static void Row(Form screen, int index)
        {
            Ui.Call(screen, "gv_items_CellMouseClick", null, new DataGridViewCellMouseEventArgs(0, index, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
        }

        [Fact]
        public void UsersOfEachTypeAreAddedAndServeWhereTheyAreNeeded()
        {
            var screen = new UsersScreen();
            // Each name becomes a user with password name + "1" and the given cb_type index.
            foreach (var (name, type) in new[] { ("sup", 4), ("cash", 1), ("Ali", 3), ("waiter", 2), ("gone", 1) })
            {
                Ui.Type(screen, "tb_name", name);
                Ui.Type(screen, "tb_password", name + "1");
                Ui.Get<ComboBox>(screen, "cb_type").SelectedIndex = type;
                Ui.Shown(() => Ui.Click(screen, "btn_add_Click"));
            }
            // Six rows appear: one user present before the adds, then the five in order. The type
            // label follows the chosen index, so both index-1 users share one label.
            Assert.Equal(new[] { "مدير", "مشرف", "كاشير", "دليفرى", "طاولات", "كاشير" }, Ui.Rows(screen, "gv_items").ConvertAll(r => r[2]));
            // Row 5 is "gone", the last user added.
            Row(screen, 5);
            Assert.Equal(new[] { "تم الحذف بنجاح" }, Ui.Shown(() => Ui.Click(screen, "btn_delete_Click")));
            Assert.Equal(5, Ui.Rows(screen, "gv_items").Count);
            // Row 1 is "sup", added with index 4; once its password is 99, checkAdminOrSupervisor
            // accepts 99.
            Row(screen, 1);
            Ui.Type(screen, "tb_password", "99");
            Ui.Shown(() => Ui.Click(screen, "btn_update_Click"));

            Assert.True(new PosFastFood.DB.AuthService().checkAdminOrSupervisor("99"));
            // The delivery list holds an empty entry, then only Ali, the one user added with index
            // 3.
            Assert.Equal(new[] { "", "Ali" }, Ui.Get<ComboBox>(new PosScreen(), "cb_delivery").Items.Cast<object>().Select(i => i.ToString()).ToArray());
            Assert.IsType<PosTableListScreen>(Db.Login("waiter", "waiter1"));
        }

        [Fact]
        public void ACategoryIsOfferedByTheProductsScreen()
        {
            var screen = new CategoriesScreen();
            Ui.Type(screen, "tb_name", "Drinks");
            Ui.Shown(() => Ui.Click(screen, "btn_add_Click"));
            Row(screen, 0);
            Ui.Type(screen, "tb_name", "Cold drinks");
            Ui.Shown(() => Ui.Click(screen, "btn_update_Click"));
            Assert.Equal("Cold drinks", Ui.Get<ComboBox>(new AddProductScreen(), "cb_category").Items[0]);
        }

        [Fact]
        public void ADiscountIsOfferedByTheSaleScreenAndItsAmountMustBeANumber()
        {
            var screen = new DiscountsScreen();
            Ui.Type(screen, "tb_name", "Students");
            Ui.Type(screen, "tb_amount", "ten");
            Assert.Equal(new[] { "من فضلك قم بادخال العدد بشكل سليم" }, Ui.Shown(() => Ui.Click(screen, "btn_add_Click")));
            Ui.Type(screen, "tb_amount", "10");
            Ui.Shown(() => Ui.Click(screen, "btn_add_Click"));
            // A saved discount appears as its name and amount with a percent sign.
            Assert.Equal("Students 10%", Ui.Get<ComboBox>(new PosScreen(), "cb_discount").Items[1]);
        }

        [Fact]
        public void SettingsSwitchTheShopTypeAndAddAPrinterForTheNextReceipt()
        {
            var screen = new SettingsScreen();
            Ui.Type(screen, "tb_name", "Corner shop");
            Ui.Type(screen, "tb_tax", "14");
            Ui.Get<ComboBox>(screen, "cb_service_type").SelectedIndex = 1;
            Ui.Type(screen, "tb_printer", "Front");
            Ui.Click(screen, "btn_add_printer_Click");
            Assert.Equal(new[] { "تم الحفظ بنجاح" }, Ui.Shown(() => Ui.Click(screen, "btn_save_Click")));
            // Index 1 of cb_service_type is stored as service_type 2.
            Assert.Equal("Corner shop 14 2 1", Db.Scalar("select concat_ws(' ', name, tax, service_type, shift_id) from settings"));

            Assert.IsType<PosBarCodeScreen>(Db.Login());
            // The message names Front, so printing looks for the printer added above; it is not
            // installed, and print stops there.
            Assert.Equal(new[] { "الطابعة غير موجودة: Front" }, Ui.Shown(() => OrderPrinter.print(new Order())));
        }

        [Fact]
        public void OnlyAnAdminSeesTheAdminScreens()
        {
            Assert.True(((Form)Db.Login()).Controls.ContainsKey("btn_users"));
            // A user inserted directly with type 2 gets a login form with neither the users nor
            // the settings button.
            Db.Exec("insert into users (name, password, type) values ('cash', '2', 2)");
            var cashier = (Form)Db.Login("cash", "2");
            Assert.False(cashier.Controls.ContainsKey("btn_users"));
            Assert.False(cashier.Controls.ContainsKey("btn_settings"));
        }
    }
}
