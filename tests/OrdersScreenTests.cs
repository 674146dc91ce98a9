/*
 * Exercises the orders screen against two seeded orders. Order 1 is a take-away of two Burgers and
 * a Cola for 110, with status 3. Order 2 is a delivery for Sara, carried by Ali: one Burger plus
 * 15 shipping, 65. The tests cover the listing, cancelling behind a supervisor password, line
 * edits, a discount with tax, the delivery grid and returns. Each result is checked on screen and
 * in the tables. Stock is read as products.qty in id order, Burger then Cola, starting at 8 and
 * 20.
 */
using PosFastFood.Screens.orders;
using System.Windows.Forms;
using Xunit;

namespace PosFastFood.Tests
{
    public class OrdersScreenTests
    {
        public OrdersScreenTests()
        {
            Db.Reset();
            // User ids follow insert order, so Ali is 2 and Mona is 3, matching delivery_id 2 on
            // order 2. Order 2 is created a minute after order 1.
            Db.Exec("update settings set store = 1;" +
                " insert into users (name, password, type) values ('admin', '1234', 1), ('Ali', '1', 4), ('Mona', '2', 4), ('sup', '99', 5);" +
                " insert into products (name, price, qty, product_store_type) values ('Burger', 50, 8, 2), ('Cola', 10, 20, 2);" +
                " insert into customers (name, phone) values ('Sara', '0100')");
            Db.Login();
            Db.Exec("insert into orders (order_type, order_status, customer_id, delivery_id, sub_total, shipping, total, shift_id, shift_order_no, created_at) values" +
                " (1, 3, 0, 0, 110, 0, 110, 1, 1, now() - interval 1 minute), (2, 2, 1, 2, 50, 15, 65, 1, 2, now());" +
                " insert into order_products (order_id, product_id, qty, product_price) values (1, 1, 2, 50), (1, 2, 1, 10), (2, 1, 1, 50)");
        }

