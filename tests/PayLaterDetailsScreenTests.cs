/*
 * Checks the pay-later screen. It lists customers with pay-later orders (type 4, status 5) and
 * shows each order's total, collected and remaining amounts. More can be collected through the
 * collect dialog. Order 3 is type 2 and takes no part in these figures. Sara's order 1 starts at
 * 500 with 100 already collected.
 */
using PosFastFood.DB.Order;
using PosFastFood.DB.User;
using PosFastFood.Screens.payLater;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace PosFastFood.Tests
{
    public class PayLaterDetailsScreenTests
    {
        public PayLaterDetailsScreenTests()
        {
            Db.Reset();
            Db.Login();
            Db.Exec("insert into customers (name, phone) values ('Sara', '0100'), ('Omar', '0111');" +
                " insert into orders (order_type, order_status, customer_id, total, created_at) values (4, 5, 1, 500, now()), (4, 5, 2, 80, '2026-01-01'), (2, 3, 2, 60, now());" +
                " insert into pay_later_invoice_collect (order_id, cost) values (1, 100)");
        }

        static DataGridViewCellMouseEventArgs Row(int index)
        {
            return new DataGridViewCellMouseEventArgs(0, index, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        /// <summary>
        /// Selects the first order, opens the collect dialog, types the amount and confirms. It
        /// returns what was shown, starting with the dialog's type name.
        /// </summary>
        static List<string> Collect(PayLaterDetailsScreen screen, string amount)
        {
            Ui.Call(screen, "gv_orders_CellMouseClick", null, Row(0));
            return Ui.Shown(() => Ui.Click(screen, "btn_collect_Click"), dialog =>
            {
                Ui.Type(dialog, "tb_collect", amount);
                Ui.Click(dialog, "btn_confirm_Click");
            });
        }

        [Fact]
        public void APayLaterOrderShowsWhatIsCollectedAndCollectsMore()
        {
            var screen = new PayLaterDetailsScreen();
            Assert.Equal(new[] { "Sara", "Omar" }, Ui.Rows(screen, "gv_customers").ConvertAll(r => r[1]));
            Ui.Call(screen, "gv_customers_CellMouseClick", null, Row(0));
            // The remaining 400 is 500 minus the 100 already collected.
            Assert.Equal(new[] { "1", "500", "100", "400" }, Ui.Rows(screen, "gv_orders")[0].GetRange(0, 4));

            Assert.Equal(new[] { "DialogPayLaterCollect" }, Collect(screen, "250"));
            // After collecting 250, the collected amount is 100 + 250 = 350 and 150 remains. The
            // shift's figure counts only the 250 taken here.
            Assert.Equal(new[] { "500", "350", "150" }, Ui.Rows(screen, "gv_orders")[0].GetRange(1, 3));
            Assert.Equal(250, new OrderPayLaterService().getCollectedOrdersPerShift());
        }

        [Fact]
        public void TheCustomerWithTheNewestOpenOrderComesFirst()
        {
            // An Omar order dated an hour ahead is now newer than Sara's, so Omar moves to the
            // top.
            Db.Exec("insert into orders (order_type, order_status, customer_id, total, created_at) values (4, 5, 2, 30, now() + interval 1 hour)");
            Assert.Equal(new[] { "Omar", "Sara" }, Ui.Rows(new PayLaterDetailsScreen(), "gv_customers").ConvertAll(r => r[1]));
        }

        [Fact]
        public void CollectingMoreThanTheOrderOwesIsRefused()
        {
            Db.Exec("insert into pay_later_invoice_collect (order_id, cost) values (1, 250)");
            var screen = new PayLaterDetailsScreen();
            Ui.Call(screen, "gv_customers_CellMouseClick", null, Row(0));
            // With 350 already collected, only 150 remains, so 200 is refused after the dialog.
            // The collected column keeps 350 and no third collect row is written.
            Assert.Equal(new[] { "DialogPayLaterCollect", "يجب ان يكون المبلغ المحصل اقل من او يساوى قيمة الفاتوره" }, Collect(screen, "200"));
            Assert.Equal("350", Ui.Rows(screen, "gv_orders")[0][2]);
            Assert.Equal("2", Db.Scalar("select count(*) from pay_later_invoice_collect"));
        }
    }
}
