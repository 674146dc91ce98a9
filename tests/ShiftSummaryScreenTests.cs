/*
 * Seeds one shift with five orders of three types and different statuses, two worker loans, a
 * return and a pay-later collection. It then checks the shift summary screen's labels and grids,
 * the report service's per-shift queries, the supervisor password that reveals the profit, and
 * closing a shift. The users and product are inserted before Db.Login. Because shifts were emptied
 * first, the shift the login opens is the shift 1 that the orders use.
 */
using PosFastFood.DB.report;
using PosFastFood.DB.User;
using System.Linq;
using PosFastFood.Screens.reportsShift;
using Xunit;

namespace PosFastFood.Tests
{
    public class ShiftSummaryScreenTests
    {
        public ShiftSummaryScreenTests()
        {
            Db.Reset();
            Db.Exec("insert into users (name, password, type) values ('admin', '1234', 1), ('Ali', '1', 4), ('sup', '99', 5);" +
                " insert into products (name, price, wholesale_price, qty, product_store_type) values ('Burger', 50, 30, 4, 2)");
            Db.Login();
            Db.Exec("insert into orders (order_type, order_status, delivery_id, discount, shipping, service, tax, total, shift_id) values" +
                " (1, 3, 0, 10, 0, 0, 0, 100, 1), (2, 3, 2, 0, 15, 0, 0, 65, 1), (3, 3, 0, 0, 0, 10, 14, 120, 1), (1, 1, 0, 0, 0, 0, 0, 40, 1), (1, 4, 0, 0, 0, 0, 0, 70, 1);" +
                " insert into order_products (order_id, product_id, qty, product_price, product_wholesale_price) values (1, 1, 2, 50, 30);" +
                " insert into worker_loans (description, type, cost, worker_id, shift_id) values ('rent', 1, 30, 1, 1), ('late', 2, 5, 1, 1);" +
                " insert into returns (product_id, product_price, shift_id) values (1, 10, 1);" +
                " insert into pay_later_invoice_collect (order_id, cost, shift_id) values (9, 25, 1)");
        }

        [Fact]
        public void TheFiguresMatchTheShiftsOrdersExpensesLoansAndReturns()
        {
            var screen = new ShiftSummaryScreen();
            Ui.Type(screen, "tb_expense_description", "gas");
            Ui.Type(screen, "tb_expense_cost", "20");
            // The expense is added through the screen before the labels are read, so lbl_expenses
            // shows its 20.
            Ui.Click(screen, "btn_add_expense_Click");
            string[] labels = { "lbl_takeaway", "lbl_delivery", "lbl_tables", "lbl_counts", "lbl_tax", "lbl_service", "lbl_shipping",
                "lbl_discount", "lbl_loans", "lbl_returns", "lbl_expenses", "lbl_collected", "lbl_store", "lbl_net" };
            // Only the three status-3 orders count, one of each type: takeaway 100, delivery 65,
            // tables 120. Loans count only the type 1 loan of 30. Store is stock 4 × price 50 and
            // 4 × wholesale 30. Net is 100+65+120 − 30 − 10 − 20 + 25 = 250.
            Assert.Equal(new[] { "100", "65", "120", "1 / 1 / 1", "14", "10", "15", "10", "30", "10", "20", "25", "200 / 120", "250" },
                System.Array.ConvertAll(labels, name => Ui.Text(screen, name)));
            // Ali is the delivery user, id 2, on order 2, shown with one order and its 15
            // shipping.
            Assert.Equal(new[] { "Ali", "1", "15" }, Ui.Rows(screen, "gv_delivery")[0]);
            // Two Burgers at 50 make 100, with (50-30)×2 = 40 profit.
            Assert.Equal(new[] { "Burger", "2", "100", "40" }, Ui.Rows(screen, "gv_products")[0]);
            Assert.Equal(new[] { "Burger", "1", "10" }, Ui.Rows(screen, "gv_returns")[0]);
            Assert.Equal("1", Db.Scalar("select type from expenses where description = 'gas' and shift_id = 1"));
            var expenses = new System.Collections.Generic.List<string>();
            Ui.Shown(() => Ui.Click(screen, "btn_expenses_Click"), shown => expenses = Ui.Rows(shown, "gv_expenses").ConvertAll(row => row[1]));
            Assert.Equal(new[] { "gas" }, expenses);
        }

        [Fact]
        public void APastShiftsReportsAreItsOwnAndCountEachOrdersDiscountOnce()
        {
            // A second line on order 1 means that summing the order's 10 discount once per line
            // would give 20.
            Db.Exec("insert into order_products (order_id, product_id, qty, product_price, product_wholesale_price) values (1, 1, 1, 50, 30)");
            // The session is moved to shift 2, so each call must take shift 1 from its argument,
            // not from the session.
            UserSession.shiftId = 2;
            var reports = new ReportService();
            Assert.Equal(new[] { "Ali" }, reports.getShiftDeliveryOrders(1).ConvertAll(delivery => delivery.name));
            Assert.Equal(30, reports.getShiftServiceTax(1).loans);
            Assert.Equal(10, reports.getShift(1).Sum(cart => cart.discount));
            Assert.Equal(10, reports.getShiftOrderProducts("", "", "", "", 1, -1).Sum(cart => cart.discount));
            Assert.Equal(10, reports.getOrderProducts(1).Sum(cart => cart.discount));
        }

        [Fact]
        public void TheProfitShowsOnlyAfterTheSupervisorsPassword()
        {
            var screen = new ShiftSummaryScreen();
            Assert.Equal("", Ui.Text(screen, "lbl_profit"));
            // Password 1 belongs to the type 4 user and leaves the profit hidden; 99 belongs to
            // the type 5 user and shows it.
            foreach (var password in new[] { "1", "99" })
            {
                Ui.Shown(() => Ui.Click(screen, "btn_profit_Click"), dialog =>
                {
                    Ui.Type(dialog, "tb_password", password);
                    Ui.Click(dialog, "btn_save_Click");
                });
                Assert.Equal(password == "99" ? "30" : "", Ui.Text(screen, "lbl_profit"));
            }
        }

        [Fact]
        public void ClosingMovesOpenOrdersToTheNextShiftWhichTheNextLoginOpens()
        {
            // closeShift empties the settings' shift, stamps shift 1 as finished and hands order
            // 4, still status 1, to a new shift 2.
            Assert.True(new ShiftSummaryScreen().closeShift());
            Assert.Equal("", Db.Scalar("select shift_id from settings"));
            Assert.NotEqual("", Db.Scalar("select finished_at from shifts where id = 1"));
            Assert.Equal("2", Db.Scalar("select shift_id from orders where order_status = 1"));

            // The next login takes up shift 2 rather than opening another.
            Db.Login();
            Assert.Equal(2, UserSession.shiftId);
            Assert.Equal("2", Db.Scalar("select shift_id from settings"));
            // With stock zeroed and order 4 not finished, the new shift has no takeaway sales and
            // no store value.
            Db.Exec("update products set qty = 0");
            var summary = new ShiftSummaryScreen();
            Assert.Equal("0 0 / 0", Ui.Text(summary, "lbl_takeaway") + " " + Ui.Text(summary, "lbl_store"));
        }
    }
}
