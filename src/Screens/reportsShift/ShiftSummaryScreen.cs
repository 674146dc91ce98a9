/*
 * loadSummary collects the figures for the shift in UserSession.shiftId from ReportService and
 * other services and fills the grids and labels. It runs again after each added expense. Profit is
 * the sum of the product lines minus the discount, kept in a field. Its label stays hidden until
 * showProfit runs; btn_profit only opens DialogPassword with this form. closeShift ends the shift
 * and zeroes the session ids.
 */
using PosFastFood.Base;
using PosFastFood.DB;
using PosFastFood.DB.Expenses;
using PosFastFood.DB.Order;
using PosFastFood.DB.Report;
using PosFastFood.DB.report;
using PosFastFood.DB.Returns;
using PosFastFood.DB.User;
using PosFastFood.Screens.dialog;
using PosFastFood.Screens.reportsLog;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PosFastFood.Screens.reportsShift
{
    /// <summary>
    /// The open shift's figures: sales by type, tax, service, shipping, discount, loans, returns,
    /// expenses, pay-later money collected and stock value; the profit after a supervisor's
    /// password; expenses added; and the shift closed.
    /// </summary>
    public class ShiftSummaryScreen : Form
    {
        ReportService reportService = new ReportService();
        ExpensesService expensesService = new ExpensesService();
        HelperForm helperForm = new HelperForm();
        /// <summary>
        /// Rebuilt by each loadSummary, so showProfit can show it without another query.
        /// </summary>
        double profit;
        /// <summary>
        /// Once true, later reloads also refresh lbl_profit.
        /// </summary>
        bool profitShown = false;

        private DataGridView gv_products;
        private DataGridView gv_delivery;
        private DataGridView gv_returns;
        private Label lbl_start, lbl_takeaway, lbl_delivery, lbl_tables, lbl_counts, lbl_tax, lbl_service, lbl_shipping,
            lbl_discount, lbl_loans, lbl_returns, lbl_expenses, lbl_collected, lbl_store, lbl_net, lbl_profit;
        private TextBox tb_expense_description;
        private TextBox tb_expense_cost;
        private ComboBox cb_expense_type;

        public ShiftSummaryScreen()
        {
            InitializeComponent();
            Load += (sender, e) => gv_products.ClearSelection();
            loadSummary();
        }

        private void loadSummary()
        {
            int shiftId = UserSession.shiftId;
            gv_products.Rows.Clear();
            List<Cart> products = reportService.getShift(shiftId);
            // Reset before summing so that a reload does not add the lines twice.
            profit = 0;
            foreach (Cart cart in products)
            {
                // getShift hands the line's profit in wholeSalePrice
                gv_products.Rows.Add(cart.name, cart.qty, cart.price, cart.wholeSalePrice);
                profit += cart.wholeSalePrice;
            }
            Order totals = reportService.getOrdersTotal(shiftId);
            Order figures = reportService.getShiftServiceTax(shiftId);
            double returns = reportService.getProductReturns(shiftId);
            // Expenses and collected pay-later money are fetched without passing a shift id.
            double expenses = expensesService.getTotalExpenses();
            double collected = new OrderPayLaterService().getCollectedOrdersPerShift();
            SystemCount store = reportService.getSystemCount();

            lbl_start.Text = reportService.getCurrentShift().date;
            lbl_takeaway.Text = totals.order_takeway_total.ToString();
            lbl_delivery.Text = totals.order_delivery_total.ToString();
            lbl_tables.Text = totals.order_tables_total.ToString();
            lbl_counts.Text = figures.order_takeway_count + " / " + figures.order_delivery_count + " / " + figures.order_tables_count;
            lbl_tax.Text = figures.tax.ToString();
            lbl_service.Text = figures.service.ToString();
            lbl_shipping.Text = figures.shipping.ToString();
            lbl_discount.Text = figures.discount.ToString();
            lbl_loans.Text = figures.loans.ToString();
            lbl_returns.Text = returns.ToString();
            lbl_expenses.Text = expenses.ToString();
            lbl_collected.Text = collected.ToString();
            lbl_store.Text = store.products_price + " / " + store.products_wholesale_price;
            double sales = totals.order_takeway_total + totals.order_delivery_total + totals.order_tables_total;
            // Net drawer is sales plus collected, minus expenses, returns and loans. For example,
            // 1000 + 200 − 150 − 50 − 100 = 900. Tax, service, shipping and discount are not part
            // of this sum.
            lbl_net.Text = (sales + collected - expenses - returns - figures.loans).ToString();
            // The discount comes off the summed line profit once per load; for example, 300 − 20 =
            // 280.
            profit -= figures.discount;
            if (profitShown)
            {
                lbl_profit.Text = profit.ToString();
            }

            gv_delivery.Rows.Clear();
            reportService.getShiftDeliveryOrders(shiftId).ForEach(delivery => gv_delivery.Rows.Add(delivery.name, delivery.orders_count, delivery.shipping));
            gv_returns.Rows.Clear();
            new ReturnService().getProductsReturns().ForEach(cart => gv_returns.Rows.Add(cart.name, cart.qty, cart.price));
        }

        public void showProfit()
        {
            profitShown = true;
            // InitializeComponent hides this label, so it must be made visible here.
            lbl_profit.Visible = true;
            lbl_profit.Text = profit.ToString();
        }

        private void btn_profit_Click(object sender, EventArgs e)
        {
            new DialogPassword(this).ShowDialog();
        }

        private void btn_add_expense_Click(object sender, EventArgs e)
        {
            if (!helperForm.validData(new List<TextBox> { tb_expense_description, tb_expense_cost }))
            {
                return;
            }
            if (!helperForm.validNumberWithoutMessage(tb_expense_cost.Text))
            {
                helperForm.erorrMessageNotNumber();
                return;
            }
            // The two combo items are expense types 1 and 2, so SelectedIndex + 1 gives the type.
            // A positive returned id means the expense was saved.
            if (expensesService.addExpenses(tb_expense_description.Text, double.Parse(tb_expense_cost.Text), cb_expense_type.SelectedIndex + 1).id > 0)
            {
                tb_expense_description.Text = "";
                tb_expense_cost.Text = "";
                // Reloads so the expenses and net drawer figures include the new expense.
                loadSummary();
            }
        }

        private void btn_expenses_Click(object sender, EventArgs e)
        {
            ExpensesReportScreen expensesReportScreen = new ExpensesReportScreen();
            expensesReportScreen.currentShift(UserSession.shiftId);
            expensesReportScreen.showReport();
            expensesReportScreen.ShowDialog();
        }

        /// <summary>
        /// The shift ends and its open orders move to the next one; the session forgets the
        /// user and the shift, so the next login opens a new shift.
        /// </summary>
        internal bool closeShift()
        {
            // Read before the session is cleared, because the order move below still needs it.
            int shiftId = UserSession.shiftId;
            // If closing fails, orders and session stay as they were.
            if (!new AuthService().closeShift(shiftId))
            {
                return false;
            }
            new OrderService().deporationOrders(shiftId);
            // Zeroing the shift, user and log ids is what makes the next login start fresh.
            UserSession.shiftId = 0;
            UserSession.id = 0;
            UserSession.logId = 0;
            return true;
        }

        /// <summary>
        /// Back to the login; the main screen closes once this summary has.
        /// </summary>
        private void btn_close_shift_Click(object sender, EventArgs e)
        {
            if (closeShift())
            {
                helperForm.openForm(this, new LoginScreen(), true);
            }
        }

        /// <summary>
        /// Draws the caption to the right of the value label; with x 500 and width 125 it sits at
        /// 630. Returns the value label, which starts as "0".
        /// </summary>
        private Label figure(string text, int x, int y, int width = 125)
        {
            FormBuilder.label(this, text, x + width + 5, y, 120);
            return FormBuilder.label(this, "0", x, y, width);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            gv_products = FormBuilder.grid(this, "gv_products", 10, 10, 480, 300, "الصنف", "الكمية", "المبيعات", "الربح");
            gv_delivery = FormBuilder.grid(this, "gv_delivery", 10, 320, 235, 200, "الدليفرى", "الطلبات", "التوصيل");
            gv_returns = FormBuilder.grid(this, "gv_returns", 255, 320, 235, 200, "المرتجع", "الكمية", "القيمة");

            lbl_start = figure("بداية الوردية", 500, 10, 160);
            lbl_takeaway = figure("تيك اواى", 500, 38);
            lbl_delivery = figure("توصيل", 500, 66);
            lbl_tables = figure("الطاولات", 500, 94);
            lbl_counts = figure("عدد الطلبات", 500, 122);
            lbl_tax = figure("الضريبة", 500, 150);
            lbl_service = figure("الخدمة", 500, 178);
            lbl_shipping = figure("التوصيل", 500, 206);
            lbl_discount = figure("الخصم", 500, 234);
            lbl_loans = figure("السلف", 500, 262);
            lbl_returns = figure("المرتجعات", 500, 290);
            lbl_expenses = figure("المصروفات", 500, 318);
            lbl_collected = figure("تحصيل الآجل", 500, 346);
            lbl_store = figure("قيمة المخزن", 500, 374);
            lbl_net = figure("صافى الدرج", 500, 402);
            lbl_net.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            lbl_profit = figure("الربح", 500, 430);
            lbl_profit.Text = "";
            lbl_profit.Visible = false;
            FormBuilder.button(this, "btn_profit", "عرض الربح", 500, 460, btn_profit_Click, 250);

            FormBuilder.label(this, "البيان", 1020, 10, 80);
            tb_expense_description = FormBuilder.textBox(this, "tb_expense_description", 790, 10, 220);
            FormBuilder.label(this, "المبلغ", 1020, 44, 80);
            tb_expense_cost = FormBuilder.textBox(this, "tb_expense_cost", 790, 44, 220);
            FormBuilder.label(this, "النوع", 1020, 78, 80);
            cb_expense_type = FormBuilder.comboBox(this, "cb_expense_type", 790, 78, 220);
            cb_expense_type.Items.AddRange(new object[] { Constants.getExpensesType(1), Constants.getExpensesType(2) });
            cb_expense_type.SelectedIndex = 0;
            FormBuilder.button(this, "btn_add_expense", "اضافة مصروف", 790, 112, btn_add_expense_Click, 220);
            FormBuilder.button(this, "btn_expenses", "مصروفات الوردية", 790, 154, btn_expenses_Click, 220);
            FormBuilder.button(this, "btn_close_shift", "اغلاق الوردية", 790, 460, btn_close_shift_Click, 220);

            ClientSize = new Size(1110, 530);
            Name = "ShiftSummaryScreen";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "ملخص الوردية";
            ResumeLayout(false);
        }
    }
}
