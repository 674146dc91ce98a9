/*
 * Drives the reports screen through its own handlers against a seeded database of two categories,
 * two products, two shifts and logs, four orders and three expenses. It checks the sales grid,
 * total and profit under date, shift and category filters, the per-login logs grid with its
 * products, and the expenses window the screen opens. Order 3 has status 4 and order 4 belongs to
 * shift 1 and log 1. The other orders belong to shift 2 and log 2, and the expected figures turn
 * on this split.
 */
using PosFastFood.Screens.reports;
using PosFastFood.Screens.reportsLog;
using System.Windows.Forms;
using Xunit;

namespace PosFastFood.Tests
{
    public class ReportsScreenTests
    {
        public ReportsScreenTests()
        {
            Db.Reset();
            Db.Login();
            Db.Exec("insert into categories (name) values ('Food'), ('Drinks');" +
                " insert into products (name, price, category_id) values ('Burger', 50, 1), ('Cola', 10, 2);" +
                " insert into shifts (user_id, created_at) values (1, '2026-03-01 08:00');" +
                " insert into logs (user_id, created_at) values (1, '2026-03-01 08:00');" +
                " insert into orders (order_status, shift_id, log_id, sub_total, shipping, total, created_at) values" +
                " (3, 2, 2, 100, 0, 100, '2026-03-01 10:00'), (3, 2, 2, 70, 5, 75, '2026-03-02 21:00'), (4, 2, 2, 50, 0, 50, '2026-03-02 12:00'), (3, 1, 1, 10, 0, 10, '2026-03-05 09:00');" +
                " insert into order_products (order_id, product_id, qty, product_price, product_wholesale_price) values" +
                " (1, 1, 2, 50, 30), (2, 1, 1, 50, 30), (2, 2, 2, 10, 4), (3, 1, 1, 50, 30), (4, 2, 1, 10, 4);" +
                " insert into expenses (description, cost, created_at) values ('gas', 20, '2026-03-01 09:00'), ('rent', 300, '2026-03-02 23:00'), ('bread', 7, '2026-03-05 09:00')");
        }

        /// <summary>
        /// Fills the filters, runs the show handler and flattens the result to one string: the
        /// cells of each gv_products row are joined by spaces, rows by commas, and the total and
        /// profit labels follow after " = ".
        /// </summary>
        static string Show(ReportsScreen screen, string from, string to, int shift = 0, int category = 0)
        {
            Ui.Type(screen, "tb_from", from);
            Ui.Type(screen, "tb_to", to);
            Ui.Get<ComboBox>(screen, "cb_shift").SelectedIndex = shift;
            Ui.Get<ComboBox>(screen, "cb_category").SelectedIndex = category;
            Ui.Click(screen, "btn_show_Click");
            return string.Join(", ", Ui.Rows(screen, "gv_products").ConvertAll(r => string.Join(" ", r))) + " = " + Ui.Text(screen, "lbl_total") + " / " + Ui.Text(screen, "lbl_profit");
        }

        [Fact]
        public void DatesShiftAndCategoryNarrowTheSales()
        {
            var screen = new ReportsScreen();
            // Orders 1 and 2 fall in the range, including the 21:00 order on the end day; status-4
            // order 3 and the 03-05 order do not: Burger 2+1 = 3 for 150 with (50-30)×3 = 60
            // profit, Cola 2 for 20 with (10-4)×2 = 12.
            Assert.Equal("Burger 3 150 60, Cola 2 20 12 = 170 / 72", Show(screen, "2026-03-01", "2026-03-02"));
            Assert.Equal("Burger 2 100 40 = 100 / 40", Show(screen, "2026-03-01", "2026-03-01"));
            // Shift index 2 with no dates leaves only order 4, the shift 1 order: one Cola for 10
            // with 6 profit.
            Assert.Equal("Cola 1 10 6 = 10 / 6", Show(screen, "", "", 2));
            Assert.Equal("Cola 2 20 12 = 20 / 12", Show(screen, "2026-03-01", "2026-03-02", 0, 2));
        }

        [Fact]
        public void NoFilterListsEverySale()
        {
            var screen = new ReportsScreen();
            // Without dates order 4 joins in, so Cola rises to 3 for 30 with 18 profit, while
            // order 3 still stays out.
            Assert.Equal("Burger 3 150 60, Cola 3 30 18 = 180 / 78", Show(screen, "", ""));
            Assert.Equal("Cola 3 30 18 = 30 / 18", Show(screen, "", "", 0, 2));
        }

        [Fact]
        public void TheLogsListEachLoginsTotalsAndProducts()
        {
            var screen = new ReportsScreen();
            var logs = Ui.Rows(screen, "gv_logs");
            // Columns 0, 3, 4 and 5 of each row are read; log 2 sums all three of its orders,
            // order 3 included: 100+70+50 = 220 sub total, 5 shipping, 100+75+50 = 225 total.
            Assert.Equal(new[] { "2 220 5 225", "1 10 0 10" }, logs.ConvertAll(r => r[0] + " " + r[3] + " " + r[4] + " " + r[5]));
            Ui.Call(screen, "gv_logs_CellMouseClick", null, new DataGridViewCellMouseEventArgs(0, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            // The first log row's products add up its lines: Burger 2+1+1 = 4 and Cola 2.
            Assert.Equal(new[] { "Burger 4", "Cola 2" }, Ui.Rows(screen, "gv_log_products").ConvertAll(r => r[0] + " " + r[1]));
        }

        [Fact]
        public void TheExpensesButtonShowsTheRangesExpenses()
        {
            var screen = new ReportsScreen();
            Ui.Type(screen, "tb_from", "2026-03-01");
            Ui.Type(screen, "tb_to", "2026-03-02");
            var rows = new System.Collections.Generic.List<string>();
            string total = "";
            Assert.Equal(new[] { "ExpensesReportScreen" }, Ui.Shown(() => Ui.Click(screen, "btn_expenses_Click"), shown =>
            {
                rows = Ui.Rows(shown, "gv_expenses").ConvertAll(r => r[1]);
                total = Ui.Text(shown, "lbl_total_expenses");
            }));
            // Rent, at 23:00 on the end day, is listed before gas, and bread on 03-05 falls
            // outside the range, so the total begins with 20+300 = 320.
            Assert.Equal(new[] { "rent", "gas" }, rows);
            Assert.StartsWith("320 ", total);
        }
    }
}
