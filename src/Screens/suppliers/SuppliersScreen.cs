/*
 * Three grids form a chain: a supplier click loads that supplier's invoices, and an invoice click
 * loads that invoice's payments. supplierIndex and invoiceIndex index the suppliers and invoices
 * lists, whose order matches the grid rows. Choosing or deleting a supplier resets the invoice
 * index and clears the payments grid. Every invoice or payment change also reloads the suppliers
 * grid, refreshing its debit column.
 */
using PosFastFood.Base;
using PosFastFood.DB.Supplier;
using PosFastFood.DB.Suppliers.Invoice;
using PosFastFood.DB.Suppliers.InvoicePayment;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PosFastFood.Screens.suppliers
{
    /// <summary>
    /// Suppliers with what is owed to them, a chosen supplier's invoices, and a chosen invoice's
    /// payments; each payment lowers what the invoice still owes.
    /// </summary>
    public class SuppliersScreen : Form
    {
        SupplierService supplierService = new SupplierService();
        InvoiceService invoiceService = new InvoiceService();
        InvoicePaymentService invoicePaymentService = new InvoicePaymentService();
        HelperForm helperForm = new HelperForm();
        List<SupplierModel> suppliers = new List<SupplierModel>();
        List<InvoiceModel> invoices = new List<InvoiceModel>();
        /// <summary>
        /// -1 means no supplier is chosen.
        /// </summary>
        int supplierIndex = -1;
        /// <summary>
        /// -1 means no invoice is chosen; otherwise it indexes the invoices of the supplier last
        /// loaded.
        /// </summary>
        int invoiceIndex = -1;

        private DataGridView gv_suppliers;
        private DataGridView gv_invoices;
        private DataGridView gv_payments;
        private TextBox tb_name;
        private TextBox tb_phone;
        private TextBox tb_type;
        private TextBox tb_description;
        private TextBox tb_cost;
        private TextBox tb_payment;

        public SuppliersScreen()
        {
            InitializeComponent();
            Load += (sender, e) => gv_suppliers.ClearSelection();
            loadSuppliers();
        }

        private void loadSuppliers()
        {
            gv_suppliers.Rows.Clear();
            suppliers = supplierService.getSuppliers();
            suppliers.ForEach(supplier => gv_suppliers.Rows.Add(supplier.id, supplier.name, supplier.phone, supplier.type, supplier.debit));
            // Keeps the chosen row highlighted after a reload. The bounds check covers a list that
            // came back shorter.
            if (supplierIndex >= 0 && supplierIndex < suppliers.Count)
            {
                gv_suppliers.Rows[supplierIndex].Selected = true;
            }
        }

        private bool supplierSelected()
        {
            if (supplierIndex == -1)
            {
                helperForm.showMessage("من فضلك قم باختيار المورد");
                return false;
            }
            return true;
        }

        private bool invoiceSelected()
        {
            if (invoiceIndex == -1)
            {
                helperForm.showMessage("من فضلك قم باختيار الفاتورة");
                return false;
            }
            return true;
        }

        /// <summary>
        /// An empty box fails validData, and a non-number shows the not-a-number message; only text
        /// passing both is accepted.
        /// </summary>
        private bool validCost(TextBox cost)
        {
            if (!helperForm.validData(new List<TextBox> { cost }))
            {
                return false;
            }
            if (!helperForm.validNumberWithoutMessage(cost.Text))
            {
                helperForm.erorrMessageNotNumber();
                return false;
            }
            return true;
        }

        private void btn_add_Click(object sender, EventArgs e)
        {
            if (helperForm.validData(new List<TextBox> { tb_name }))
            {
                // Only the name is required; phone and type may be empty.
                if (supplierService.addSupplier(tb_name.Text, tb_phone.Text, tb_type.Text).id > 0)
                {
                    helperForm.successMessageSaved();
                    // After an add, no supplier stays chosen, so loadSuppliers highlights nothing.
                    supplierIndex = -1;
                    loadSuppliers();
                }
            }
        }

        private void btn_update_Click(object sender, EventArgs e)
        {
            if (supplierSelected() && helperForm.validData(new List<TextBox> { tb_name }))
            {
                // supplierIndex is kept, so the reload highlights the same row position.
                if (supplierService.updateSupplier(suppliers[supplierIndex].id, tb_name.Text, tb_phone.Text, tb_type.Text).id > 0)
                {
                    helperForm.showMessage("تم التعديل بنجاح");
                    loadSuppliers();
                }
            }
        }

        private void btn_delete_Click(object sender, EventArgs e)
        {
            if (supplierSelected() && supplierService.deleteSupplier(suppliers[supplierIndex].id))
            {
                helperForm.deleteMessageSuccessfully();
                supplierIndex = -1;
                // Both indexes reset so neither points into data tied to the deleted supplier.
                invoiceIndex = -1;
                gv_invoices.Rows.Clear();
                gv_payments.Rows.Clear();
                loadSuppliers();
            }
        }

        private void gv_suppliers_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                supplierIndex = e.RowIndex;
                tb_name.Text = suppliers[supplierIndex].name;
                tb_phone.Text = suppliers[supplierIndex].phone;
                tb_type.Text = suppliers[supplierIndex].type;
                // Switching supplier drops the previous invoice selection and its payments.
                invoiceIndex = -1;
                gv_payments.Rows.Clear();
                loadInvoices();
            }
        }

        private void loadInvoices()
        {
            gv_invoices.Rows.Clear();
            // Needs a valid supplierIndex.
            invoices = invoiceService.getInvoices(suppliers[supplierIndex].id);
            invoices.ForEach(invoice => gv_invoices.Rows.Add(invoice.id, invoice.description, invoice.cost));
        }

        private void btn_add_invoice_Click(object sender, EventArgs e)
        {
            if (supplierSelected() && validCost(tb_cost))
            {
                if (invoiceService.addInvoice(tb_description.Text, tb_cost.Text, suppliers[supplierIndex].id).id > 0)
                {
                    tb_description.Text = "";
                    tb_cost.Text = "";
                    loadInvoices();
                    // Reloads suppliers so the debit column reflects the new invoice.
                    loadSuppliers();
                }
            }
        }

        private void btn_update_invoice_Click(object sender, EventArgs e)
        {
            if (invoiceSelected() && validCost(tb_cost))
            {
                if (invoiceService.updateInvoice(invoices[invoiceIndex].id, tb_description.Text, tb_cost.Text).id > 0)
                {
                    loadInvoices();
                    loadSuppliers();
                }
            }
        }

        private void btn_delete_invoice_Click(object sender, EventArgs e)
        {
            if (invoiceSelected() && invoiceService.deleteInvoice(invoices[invoiceIndex].id))
            {
                // The deleted invoice's payments are cleared along with its selection.
                invoiceIndex = -1;
                gv_payments.Rows.Clear();
                loadInvoices();
                loadSuppliers();
            }
        }

        private void gv_invoices_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                invoiceIndex = e.RowIndex;
                tb_description.Text = invoices[invoiceIndex].description;
                tb_cost.Text = invoices[invoiceIndex].cost.ToString();
                loadPayments();
            }
        }

        private void loadPayments()
        {
            gv_payments.Rows.Clear();
            invoicePaymentService.getInvoicesPayment(invoices[invoiceIndex].id)
                .ForEach(payment => gv_payments.Rows.Add(payment.id, payment.cost, payment.created_at));
        }

        private void btn_add_payment_Click(object sender, EventArgs e)
        {
            if (invoiceSelected() && validCost(tb_payment))
            {
                if (invoicePaymentService.addInvoicePayment(tb_payment.Text, invoices[invoiceIndex].id, suppliers[supplierIndex].id).id > 0)
                {
                    tb_payment.Text = "";
                    // loadInvoices does not touch invoiceIndex, but the saved copy keeps the
                    // selection pointing at the same row of the new list.
                    int index = invoiceIndex;
                    loadInvoices();
                    invoiceIndex = index;
                    // Refreshed from the reloaded invoice, so the box shows the amount after the
                    // payment.
                    tb_cost.Text = invoices[invoiceIndex].cost.ToString();
                    loadPayments();
                    loadSuppliers();
                }
            }
        }

        /// <summary>
        /// Puts the caption 240 to the right of a 230-wide box and returns the box.
        /// </summary>
        private TextBox field(string name, string text, int x, int y)
        {
            FormBuilder.label(this, text, x + 240, y, 80);
            return FormBuilder.textBox(this, name, x, y, 230);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            gv_suppliers = FormBuilder.grid(this, "gv_suppliers", 10, 10, 600, 200, "#", "الاسم", "التليفون", "النوع", "المديونية");
            gv_suppliers.CellMouseClick += new DataGridViewCellMouseEventHandler(gv_suppliers_CellMouseClick);
            tb_name = field("tb_name", "الاسم", 620, 10);
            tb_phone = field("tb_phone", "التليفون", 620, 44);
            tb_type = field("tb_type", "النوع", 620, 78);
            FormBuilder.button(this, "btn_add", "اضافة", 620, 116, btn_add_Click, 72);
            FormBuilder.button(this, "btn_update", "تعديل", 699, 116, btn_update_Click, 72);
            FormBuilder.button(this, "btn_delete", "حذف", 778, 116, btn_delete_Click, 72);

            gv_invoices = FormBuilder.grid(this, "gv_invoices", 10, 220, 600, 190, "#", "البيان", "المتبقى");
            gv_invoices.CellMouseClick += new DataGridViewCellMouseEventHandler(gv_invoices_CellMouseClick);
            tb_description = field("tb_description", "البيان", 620, 220);
            tb_cost = field("tb_cost", "المبلغ", 620, 254);
            FormBuilder.button(this, "btn_add_invoice", "اضافة", 620, 292, btn_add_invoice_Click, 72);
            FormBuilder.button(this, "btn_update_invoice", "تعديل", 699, 292, btn_update_invoice_Click, 72);
            FormBuilder.button(this, "btn_delete_invoice", "حذف", 778, 292, btn_delete_invoice_Click, 72);

            gv_payments = FormBuilder.grid(this, "gv_payments", 10, 420, 600, 170, "#", "المدفوع", "التاريخ");
            tb_payment = field("tb_payment", "دفعة", 620, 420);
            FormBuilder.button(this, "btn_add_payment", "دفع", 620, 458, btn_add_payment_Click);

            ClientSize = new Size(950, 600);
            Name = "SuppliersScreen";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "الموردين";
            ResumeLayout(false);
        }
    }
}
