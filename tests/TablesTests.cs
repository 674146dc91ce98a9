/*
 * Covers table service from the waiter's login: saving a cart to a table, and adding lines and
 * notes on a later visit. It checks the TableService calls that edit or refuse a table's lines,
 * and that a saved line is removed only with the supervisor's password. It also covers moving an
 * order to another table and finishing it with a printed receipt. The constructor sets a 10
 * service rate and a 14 tax rate and adds an admin, a waiter, a supervisor and two products.
 * SavedTable builds the shared starting point of Pizza ×2 and Juice ×1 on table 1, 115 in all.
 */
using PosFastFood.DB.Order;
using PosFastFood.DB.Table;
using PosFastFood.Screens.notes.add;
using PosFastFood.Screens.pos.tables;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace PosFastFood.Tests
{
    public class TablesTests
    {
        public TablesTests()
        {
            Db.Reset();
            Db.Exec("update settings set service = 10, tax = 14;" +
                " insert into users (name, password, type) values ('admin', '1234', 1), ('waiter', '5', 3), ('sup', '99', 5);" +
                " insert into products (name, price) values ('Pizza', 50), ('Juice', 15)");
        }

        /// <summary>
        /// A left click on the given row, to pass to a grid's CellMouseClick handler.
        /// </summary>
        static DataGridViewCellMouseEventArgs Row(int index)
        {
            return new DataGridViewCellMouseEventArgs(0, index, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        static PosTableListScreen Tables()
        {
            // The waiter's login must return the table list or the cast fails; the two added
            // tables get ids 1 and 2.
            var list = (PosTableListScreen)Db.Login("waiter", "5");
            foreach (var name in new[] { "T1", "T2" })
            {
                Ui.Type(list, "tb_name", name);
                Ui.Click(list, "btn_add_Click");
            }
            return list;
        }

        static PosTableDetailsScreen Open(int id)
        {
            return new PosTableDetailsScreen(new TableService().getTables().Find(t => t.id == id));
        }

        static PosTableDetailsScreen SavedTable()
        {
            Tables();
            var table = Open(1);
            // Two clicks on Pizza give one line of 2 and one click on Juice a line of 1: 2×50 + 15
            // = 115.
            Ui.Call(table, "gv_products_CellMouseClick", null, Row(0));
            Ui.Call(table, "gv_products_CellMouseClick", null, Row(0));
            Ui.Call(table, "gv_products_CellMouseClick", null, Row(1));
            Ui.Click(table, "btn_save_Click");
            return table;
        }

        [Fact]
        public void ATableIsSavedShowsBusyAndTakesMoreLinesLater()
        {
            SavedTable();
            // Column 2 of the list holds each table's status text, which differs between the saved
            // table 1 and the empty table 2.
            Assert.Equal(new[] { "مشغولة", "متاحة" }, Ui.Rows(new PosTableListScreen(), "gv_tables").ConvertAll(r => r[2]));
            Assert.Equal("3 1 1", Db.Scalar("select concat(order_type, ' ', order_status, ' ', table_id) from orders"));

            var again = Open(1);
            Assert.Equal("115", Ui.Text(again, "lbl_total"));
            Ui.Call(again, "gv_products_CellMouseClick", null, Row(1));
            // Cart row 2 is the Juice line added on this visit, which the note screen then marks.
            Ui.Call(again, "gv_cart_CellMouseClick", null, Row(2));
            var note = new AddNoteForOrderScreen(again);
            Ui.Type(note, "tb_note", "no ice");
            Ui.Click(note, "btn_add_note_Click");
            Ui.Click(again, "btn_save_Click");
            Assert.Equal("1", Db.Scalar("select count(*) from orders"));
            // The new Juice line is kept as its own line beside the saved one, and the save adds
            // to the single existing order.
            Assert.Equal("Pizza:2:, Juice:1:, Juice:1:no ice", Db.Scalar("select group_concat(products.name, ':', order_products.qty, ':', notes order by order_products.id separator ', ') from order_products join products on products.id = product_id"));
        }

        [Fact]
        public void TheTablesLinesKeepTheirNotesGoWithoutOtherChangesAndAnEmptySaveIsRefused()
        {
            SavedTable();
            var service = new TableService();
            var lines = service.getTableOrder(1);
            lines[1].notes = "no ice";
            Assert.True(service.updateTableOrder(1, 1, lines));
            Assert.Equal(",no ice", Db.Scalar("select group_concat(notes order by id) from order_products"));
            // Passing no new lines and the first saved line as deleted takes Pizza off and leaves
            // Juice.
            Assert.True(service.updateCartWithDeleted(new List<Cart>(), service.getTableOrder(1).GetRange(0, 1)));
            Assert.Equal("Juice", Db.Scalar("select group_concat(name) from order_products join products on products.id = product_id"));
            // An empty cart cannot be saved as a table order.
            Assert.False(service.createTableOrder(1, 1, new List<Cart>()));
        }

        [Fact]
        public void ASavedLineIsTakenOffOnlyWithTheSupervisorsPassword()
        {
            var table = SavedTable();
            Ui.Call(table, "gv_cart_CellMouseClick", null, Row(0));
            // The waiter's password 5 brings the dialog and then a refusal message, and the Pizza
            // line keeps its qty of 2.
            Assert.Equal(new[] { "DialogPassword", "كلمة المرور غير مطابقة" }, Ui.Shown(() => Ui.Click(table, "btn_remove_Click"), dialog =>
            {
                Ui.Type(dialog, "tb_password", "5");
                Ui.Click(dialog, "btn_save_Click");
            }));
            Assert.Equal("2", Db.Scalar("select qty from order_products where product_id = 1"));

            Ui.Shown(() => Ui.Click(table, "btn_remove_Click"), dialog =>
            {
                Ui.Type(dialog, "tb_password", "99");
                Ui.Click(dialog, "btn_save_Click");
            });
            // The supervisor's 99 takes one unit off, 2 to 1, rather than the whole line; the
            // single Juice line then goes entirely.
            Assert.Equal("1", Db.Scalar("select qty from order_products where product_id = 1"));
            Ui.Call(table, "gv_cart_CellMouseClick", null, Row(1));
            Ui.Shown(() => Ui.Click(table, "btn_remove_Click"), dialog =>
            {
                Ui.Type(dialog, "tb_password", "99");
                Ui.Click(dialog, "btn_save_Click");
            });
            Assert.Equal("1", Db.Scalar("select group_concat(product_id) from order_products"));
        }

        [Fact]
        public void TheOrderMovesToAnotherTable()
        {
            var table = SavedTable();
            // Index 0 of the tables combo moves the order to table 2, as the order's and every
            // line's table_id show.
            Ui.Get<ComboBox>(table, "cb_tables").SelectedIndex = 0;
            Ui.Click(table, "btn_move_Click");
            Assert.Equal("2 2", Db.Scalar("select group_concat(distinct table_id) from order_products") + " " + Db.Scalar("select table_id from orders"));
            Assert.Equal(new[] { "متاحة", "مشغولة" }, Ui.Rows(new PosTableListScreen(), "gv_tables").ConvertAll(r => r[2]));
            Assert.Equal("115", Ui.Text(Open(2), "lbl_total"));
        }

        [Fact]
        public void FinishingPrintsTheTableReceiptAndOpensTheTable()
        {
            var table = SavedTable();
            // Pdf.Printed returns the whitespace-free text of the PDFs written while the finish
            // handler ran.
            string printed = Pdf.Printed(() => Ui.Click(table, "btn_finish_Click"));
            // Service and tax both come from the 115 sub total: 10% gives 11.5, 14% gives 16.1,
            // and 115 + 11.5 + 16.1 = 142.6.
            Assert.Equal("3 115 11.5 16.1 142.6", Db.Scalar("select concat(order_status, ' ', sub_total, ' ', service, ' ', tax, ' ', total) from orders"));
            Assert.Equal(new[] { "متاحة", "متاحة" }, Ui.Rows(new PosTableListScreen(), "gv_tables").ConvertAll(r => r[2]));
            Assert.Contains("142.6", printed);
            // The finished order no longer shows on table 1.
            Assert.Equal("0", Ui.Text(Open(1), "lbl_total"));
        }
    }
}
