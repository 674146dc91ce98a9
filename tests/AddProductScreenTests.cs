/*
 * Each test starts from a reset database with settings changed, an admin user and two categories,
 * then logs in. The tests fill AddProductScreen through the Ui helpers and click its handlers.
 * They then check the saved row, the grid, the barcode text, label printing, and other screens
 * that read the product.
 */
using PosFastFood.barcode;
using PosFastFood.Screens.dialog;
using PosFastFood.Screens.pos.barcode;
using PosFastFood.Screens.products;
using PosFastFood.Screens.reportProductStore;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace PosFastFood.Tests
{
    public class AddProductScreenTests
    {
        public AddProductScreenTests()
        {
            Db.Reset();
            Db.Exec("update settings set service_type = 2, wholesale = 1;" +
                " insert into users (name, password, type) values ('admin', '1234', 1);" +
                " insert into categories (name) values ('Drinks'), ('Food')");
            Db.Login();
        }

        /// <summary>
        /// Fills every field, picks the second category and store type, and clicks add inside
        /// Ui.Shown, which the tests use to catch shown messages.
        /// </summary>
        static AddProductScreen Added(string name = "Juice", string price = "12.5")
        {
            var screen = new AddProductScreen();
            Ui.Type(screen, "tb_name", name);
            Ui.Type(screen, "tb_price", price);
            Ui.Type(screen, "tb_wholesale_price", "8");
            Ui.Get<ComboBox>(screen, "cb_category").SelectedIndex = 1;
            Ui.Get<ComboBox>(screen, "cb_store_type").SelectedIndex = 1;
            Ui.Type(screen, "tb_qty", "30");
            // Twelve digits go in, and the saved barcode gains the EAN-13 check digit. Odd places
            // give 5+0+2+4+2+4 = 17 and even places (9+1+3+1+3+5) × 3 = 66. The total is 83, so
            // the digit is 90 − 83 = 7.
            Ui.Type(screen, "tb_barcode", "590123412345");
            Ui.Shown(() => Ui.Click(screen, "btn_add_Click"));
            return screen;
        }

        [Fact]
        public void AProductGetsItsEan13BarcodeSellsByItAndShowsInTheStore()
        {
            var screen = Added();
            Assert.Equal("Juice 12.5 8 2 2 30 5901234123457", Db.Scalar("select concat_ws(' ', name, price, wholesale_price, category_id, product_store_type, qty, barcode) from products"));
            // GetRange(1, 6) skips the first cell; the category shows by name, not id.
            Assert.Equal(new[] { "Juice", "12.5", "8", "Food", "30", "5901234123457" }, Ui.Rows(screen, "gv_products")[0].GetRange(1, 6));

            var pos = new PosBarCodeScreen();
            Ui.Type(pos, "tb_barcode", "5901234123457");
            // A '\r' key press, the Enter key, sends the typed barcode to the cart.
            Ui.Call(pos, "tb_barcode_KeyPress", null, new KeyPressEventArgs('\r'));
            Assert.Equal("Juice", Ui.Rows(pos, "gv_cart")[0][0]);

            var store = new ReportProductStore();
            Ui.Type(store, "tb_search", "5901234123457");
            Assert.Equal("30", Ui.Text(store, "tb_store"));
        }

        [Fact]
        public void TheBarcodeTextTakesTheParitySetsOfItsFirstDigit()
        {
            // Codes with different first digits are expected to give differently built texts.
            Assert.Equal("4AKGDSL*dddjdb+", EAN13Class.EAN13("400638133393"));
            Assert.Equal("7AKAKAK*aaaaad+", EAN13Class.EAN13("700000000000"));
        }

        [Fact]
        public void AProductIsUpdatedAndDeleted()
        {
            var screen = Added();
            Ui.Call(screen, "gv_products_CellMouseClick", null, new DataGridViewCellMouseEventArgs(0, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            Ui.Type(screen, "tb_price", "14");
            Ui.Get<ComboBox>(screen, "cb_category").SelectedIndex = 0;
            Assert.Equal(new[] { "تم التعديل بنجاح" }, Ui.Shown(() => Ui.Click(screen, "btn_update_Click")));
            Assert.Equal("14 1 5901234123457", Db.Scalar("select concat_ws(' ', price, category_id, barcode) from products"));

            Ui.Call(screen, "gv_products_CellMouseClick", null, new DataGridViewCellMouseEventArgs(0, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            Ui.Shown(() => Ui.Click(screen, "btn_delete_Click"));
            Assert.Empty(Ui.Rows(screen, "gv_products"));
            // Deleting empties the grid but keeps the product row, with active set to 0.
            Assert.Equal("0", Db.Scalar("select active from products"));
        }

        [Fact]
        public void APriceThatIsNotANumberIsRefused()
        {
            var screen = new AddProductScreen();
            Ui.Type(screen, "tb_name", "Juice");
            Ui.Type(screen, "tb_price", "cheap");
            Assert.Equal(new[] { "من فضلك قم بادخال العدد بشكل سليم" }, Ui.Shown(() => Ui.Click(screen, "btn_add_Click")));
            // A non-numeric price is refused before any row is written.
            Assert.Equal("0", Db.Scalar("select count(*) from products"));
        }

        [Fact]
        public void TheCopiesCountReachesThePrintedLabels()
        {
            var screen = Added();
            Ui.Call(screen, "gv_products_CellMouseClick", null, new DataGridViewCellMouseEventArgs(0, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            // The dialog's copies count is set to 3, so the printed output must hold the barcode
            // and the name three times each.
            string printed = Pdf.Printed(() => Ui.Shown(() => Ui.Click(screen, "btn_print_labels_Click"), dialog =>
            {
                Ui.Type(dialog, "tb_copies", "3");
                Ui.Click(dialog, "btn_save_Click");
            }));
            Assert.Equal(3, Regex.Matches(printed, "5901234123457").Count);
            Assert.Equal(3, Regex.Matches(printed, "Juice").Count);

            // Check digit 8 instead of 7 is not EAN-13: the update goes through, but label
            // printing is refused with a message.
            Ui.Type(screen, "tb_barcode", "5901234123458");
            Ui.Shown(() => Ui.Click(screen, "btn_update_Click"));
            Assert.Equal(new[] { "الباركود ليس EAN-13" }, Ui.Shown(() => Ui.Click(screen, "btn_print_labels_Click")));
        }
    }
}
