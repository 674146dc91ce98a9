/*
 * Works the suppliers screen through its handlers. It covers adding, updating and deleting a
 * supplier, and adding invoices that build the supplier's debit in column 4 of its row. It also
 * covers paying against an invoice and refusing an invoice when no supplier is chosen or the cost
 * is not a number. Ui.Shown closes the message boxes the handlers show.
 */
using PosFastFood.Screens.suppliers;
using System.Windows.Forms;
using Xunit;

namespace PosFastFood.Tests
{
    public class SuppliersScreenTests
    {
        public SuppliersScreenTests()
        {
            Db.Reset();
            Db.Login();
        }

        /// <summary>
        /// Runs the grid's CellMouseClick handler for the given row, as a left click on it would.
        /// </summary>
        static void Pick(SuppliersScreen screen, string grid, int row)
        {
            Ui.Call(screen, grid + "_CellMouseClick", null, new DataGridViewCellMouseEventArgs(0, row, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
        }

        static void Invoice(SuppliersScreen screen, string description, string cost)
        {
            Ui.Type(screen, "tb_description", description);
            Ui.Type(screen, "tb_cost", cost);
            Ui.Click(screen, "btn_add_invoice_Click");
        }

        [Fact]
        public void ASuppliersInvoicesMakeItsDebitAndAPaymentLowersItsInvoice()
        {
            var screen = new SuppliersScreen();
            Ui.Type(screen, "tb_name", "Farm");
            Ui.Type(screen, "tb_type", "meat");
            Ui.Shown(() => Ui.Click(screen, "btn_add_Click"));
            Pick(screen, "gv_suppliers", 0);
            Invoice(screen, "beef", "500");
            Invoice(screen, "lamb", "250");
            // The debit is the sum of the invoices, 500 + 250 = 750.
            Assert.Equal("750", Ui.Rows(screen, "gv_suppliers")[0][4]);

            Pick(screen, "gv_invoices", 0);
            Ui.Type(screen, "tb_payment", "200");
            Ui.Click(screen, "btn_add_payment_Click");
            // Row 0 is the beef invoice, so the 200 payment leaves 500 − 200 = 300 on it and the
            // debit falls to 750 − 200 = 550.
            Assert.Equal("300", Ui.Rows(screen, "gv_invoices")[0][2]);
            Assert.Equal("200", Ui.Rows(screen, "gv_payments")[0][1]);
            Assert.Equal("550", Ui.Rows(screen, "gv_suppliers")[0][4]);
            Ui.Shown(() => Ui.Click(screen, "btn_update_invoice_Click"));
            Assert.Equal("300", Db.Scalar("select cost from invoices where description = 'beef'"));
            Pick(screen, "gv_invoices", 1);
            Ui.Click(screen, "btn_delete_invoice_Click");
            // Deleting the 250 lamb invoice in row 1 takes the debit from 550 to 300.
            Assert.Equal("300", Ui.Rows(screen, "gv_suppliers")[0][4]);
        }

        [Fact]
        public void ANonNumericCostIsRefused()
        {
            Db.Exec("insert into suppliers (name) values ('Farm')");
            var screen = new SuppliersScreen();
            // Without a picked supplier the first attempt stops at one message; after the pick,
            // "five" stops at another, so no invoice is stored.
            Assert.Equal(new[] { "من فضلك قم باختيار المورد" }, Ui.Shown(() => Invoice(screen, "beef", "500")));
            Pick(screen, "gv_suppliers", 0);
            Assert.Equal(new[] { "من فضلك قم بادخال العدد بشكل سليم" }, Ui.Shown(() => Invoice(screen, "beef", "five")));
            Assert.Equal("0", Db.Scalar("select count(*) from invoices"));
        }

        [Fact]
        public void ASupplierIsUpdatedAndDeleted()
        {
            Db.Exec("insert into suppliers (name) values ('Farm')");
            var screen = new SuppliersScreen();
            Pick(screen, "gv_suppliers", 0);
            Ui.Type(screen, "tb_phone", "0155");
            Ui.Shown(() => Ui.Click(screen, "btn_update_Click"));
            Assert.Equal("0155", Ui.Rows(screen, "gv_suppliers")[0][2]);
            Pick(screen, "gv_suppliers", 0);
            Ui.Shown(() => Ui.Click(screen, "btn_delete_Click"));
            Assert.Empty(Ui.Rows(screen, "gv_suppliers"));
        }
    }
}
