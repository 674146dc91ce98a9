/*
 * Drives the workers screen by invoking its private event handlers through the Ui helper, then
 * checks the message boxes shown, the grid contents and the rows in the database. xUnit builds a
 * new instance for each test, so the constructor gives every test a reset, logged-in database.
 * Pick simulates a row click so that later handlers have a selected worker to act on, and Fill
 * types the four form fields.
 */
using PosFastFood.Screens.workers;
using System.Windows.Forms;
using Xunit;

namespace PosFastFood.Tests
{
    public class WorkersScreenTests
    {
        public WorkersScreenTests()
        {
            // Runs before each test, so no test sees rows left behind by another.
            Db.Reset();
            Db.Login();
        }

        static void Pick(WorkersScreen screen, int row)
        {
            // Simulates a single left-button click on column 0 of the given row.
            Ui.Call(screen, "gv_workers_CellMouseClick", null, new DataGridViewCellMouseEventArgs(0, row, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
        }

        static void Fill(WorkersScreen screen, string name, string salary)
        {
            Ui.Type(screen, "tb_name", name);
            Ui.Type(screen, "tb_phone", "0122");
            Ui.Type(screen, "tb_job", "chef");
            Ui.Type(screen, "tb_salary", salary);
        }

        [Fact]
        public void AWorkerIsAddedEditedAndDeleted()
        {
            var screen = new WorkersScreen();
            Fill(screen, "Hassan", "3000");
            Assert.Equal(new[] { "تم الحفظ بنجاح" }, Ui.Shown(() => Ui.Click(screen, "btn_add_Click")));
            Pick(screen, 0);
            Ui.Type(screen, "tb_salary", "3500.5");
            // Shown is used here only to absorb the message box, and its result is not checked.
            Ui.Shown(() => Ui.Click(screen, "btn_update_Click"));
            // The salary keeps its decimal part, and active reads 1 although the test never set
            // it.
            Assert.Equal("Hassan 3500.5 1", Db.Scalar("select concat(name, ' ', salary, ' ', active) from workers"));
            // A fresh screen reloads from the database, and column 4 of the grid holds the salary.
            Assert.Equal("3500.5", Ui.Rows(new WorkersScreen(), "gv_workers")[0][4]);

            Pick(screen, 0);
            Assert.Equal(new[] { "تم الحذف بنجاح" }, Ui.Shown(() => Ui.Click(screen, "btn_delete_Click")));
            Assert.Empty(Ui.Rows(new WorkersScreen(), "gv_workers"));
        }

        [Fact]
        public void AnEmptyNameOrANonNumericSalaryIsRefused()
        {
            var screen = new WorkersScreen();
            Fill(screen, "", "3000");
            Assert.Equal(new[] { "من فضلك قم بملا البيانات" }, Ui.Shown(() => Ui.Click(screen, "btn_add_Click")));
            Fill(screen, "Hassan", "much");
            Assert.Equal(new[] { "من فضلك قم بادخال العدد بشكل سليم" }, Ui.Shown(() => Ui.Click(screen, "btn_add_Click")));
            // Neither refused click wrote a row.
            Assert.Equal("0", Db.Scalar("select count(*) from workers"));
        }

        [Fact]
        public void LoansAndDiscountsAreListedThenCollected()
        {
            Db.Exec("insert into workers (name, salary) values ('Hassan', 3000)");
            var screen = new WorkersScreen();
            Pick(screen, 0);
            Ui.Type(screen, "tb_loan_description", "rent");
            Ui.Type(screen, "tb_loan_cost", "200");
            Ui.Click(screen, "btn_add_loan_Click");
            // Index 1 selects the second loan type, which the grid shows with a different label.
            Ui.Get<ComboBox>(screen, "cb_loan_type").SelectedIndex = 1;
            Ui.Type(screen, "tb_loan_description", "late");
            Ui.Type(screen, "tb_loan_cost", "50");
            Ui.Click(screen, "btn_add_loan_Click");
            var rows = Ui.Rows(screen, "gv_loans");
            Assert.Equal(new[] { "rent سلفة 200", "late خصم 50" }, rows.ConvertAll(r => r[1] + " " + r[2] + " " + r[3]));
            // The total sums both entries regardless of type: 200 + 50 = 250.
            Assert.Equal("250", Ui.Text(screen, "lbl_loans_total"));

            Ui.Click(screen, "btn_collect_Click");
            Assert.Empty(Ui.Rows(screen, "gv_loans"));
            // Collecting marks both rows as collected rather than deleting them, and the grid no
            // longer lists them.
            Assert.Equal("2", Db.Scalar("select count(*) from worker_loans where collected = 1"));
        }
    }
}
