/*
 * Tests the customers, notes, product store, expenses report and password dialog screens by
 * calling their event handlers, then checks the grids, text boxes, messages and database rows that
 * follow. xUnit builds a new instance for each test, so the constructor runs before every test and
 * no sale screen is waiting. Grid clicks and timer ticks go straight to their handlers, so no test
 * waits on a real mouse or timer. Messages are compared as a list in the order they appear.
 */
using PosFastFood.Screens;
using PosFastFood.Screens.dialog;
using PosFastFood.Screens.notes;
using PosFastFood.Screens.pos;
using PosFastFood.Screens.reportProductStore;
using PosFastFood.Screens.reportsLog;
using PosFastFood.DB.User;
using System.Windows.Forms;
using Xunit;

namespace PosFastFood.Tests
{
    public class FirstScreensTests
    {
        /// <summary>
        /// The counts checked below assume no rows remain from an earlier test, such as zero
        /// customers after a refused add.
        /// </summary>
        public FirstScreensTests()
        {
            Db.Reset();
            Db.Login();
            // no sale screen is waiting for a customer: the customers screen stays open
            PosScreen.instance = null;
        }

        /// <summary>
        /// Builds the left single-click event for column 0 of the given row that the grid click
        /// handlers receive; rows count from 0 in the order the grid shows them.
        /// </summary>
        static DataGridViewCellMouseEventArgs Row(int index)
        {
            return new DataGridViewCellMouseEventArgs(0, index, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        [Fact]
        public void CustomersAreAddedFoundByPhoneAndDeleted()
        {
            var screen = new CustomersScreen();
            Ui.Type(screen, "tb_name", "Sara");
            Ui.Type(screen, "tb_phone", "0100");
            Ui.Type(screen, "tb_shipping", "15");
            Ui.Type(screen, "tb_street", "Nile");
            Ui.Click(screen, "btn_add_Click");
            Ui.Type(screen, "tb_name", "Omar");
            Ui.Type(screen, "tb_phone", "0111");
            Ui.Click(screen, "btn_add_Click");
            // Both adds went through, even though the second one retyped only a name and a phone.
            Assert.Equal("2", Db.Scalar("select count(*) from customers where active = 1"));

            // A search on the full phone 0100 leaves one row. Columns 1 to 3 of that row are name,
            // phone and shipping.
            Ui.Search(screen, "0100");
            Ui.Click(screen, "btn_search_Click");
            var rows = Ui.Rows(screen, "gv_customers");
            Assert.Single(rows);
            Assert.Equal(new[] { "Sara", "0100", "15" }, rows[0].GetRange(1, 3));

            // Clicking the found row loads that customer into the edit boxes, which is what the
            // street check and the delete act on.
            Ui.Call(screen, "gv_customers_CellMouseClick", null, Row(0));
            Assert.Equal("Nile", Ui.Text(screen, "tb_street"));
            var messages = Ui.Shown(() => Ui.Click(screen, "btn_delete_Click"));
            Assert.Equal(new[] { "تم الحذف بنجاح" }, messages);
            Assert.Empty(Ui.Rows(screen, "gv_customers"));
            Assert.Equal("0", Db.Scalar("select count(*) from customers where phone = '0100' and active = 1"));
        }

        [Fact]
        public void TheDelayedFiltersShowACustomerAsUpdatedAndNoLongerOnceDeleted()
        {
            // 'Gone' starts inactive. The checks below show it is left out of the first list and
            // out of the later phone search.
            Db.Exec("insert into customers (name, phone, shipping, active) values ('Sara', '0100', 15, 1), ('Omar', '0111', 10, 1), ('Gone', '0112', 0, 0)");
            var screen = new CustomersScreen();
            Assert.Equal(new[] { "Sara", "Omar" }, Ui.Rows(screen, "gv_customers").ConvertAll(r => r[1]));
            Ui.Call(screen, "gv_customers_CellMouseClick", null, Row(0));
            Ui.Type(screen, "tb_name", "Salma");
            Ui.Shown(() => Ui.Click(screen, "btn_update_Click"));
            Ui.Type(screen, "tb_search_name", "Sa");
            // Calling the tick handler runs the delayed name filter at once. 'Sa' matches the
            // renamed 'Salma' and not 'Omar'.
            Ui.Click(screen, "_tmrDelayNameSearch_Tick");
            Assert.Equal(new[] { "Salma" }, Ui.Rows(screen, "gv_customers").ConvertAll(r => r[1]));

            // The phone filter '01' matches both active customers, so row 1 is Omar, and Omar is
            // then deleted.
            Ui.Search(screen, "01");
            Ui.Click(screen, "_tmrDelaySearch_Tick");
            Ui.Call(screen, "gv_customers_CellMouseClick", null, Row(1));
            Ui.Shown(() => Ui.Click(screen, "btn_delete_Click"));
            Ui.Search(screen, "011");
            // '011' would match Omar's 0111 and Gone's 0112, but Omar is now deleted and Gone was
            // never active, so nothing is found and one message appears.
            Assert.Equal(new[] { "الرقم ليس موجود" }, Ui.Shown(() => Ui.Click(screen, "_tmrDelaySearch_Tick")));
            Assert.Empty(Ui.Rows(screen, "gv_customers"));
        }

        [Fact]
        public void ACustomerWithoutANumericShippingIsRefused()
        {
            var screen = new CustomersScreen();
            Ui.Type(screen, "tb_name", "Sara");
            Ui.Type(screen, "tb_phone", "0100");
            // A shipping value that is not a number stops the add before any row is written, as
            // the zero count shows.
            Ui.Type(screen, "tb_shipping", "ten");
            var messages = Ui.Shown(() => Ui.Click(screen, "btn_add_Click"));
            Assert.Equal(new[] { "من فضلك قم بادخال الشحن رقم صخيخ" }, messages);
            Assert.Equal("0", Db.Scalar("select count(*) from customers"));
        }

        [Fact]
        public void NotesAndAddOnsEachListOnlyTheirOwn()
        {
            var notes = new NotesScreen();
            // pageType chooses between plain notes and priced add-ons. Both screens use the same
            // grid name but list different kinds.
            notes.pageType(NotesType.NOTES);
            Ui.Type(notes, "tb_name", "no onion");
            Ui.Shown(() => Ui.Click(notes, "btn_submit_Click"));

            var addOns = new NotesScreen();
            addOns.pageType(NotesType.ADDITION);
            Ui.Type(addOns, "tb_name", "cheese");
            // The prices 0, -5 and 2.5 are each refused with the same message, so an add-on needs
            // a whole price above zero; 5 is then accepted.
            foreach (var price in new[] { "0", "-5", "2.5" })
            {
                Ui.Type(addOns, "tb_price", price);
                Assert.Equal(new[] { "من فضلك قم بادخال سعر صحيح" }, Ui.Shown(() => Ui.Click(addOns, "btn_submit_Click")));
            }
            Ui.Type(addOns, "tb_price", "5");
            Ui.Shown(() => Ui.Click(addOns, "btn_submit_Click"));

            // Calling pageType again reloads each screen, so each grid holds only the entry added
            // under its own kind.
            notes.pageType(NotesType.NOTES);
            addOns.pageType(NotesType.ADDITION);
            Assert.Equal(new[] { "no onion" }, Ui.Rows(notes, "gv_notes").ConvertAll(r => r[1]));
            Assert.Equal(new[] { "cheese" }, Ui.Rows(addOns, "gv_notes").ConvertAll(r => r[1]));
        }

        [Fact]
        public void ReportProductStoreFindsAProductByBarcodeAndSavesPriceAndQuantity()
        {
            Db.Exec("insert into products (name, price, wholesale_price, qty, barcode) values ('Cola', 10, 7, 4, '111'), ('Tea', 5, 3, 9, '222')");
            var screen = new ReportProductStore();
            Assert.Equal(2, Ui.Rows(screen, "gv_product").Count);
            // Both products are listed, and the wholesale price column stays hidden.
            Assert.False(Ui.Get<DataGridView>(screen, "gv_product").Columns["wholesale_price"].Visible);

            // Typing a barcode alone filters the grid and fills the stock box without any click:
            // 222 selects Tea and shows its stock of 9.
            Ui.Type(screen, "tb_search", "222");
            Assert.Equal("Tea", Ui.Rows(screen, "gv_product")[0][1]);
            Assert.Equal("9", Ui.Text(screen, "tb_store"));
            Ui.Type(screen, "tb_price", "6");
            Ui.Type(screen, "tb_store", "20");
            Assert.Equal(new[] { "تم الحفظ بنجاح" }, Ui.Shown(() => Ui.Click(screen, "btn_update_Click")));
            // The result '6 20' shows that both the new price and the new stock were written to
            // Tea.
            Assert.Equal("6 20", Db.Scalar("select concat(price, ' ', qty) from products where barcode = '222'"));

            // An empty stock box is refused. Then '22' finds no product although it is part of
            // '222', and an update with nothing found shows no message.
            Ui.Type(screen, "tb_store", "");
            Assert.Equal(new[] { "من فضلك قم بادخال العدد بشكل سليم" }, Ui.Shown(() => Ui.Click(screen, "btn_update_Click")));
            Ui.Type(screen, "tb_search", "22");
            Assert.Empty(Ui.Rows(screen, "gv_product"));
            Assert.Empty(Ui.Shown(() => Ui.Click(screen, "btn_update_Click")));
        }

        [Fact]
        public void ExpensesReportListsTheShiftsExpensesWithTheirTotal()
        {
            Db.Exec("insert into expenses (description, cost, type, shift_id) values ('gas', 2.5, 2, " + UserSession.shiftId + "), ('bread', 3, 1, " + UserSession.shiftId + "), ('old', 9, 1, 999)");
            var screen = new ExpensesReportScreen();
            // Only the given shift's expenses are listed; 'old', from shift 999, is left out.
            screen.currentShift(UserSession.shiftId);
            screen.showReport();
            Assert.Equal(new[] { "gas", "bread" }, Ui.Rows(screen, "gv_expenses").ConvertAll(r => r[1]));
            // The total is 2.5 + 3 = 5.5, followed in the label by a space and more text.
            Assert.StartsWith("5.5 ", Ui.Text(screen, "lbl_total_expenses"));
        }

        [Fact]
        public void DialogPasswordRefusesAWrongPasswordAndAcceptsASupervisor()
        {
            // 'sup' has type 5 and 'cashier' has type 2.
            Db.Exec("insert into users (name, password, type) values ('sup', '99', 5), ('cashier', '77', 2)");
            var dialog = new DialogPassword(new Form());
            // Both an unknown password and the cashier's real password '77' are refused with the
            // same message.
            foreach (var wrong in new[] { "1", "77" })
            {
                Ui.Type(dialog, "tb_password", wrong);
                Assert.Equal(new[] { "كلمة المرور غير مطابقة" }, Ui.Shown(() => Ui.Click(dialog, "btn_save_Click")));
            }
            Ui.Type(dialog, "tb_password", "99");
            // The supervisor's '99' shows no message and closes the dialog, leaving it disposed.
            Assert.Empty(Ui.Shown(() => Ui.Click(dialog, "btn_save_Click")));
            Assert.True(dialog.IsDisposed);
        }
    }
}
