/*
 * Filters typed along the top drive the sales-by-product report. btn_show sums the product lines
 * ReportService returns for them. The logins grid is filled once in the constructor, and clicking
 * a login lists its products. Both combo boxes start with an empty item, so their indexes run one
 * ahead of the shifts and categories lists. Expenses open in ExpensesReportScreen with the same
 * from and to text.
 */
using PosFastFood.Base;
using PosFastFood.DB;
using PosFastFood.DB.Model;
using PosFastFood.DB.Order;
using PosFastFood.DB.report;
using PosFastFood.DB.Shift;
using PosFastFood.Screens.reportsLog;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PosFastFood.Screens.reports
{
    /// <summary>
    /// Sales by product for dates and times, a shift and a category, with totals and profit; the
    /// logins with their totals and products; the expenses of the same dates.
    /// </summary>
    public class ReportsScreen : Form
    {
        ReportService reportService = new ReportService();
        /// <summary>
        /// Order matches the cb_shift items after the leading empty item.
        /// </summary>
        List<ShiftModel> shifts = new List<ShiftModel>();
        List<Category> categories = new List<Category>();
        /// <summary>
        /// Filled once and never reloaded, so its indexes keep matching the gv_logs rows.
        /// </summary>
        List<LogReport> logs = new List<LogReport>();

        private TextBox tb_from, tb_from_time, tb_to, tb_to_time;
        private ComboBox cb_shift, cb_category;
        private DataGridView gv_products, gv_logs, gv_log_products;
        private Label lbl_total, lbl_profit;

        public ReportsScreen()
        {
            InitializeComponent();
            shifts = reportService.getShifts();
            cb_shift.Items.Add("");
            shifts.ForEach(shift => cb_shift.Items.Add(shift.shiftId + " - " + shift.name + " - " + shift.date));
            categories = new CategoryService().getCategories();
            cb_category.Items.Add("");
            categories.ForEach(category => cb_category.Items.Add(category.name));
            logs = reportService.getLogs();
            logs.ForEach(log => gv_logs.Rows.Add(log.logId, log.name, log.created_at, log.sub_total, log.shipping, log.total));
            Load += (sender, e) => gv_logs.ClearSelection();
        }

        /// <summary>
        /// A range that ends on a date with no time takes in that whole day.
        /// </summary>
        private string endTime()
        {
            // A to-date with an empty time becomes that date at 23:59:59; with both boxes empty,
            // the end stays empty.
            return tb_to_time.Text.Trim() == "" && tb_to.Text.Trim() != "" ? "23:59:59" : tb_to_time.Text.Trim();
        }

        private void btn_show_Click(object sender, EventArgs e)
        {
            // Index 0 is the empty item, and it gives -1, as does no selection; item 3 maps to
            // shifts[2]. The category works the same way.
            int shiftId = cb_shift.SelectedIndex > 0 ? shifts[cb_shift.SelectedIndex - 1].shiftId : -1;
            int categoryId = cb_category.SelectedIndex > 0 ? categories[cb_category.SelectedIndex - 1].id : -1;
            List<Cart> products = reportService.getShiftOrderProducts(tb_from.Text.Trim(), tb_from_time.Text.Trim(), tb_to.Text.Trim(), endTime(), shiftId, categoryId);
            gv_products.Rows.Clear();
            double total = 0;
            double profit = 0;
            foreach (Cart cart in products)
            {
                // getShiftOrderProducts hands the profit in wholeSalePrice
                gv_products.Rows.Add(cart.name, cart.qty, cart.price, cart.wholeSalePrice);
                // The two labels are plain sums of the sales and profit columns shown.
                total += cart.price;
                profit += cart.wholeSalePrice;
            }
            lbl_total.Text = total.ToString();
            lbl_profit.Text = profit.ToString();
        }

        private void gv_logs_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            gv_log_products.Rows.Clear();
            // The row index reads logs directly, since its order matches the grid rows.
            reportService.getLogDetails(logs[e.RowIndex].logId).ForEach(cart => gv_log_products.Rows.Add(cart.name, cart.qty, cart.price));
        }

        private void btn_expenses_Click(object sender, EventArgs e)
        {
            ExpensesReportScreen expensesReportScreen = new ExpensesReportScreen();
            // Trimming after joining drops the space when one part is empty; an empty date and
            // time give "".
            expensesReportScreen.setDate((tb_from.Text.Trim() + " " + tb_from_time.Text.Trim()).Trim(), (tb_to.Text.Trim() + " " + endTime()).Trim());
            expensesReportScreen.showReport();
            expensesReportScreen.ShowDialog();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            FormBuilder.label(this, "من", 10, 14, 30);
            tb_from = FormBuilder.textBox(this, "tb_from", 40, 10, 100);
            tb_from_time = FormBuilder.textBox(this, "tb_from_time", 145, 10, 70);
            FormBuilder.label(this, "الى", 225, 14, 30);
            tb_to = FormBuilder.textBox(this, "tb_to", 255, 10, 100);
            tb_to_time = FormBuilder.textBox(this, "tb_to_time", 360, 10, 70);
            FormBuilder.label(this, "الوردية", 440, 14, 50);
            cb_shift = FormBuilder.comboBox(this, "cb_shift", 490, 10, 200);
            FormBuilder.label(this, "القسم", 700, 14, 45);
            cb_category = FormBuilder.comboBox(this, "cb_category", 745, 10, 130);
            FormBuilder.button(this, "btn_show", "عرض", 885, 6, btn_show_Click, 90);
            FormBuilder.button(this, "btn_expenses", "المصروفات", 985, 6, btn_expenses_Click, 110);
            gv_products = FormBuilder.grid(this, "gv_products", 10, 50, 540, 470, "الصنف", "الكمية", "المبيعات", "الربح");
            FormBuilder.label(this, "الاجمالى", 10, 530, 60);
            lbl_total = FormBuilder.label(this, "0", 70, 530, 120);
            FormBuilder.label(this, "الربح", 200, 530, 50);
            lbl_profit = FormBuilder.label(this, "0", 250, 530, 120);
            gv_logs = FormBuilder.grid(this, "gv_logs", 560, 50, 540, 260, "#", "المستخدم", "الدخول", "الاجمالى الفرعى", "التوصيل", "الاجمالى");
            gv_logs.CellMouseClick += new DataGridViewCellMouseEventHandler(gv_logs_CellMouseClick);
            gv_log_products = FormBuilder.grid(this, "gv_log_products", 560, 320, 540, 200, "الصنف", "الكمية", "المبيعات");
            ClientSize = new Size(1110, 560);
            Name = "ReportsScreen";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "التقارير";
            ResumeLayout(false);
        }
    }
}
