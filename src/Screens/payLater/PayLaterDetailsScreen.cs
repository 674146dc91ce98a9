/*
 * Lists customers with pay-later orders and, for the one clicked, those orders with collected and
 * remaining amounts. The collect button opens DialogPayLaterCollect for the chosen order, and
 * updateCollected is the way the new amount comes back, changing only that order in memory and its
 * grid row.
 */
using PosFastFood.Base;
using PosFastFood.DB.Order;
using PosFastFood.Screens.dialog;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PosFastFood.Screens.payLater
{
    /// <summary>
    /// Customers with open pay-later orders; a chosen customer's orders with what is collected
    /// and what remains, collected through DialogPayLaterCollect.
    /// </summary>
    public class PayLaterDetailsScreen : Form
    {
        OrderPayLaterService orderPayLaterService = new OrderPayLaterService();
        HelperForm helperForm = new HelperForm();
        /// <summary>
        /// Each Order here stands for one customer row, with its total in the last column.
        /// </summary>
        List<Order> customers = new List<Order>();
        List<Order> orders = new List<Order>();
        int orderIndex = -1;

        private DataGridView gv_customers;
        private DataGridView gv_orders;

        public PayLaterDetailsScreen()
        {
            InitializeComponent();
            Load += (sender, e) => gv_customers.ClearSelection();
            customers = orderPayLaterService.getPayLaterOrders();
            customers.ForEach(order => gv_customers.Rows.Add(order.customer.id, order.customer.name, order.customer.phone, order.total));
        }

        private void gv_customers_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            // Reset before the reload so an index from the previous customer's list can't point
            // into the new one.
            orderIndex = -1;
            gv_orders.Rows.Clear();
            orders = orderPayLaterService.getPayLaterOrders(customers[e.RowIndex].customer.id);
            // Remaining is total less collected.
            orders.ForEach(order => gv_orders.Rows.Add(order.id, order.total, order.collected, order.total - order.collected, order.date));
            gv_orders.ClearSelection();
        }

        private void gv_orders_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            orderIndex = e.RowIndex;
        }

        private void btn_collect_Click(object sender, EventArgs e)
        {
            if (orderIndex < 0)
            {
                helperForm.showMessage("من فضلك قم باختيار الفاتورة");
                return;
            }
            Order order = orders[orderIndex];
            new DialogPayLaterCollect(this, order.id, order.collected, order.total).ShowDialog();
        }

        /// <summary>
        /// Uses orderIndex as it was when the dialog opened; the modal dialog keeps the grids from
        /// being clicked meanwhile. Example: total 150, collected 50, a payment of 30 makes
        /// collected 80 and remaining 70. The customers grid is not refreshed.
        /// </summary>
        public void updateCollected(double collected)
        {
            Order order = orders[orderIndex];
            order.collected += collected;
            gv_orders.Rows[orderIndex].SetValues(order.id, order.total, order.collected, order.total - order.collected, order.date);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            gv_customers = FormBuilder.grid(this, "gv_customers", 10, 10, 400, 520, "#", "العميل", "التليفون", "عدد الفواتير");
            gv_customers.CellMouseClick += new DataGridViewCellMouseEventHandler(gv_customers_CellMouseClick);
            gv_orders = FormBuilder.grid(this, "gv_orders", 420, 10, 520, 520, "#", "الاجمالى", "المحصل", "المتبقى", "التاريخ");
            gv_orders.CellMouseClick += new DataGridViewCellMouseEventHandler(gv_orders_CellMouseClick);
            FormBuilder.button(this, "btn_collect", "تحصيل", 420, 540, btn_collect_Click);
            ClientSize = new Size(950, 590);
            Name = "PayLaterDetailsScreen";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "حسابات الآجل";
            ResumeLayout(false);
        }
    }
}
