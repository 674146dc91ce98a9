/*
 * Runs the main sale screen from login to saved order for take-away, delivery and pay-later sales,
 * then checks the discount, tax and stock rules. Products go into the cart by clicking rows of the
 * products grid: Burger at row 0 for 55 and Cola at row 1 for 10. Customers are picked through a
 * separate customers screen. Each test reads the saved orders and order_products rows back as one
 * joined string.
 */
using PosFastFood.DB.User;
using PosFastFood.Screens;
using PosFastFood.Screens.dialog;
using PosFastFood.Screens.notes.add;
using PosFastFood.Screens.pos;
using System.Windows.Forms;
using Xunit;

namespace PosFastFood.Tests
{
    public class PosScreenTests
    {
        public PosScreenTests()
        {
            Db.Reset();
            Db.Exec("insert into products (name, price, wholesale_price, qty, product_store_type) values ('Burger', 55, 30, 10, 2), ('Cola', 10, 6, 50, 1);" +
                " insert into users (name, password, type) values ('admin', '1234', 1), ('Ali', '1', 4);" +
                " insert into customers (name, phone, shipping, street) values ('Sara', '0100', 20, 'Nile'), ('Omar', '0111', 5, 'Tahrir')");
        }

        static DataGridViewCellMouseEventArgs Row(int index)
        {
            return new DataGridViewCellMouseEventArgs(0, index, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        /// <summary>
        /// Clicks each given product row in turn; a repeated row adds the same product again.
        /// </summary>
        static void Add(PosScreen pos, params int[] rows)
        {
            foreach (int row in rows)
            {
                Ui.Call(pos, "gv_products_CellMouseClick", null, Row(row));
            }
        }

        /// <summary>
        /// No sale screen is passed in. The saved customer_id below shows the pick reaches the sale
        /// screen opened by login.
        /// </summary>
        static void PickCustomer(string phone)
        {
            var customers = new CustomersScreen();
            Ui.Search(customers, phone);
            Ui.Click(customers, "btn_search_Click");
            Ui.Call(customers, "gv_customers_CellMouseClick", null, Row(0));
            Ui.Click(customers, "btn_submit_Click");
        }

        [Fact]
        public void ATakeAwayOrderOfTwoProductsSavesAndPrints()
        {
            var pos = (PosScreen)Db.Login();
            Add(pos, 0, 0, 1);
            string printed = Pdf.Printed(() => Ui.Click(pos, "btn_save_Click"));
            // Burger twice and Cola once give 2 × 55 + 10 = 120. The order is saved as type 1,
            // status 3, shift order number 1, and the two Burger clicks become one line of
            // quantity 2.
            Assert.Equal("1 3 120 120 1", Db.Scalar("select concat(order_type, ' ', order_status, ' ', sub_total, ' ', total, ' ', shift_order_no) from orders"));
            Assert.Equal("1:2:55,2:1:10", Db.Scalar("select group_concat(product_id, ':', qty, ':', product_price order by id) from order_products"));
            Assert.Contains("120", printed);
            Assert.Empty(Ui.Rows(pos, "gv_cart"));

            // Fries, added at 20 through the products button, becomes the third row of the sale
            // grid and can be sold at once.
            Assert.Contains("AddProductScreen", Ui.Shown(() => Ui.Click(pos, "btn_products_Click"), products =>
            {
                Ui.Type(products, "tb_name", "Fries");
                Ui.Type(products, "tb_price", "20");
                Ui.Click(products, "btn_add_Click");
            }));
            Assert.Equal(new[] { "Burger", "Cola", "Fries" }, Ui.Rows(pos, "gv_products").ConvertAll(row => row[1]));
            Add(pos, 2);
            Assert.Equal("Fries", Ui.Rows(pos, "gv_cart")[0][0]);
        }

        [Fact]
        public void ADeliveryOrderKeepsItsCustomerDeliveryPersonShippingAndNote()
        {
            var pos = (PosScreen)Db.Login();
            Add(pos, 0);
            Ui.Click(pos, "btn_delivery_Click");
            PickCustomer("0100");
            Ui.Get<ComboBox>(pos, "cb_delivery").SelectedIndex = 1;
            var shipping = new DialogShipping();
            // The customer's shipping of 20 is offered and replaced by 15, so the total is 55 + 15
            // = 70.
            shipping.setShipping(pos, 20);
            Ui.Type(shipping, "tb_shipping", "15");
            Ui.Click(shipping, "btn_save_Click");
            // The note goes to the selected cart line and is saved in order_products.notes.
            Ui.Call(pos, "gv_cart_CellMouseClick", null, Row(0));
            var note = new AddNoteForOrderScreen(pos);
            Ui.Type(note, "tb_note", "no onion");
            Ui.Click(note, "btn_add_note_Click");
            Assert.Equal("70", Ui.Text(pos, "lbl_total"));

            Ui.Click(pos, "btn_save_Click");
            string delivery = Db.Scalar("select id from users where name = 'Ali'");
            string customer = Db.Scalar("select id from customers where phone = '0100'");
            // Type 2, status 2, Sara, Ali, shipping 15 and total 70 are all kept.
            Assert.Equal("2 2 " + customer + " " + delivery + " 15 70", Db.Scalar("select concat(order_type, ' ', order_status, ' ', customer_id, ' ', delivery_id, ' ', shipping, ' ', total) from orders"));
            Assert.Equal("no onion", Db.Scalar("select notes from order_products"));
        }

        [Fact]
        public void APayLaterOrderRecordsItsDeposit()
        {
            var pos = (PosScreen)Db.Login();
            Add(pos, 0, 0);
            Ui.Click(pos, "btn_pay_later_Click");
            // Omar's shipping of 5 is included: 2 × 55 + 5 = 115, saved as type 4, status 5.
            PickCustomer("0111");
            var deposit = new DialogPayLaterCollect(pos);
            Ui.Type(deposit, "tb_collect", "40");
            Ui.Click(deposit, "btn_confirm_Click");
            Ui.Click(pos, "btn_save_Click");
            Assert.Equal("4 5 115", Db.Scalar("select concat(order_type, ' ', order_status, ' ', total) from orders"));
            // The 40 deposit is stored against the new order's id.
            Assert.Equal(Db.Scalar("select id from orders") + " 40", Db.Scalar("select concat(order_id, ' ', cost) from pay_later_invoice_collect"));
        }

        [Fact]
        public void ADeliveryOrderWithoutACustomerIsRefused()
        {
            var pos = (PosScreen)Db.Login();
            Add(pos, 0);
            Ui.Click(pos, "btn_delivery_Click");
            // A delivery sale needs a customer. Saving is refused, nothing is written, and the
            // cart keeps its one line.
            Assert.Equal(new[] { "من فضلك قم باختيار العميل" }, Ui.Shown(() => Ui.Click(pos, "btn_save_Click")));
            Assert.Equal("0", Db.Scalar("select count(*) from orders"));
            Assert.Single(Ui.Rows(pos, "gv_cart"));
        }

        [Fact]
        public void DiscountAndTaxFollowTheSettingsAndStockFollowsQuantityTrackedProducts()
        {
            Db.Exec("update settings set store = 1, tax = 14; insert into discounts (name, amount) values ('Students', 10)");
            var pos = (PosScreen)Db.Login();
            Add(pos, 0, 0, 1);
            Ui.Get<ComboBox>(pos, "cb_discount").SelectedIndex = 1;
            // The 'Students' 10% of 120 is 12. Tax is 14% of 120 - 12 = 108, which gives 15.12,
            // and the saved total is 108 + 15.12 = 123.12.
            Assert.Equal("12", Ui.Text(pos, "lbl_discount"));
            Assert.Equal("15.12", Ui.Text(pos, "lbl_tax"));
            Assert.Equal(new[] { "من فضلك قم باختيار الصنف" }, Ui.Shown(() => Ui.Click(pos, "btn_remove_Click")));
            // Row 1 of the cart is the Cola line. Removing it leaves 110, and adding Cola back
            // restores 120 before saving.
            Ui.Call(pos, "gv_cart_CellMouseClick", null, Row(1));
            Ui.Click(pos, "btn_remove_Click");
            Assert.Equal("110", Ui.Text(pos, "lbl_sub_total"));
            Add(pos, 1);
            Ui.Click(pos, "btn_save_Click");
            Assert.Equal("120 12 15.12 123.12", Db.Scalar("select concat(sub_total, ' ', discount, ' ', tax, ' ', total) from orders"));
            // Only Burger, product_store_type 2, loses stock, from 10 to 8. Cola, type 1, stays at
            // 50.
            Assert.Equal("8 50", Db.Scalar("select group_concat(qty order by id separator ' ') from products"));
        }
    }
}