        static DataGridViewCellMouseEventArgs Row(int index)
        {
            return new DataGridViewCellMouseEventArgs(0, index, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        /// <summary>
        /// Returns a screen with the order-edit permission set. The tests that change lines, the
        /// discount or returns use it; listing, cancelling and delivery use a plain screen.
        /// </summary>
        static OrdersScreen Permitted()
        {
            var screen = new OrdersScreen();
            screen.setUpdateOrderPermission();
            return screen;
        }

        [Fact]
        public void OrdersShowWithTheirLabelsAndLines()
        {
            var screen = new OrdersScreen();
            var rows = Ui.Rows(screen, "gv_orders");
            // The newest order comes first, so order 2 is row 0. Columns 1 to 6 are number, type,
            // status, customer, delivery person and total. Order 1 has customer and delivery 0, so
            // both show empty.
            Assert.Equal(new[] { "2", "توصيل", "منتهى", "Sara", "Ali", "65" }, rows[0].GetRange(1, 6));
            Assert.Equal(new[] { "1", "تيك اواى", "منتهى", "", "", "110" }, rows[1].GetRange(1, 6));
            Ui.Call(screen, "gv_orders_CellMouseClick", null, Row(1));
            Assert.Equal(new[] { "Burger 2", "Cola 1" }, Ui.Rows(screen, "gv_lines").ConvertAll(r => r[0] + " " + r[1]));
        }

        [Fact]
        public void CancelIsRefusedBeforeTheSupervisorsPasswordThenPutsTheStockBack()
        {
            var screen = new OrdersScreen();
            Ui.Call(screen, "gv_orders_CellMouseClick", null, Row(1));
            // Before any password, cancel only opens the password dialog. It is left unanswered,
            // and order 1 keeps status 3.
            Assert.Equal(new[] { "DialogPassword" }, Ui.Shown(() => Ui.Click(screen, "btn_cancel_Click")));
            Assert.Equal("3", Db.Scalar("select order_status from orders where id = 1"));

            // After the supervisor's '99' is given in the dialog, the next click cancels the
            // order.
            Ui.Shown(() => Ui.Click(screen, "btn_cancel_Click"), dialog =>
            {
                Ui.Type(dialog, "tb_password", "99");
                Ui.Click(dialog, "btn_save_Click");
            });
            Assert.Equal(new[] { "تم الغاء الطلب" }, Ui.Shown(() => Ui.Click(screen, "btn_cancel_Click")));
            Assert.Equal("4", Db.Scalar("select order_status from orders where id = 1"));
            // Cancelling puts each line back in stock: Burger 8 + 2 = 10 and Cola 20 + 1 = 21. The
            // grid row's status column changes as well.
            Assert.Equal("10 21", Db.Scalar("select group_concat(qty order by id separator ' ') from products"));
            Assert.Equal("ملغى", Ui.Rows(screen, "gv_orders")[1][3]);
        }

        [Fact]
        public void AnEditedOrderKeepsItsNewLinesAndTotals()
        {
            var screen = Permitted();
            Ui.Call(screen, "gv_orders_CellMouseClick", null, Row(1));
            Ui.Call(screen, "gv_lines_CellMouseClick", null, Row(0));
            // Minus on Burger takes it from 2 to 1. The saved order becomes 50 + 10 = 60 with its
            // type unchanged, and one Burger returns to stock, 8 to 9.
            Ui.Click(screen, "btn_line_minus_Click");
            Ui.Shown(() => Ui.Click(screen, "btn_save_edit_Click"));
            Assert.Equal("60 60 1", Db.Scalar("select concat(sub_total, ' ', total, ' ', order_type) from orders where id = 1"));
            Assert.Equal("1:1,2:1", Db.Scalar("select group_concat(product_id, ':', qty order by product_id) from order_products where order_id = 1"));
            Assert.Equal("9 20", Db.Scalar("select group_concat(qty order by id separator ' ') from products"));

            // Picking another order leaves no line selected, so minus is refused. Saving the
            // unchanged delivery order keeps its customer, delivery person and 65 total.
            Ui.Call(screen, "gv_orders_CellMouseClick", null, Row(0));
            Assert.Equal(new[] { "من فضلك قم باختيار الصنف" }, Ui.Shown(() => Ui.Click(screen, "btn_line_minus_Click")));
            Ui.Shown(() => Ui.Click(screen, "btn_save_edit_Click"));
            Assert.Equal("1 2 65", Db.Scalar("select concat(customer_id, ' ', delivery_id, ' ', total) from orders where id = 2"));
        }

        [Fact]
        public void ADiscountWorksTheTaxAndTotalOutAgain()
        {
            // With tax at 14, a discount of 10 on 110 leaves 100. Tax is 14% of 100 = 14, and the
            // total is 100 + 14 = 114, also shown in grid column 6.
            Db.Exec("update settings set tax = 14");
            Db.Login();
            var screen = Permitted();
            Ui.Call(screen, "gv_orders_CellMouseClick", null, Row(1));
            Ui.Type(screen, "tb_discount", "10");
            Ui.Shown(() => Ui.Click(screen, "btn_discount_Click"));
            Assert.Equal("10 14 114", Db.Scalar("select concat(discount, ' ', tax, ' ', total) from orders where id = 1"));
            Assert.Equal("114", Ui.Rows(screen, "gv_orders")[1][6]);
        }

        [Fact]
        public void ADeliveryOrderChangesDeliveryPersonAndIsFinished()
        {
            var screen = new OrdersScreen();
            // Only order 2 is listed. Columns 1 to 4 are order number, customer, phone and
            // delivery person.
            Assert.Equal(new[] { "2", "Sara", "0100", "Ali" }, Ui.Rows(screen, "gv_delivery")[0].GetRange(1, 4));
            Ui.Call(screen, "gv_delivery_CellMouseClick", null, Row(0));
            // Index 1 of the delivery box gives Mona here, as the grid shows after the change.
            Ui.Get<ComboBox>(screen, "cb_delivery").SelectedIndex = 1;
            Ui.Click(screen, "btn_change_delivery_Click");
            Assert.Equal("Mona", Ui.Rows(screen, "gv_delivery")[0][4]);
            Ui.Call(screen, "gv_delivery_CellMouseClick", null, Row(0));
            // Finishing sets order 2 to status 3 and takes it off the delivery grid.
            Ui.Click(screen, "btn_finish_delivery_Click");
            Assert.Empty(Ui.Rows(screen, "gv_delivery"));
            Assert.Equal("3", Db.Scalar("select order_status from orders where id = 2"));
        }

        [Fact]
        public void AReturnedLineShowsInTheShiftsReturnsAndIsRestocked()
        {
            var screen = Permitted();
            Ui.Call(screen, "gv_orders_CellMouseClick", null, Row(1));
            // Row 1 of order 1's lines is the Cola. Returning it logs one Cola at 10 and adds 10
            // to the shift's returns. Cola goes from 20 to 21 while Burger stays at 8.
            Ui.Call(screen, "gv_lines_CellMouseClick", null, Row(1));
            Assert.Equal(new[] { "تم الارتجاع" }, Ui.Shown(() => Ui.Click(screen, "btn_return_Click")));
            var returns = new PosFastFood.DB.Returns.ReturnService().getProductsReturns();
            Assert.Equal("Cola 1 10", returns[0].name + " " + returns[0].qty + " " + returns[0].price);
            Assert.Equal(10, new PosFastFood.DB.report.ReportService().getProductReturns(PosFastFood.DB.User.UserSession.shiftId));
            Assert.Equal("8 21", Db.Scalar("select group_concat(qty order by id separator ' ') from products"));
        }
    }
}
