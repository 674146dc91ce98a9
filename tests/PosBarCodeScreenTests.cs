/*
 * Drives the barcode sale screen. A product is scanned by typing its barcode and pressing Enter,
 * and a sale is paid through the amount dialog. Line quantities can change, and other screens open
 * behind the supervisor password. Settings select service type 2 with stock tracking, and each
 * test casts the login result to this screen. The sale test follows one order through the total,
 * the change, the saved rows, the stock and the printed text.
 */
using PosFastFood.Base;
using PosFastFood.Screens.dialog;
using PosFastFood.Screens.pos.barcode;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace PosFastFood.Tests
{
    public class PosBarCodeScreenTests
    {
        public PosBarCodeScreenTests()
        {
            Db.Reset();
            Db.Exec("update settings set service_type = 2, store = 1;" +
                " insert into users (name, password, type) values ('admin', '1234', 1), ('sup', '99', 5);" +
                " insert into products (name, price, qty, product_store_type, barcode) values ('Shirt', 50, 10, 2, '5901234123457'), ('Socks', 30, 5, 2, '222')");
        }

        /// <summary>
        /// Types the barcode, then sends a carriage return to the key-press handler to add the
        /// product.
        /// </summary>
        static void Scan(PosBarCodeScreen pos, string barcode)
        {
            Ui.Type(pos, "tb_barcode", barcode);
            Ui.Call(pos, "tb_barcode_KeyPress", null, new KeyPressEventArgs('\r'));
        }

        [Fact]
        public void ScannedProductsArePaidWithChangeThenSavedPrintedAndTakenOffTheStock()
        {
            var pos = (PosBarCodeScreen)Db.Login();
            Scan(pos, "5901234123457");
            Scan(pos, "222");
            Scan(pos, "5901234123457");
            // Two Shirts at 50 and one pair of Socks at 30: 50 + 30 + 50 = 130.
            Assert.Equal("130", Ui.Text(pos, "lbl_total"));

            string change = "";
            // Paying opens the amount dialog. 200 handed over against 130 leaves 70, read from the
            // change label before confirming.
            string printed = Pdf.Printed(() => Ui.Shown(() => Ui.Click(pos, "btn_pay_Click"), amount =>
            {
                Ui.Type(amount, "tb_delivered", "200");
                change = Ui.Text(amount, "lbl_change");
                Ui.Click(amount, "btn_confirm_Click");
            }));
            Assert.Equal("70", change);

            Assert.Equal("1 130", Db.Scalar("select concat(order_type, ' ', total) from orders"));
            Assert.Equal("3", Db.Scalar("select sum(qty) from order_products"));
            // Stock falls for Shirt from 10 to 8 and for Socks from 5 to 4, and the cart is empty
            // after saving.
            Assert.Equal("8 4", Db.Scalar("select group_concat(qty order by id separator ' ') from products"));
            Assert.Contains("130", printed);
            Assert.Empty(Ui.Rows(pos, "gv_cart"));

            // Once a printer named Front is listed, paying shows the amount dialog and then the
            // printer message. The order count of 2 shows the order was still saved.
            Db.Exec("insert into printers (name, type) values ('Front', 1)");
            Scan(pos, "222");
            Assert.Equal(new[] { "DialogAmount", "الطابعة غير موجودة: Front" },
                Ui.Shown(() => Ui.Click(pos, "btn_pay_Click"), amount => Ui.Click(amount, "btn_confirm_Click")));
            Assert.Equal("2", Db.Scalar("select count(*) from orders"));
        }

        [Fact]
        public void AnUnknownBarcodeAddsNothing()
        {
            var pos = (PosBarCodeScreen)Db.Login();
            Assert.Equal(new[] { "الباركود غير موجود" }, Ui.Shown(() => Scan(pos, "999")));
            Assert.Empty(Ui.Rows(pos, "gv_cart"));
        }

        [Fact]
        public void LinesChangeQuantityAndGo()
        {
            var pos = (PosBarCodeScreen)Db.Login();
            Scan(pos, "222");
            // Plus is refused with no line selected. After row 0 is selected, Socks goes to 2 × 30
            // = 60, and two minus clicks take it from 2 to 1 to 0, which removes the line.
            Assert.Equal(new[] { "من فضلك قم باختيار الصنف" }, Ui.Shown(() => Ui.Click(pos, "btn_plus_Click")));
            Ui.Call(pos, "gv_cart_CellMouseClick", null, new DataGridViewCellMouseEventArgs(0, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            Ui.Click(pos, "btn_plus_Click");
            Assert.Equal("60", Ui.Text(pos, "lbl_total"));
            Ui.Click(pos, "btn_minus_Click");
            Ui.Click(pos, "btn_minus_Click");
            Assert.Empty(Ui.Rows(pos, "gv_cart"));
        }

        [Fact]
        public void TheSupervisorPasswordOpensWhatTheScreenAskedFor()
        {
            var pos = (PosBarCodeScreen)Db.Login();
            // Each pair is a button and the screen it should open after the password.
            var screens = new[] { ("btn_wholesale_Click", "ReportProductStore"), ("btn_workers_Click", "WorkersScreen"),
                ("btn_suppliers_Click", "SuppliersScreen"), ("btn_shift_Click", "ShiftSummaryScreen") };
            foreach (var (button, screen) in screens)
            {
                var answered = new List<string>();
                // Every shown form is recorded. The password dialog is answered with '99'; the
                // target screen is only recorded.
                Ui.Shown(() => Ui.Click(pos, button), shown =>
                {
                    answered.Add(shown.GetType().Name);
                    if (shown is DialogPassword)
                    {
                        Ui.Type(shown, "tb_password", "99");
                        Ui.Click(shown, "btn_save_Click");
                    }
                });
                // the screen opened stays open until it is answered
                Assert.Equal(new[] { "DialogPassword", screen }, answered);
            }
        }
    }
}
