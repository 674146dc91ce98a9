/*
 * Shows the orders from getLastOrders(100) and the open delivery orders in two grids, and acts on
 * the one chosen. A click on an order row loads its lines into order, which print, cancel,
 * discount, line edits and returns then work on; loadOrders clears that choice after every saved
 * change. Changes to an order go through allowed(), which needs the flag set by
 * setUpdateOrderPermission. The delivery grid is handled apart through deliveryIndex, with the
 * delivery users loaded once in the constructor and shared by both grids and the combo.
 */
using PosFastFood.Base;
using PosFastFood.DB;
using PosFastFood.DB.customer;
using PosFastFood.DB.Order;
using PosFastFood.DB.Returns;
using PosFastFood.DB.User;
using PosFastFood.printing.order;
using PosFastFood.Screens.dialog;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PosFastFood.Screens.orders
{
    /// <summary>
    /// The last orders and one order's lines, reprinted; delivery orders still out; and, after
    /// a supervisor's password, orders cancelled, discounted, edited and lines returned.
    /// </summary>
    public class OrdersScreen : Form
    {
        OrderService orderService = new OrderService();
        ReturnService returnService = new ReturnService();
        ProductService productService = new ProductService();
        HelperForm helperForm = new HelperForm();
        List<Order> orders = new List<Order>();
        List<Order> deliveryOrders = new List<Order>();
        /// <summary>
        /// Loaded once; the combo items are added in the same order with no blank entry, so combo
        /// index i is deliveries[i].
        /// </summary>
        List<UserModel> deliveries = new List<UserModel>();
        Order order;
        /// <summary>
        /// Row of gv_lines, or -1 for none; drawLines sets it back to -1, so a line has to be
        /// clicked again after each redraw.
        /// </summary>
        int lineIndex = -1;
        int deliveryIndex = -1;
        /// <summary>
        /// Only ever set to true here, so once granted it holds while this screen is open.
        /// </summary>
        bool updateOrderPermission = false;

        private DataGridView gv_orders;
        private DataGridView gv_lines;
        private DataGridView gv_delivery;
        private TextBox tb_discount;
        private ComboBox cb_delivery;

        public OrdersScreen()
        {
            InitializeComponent();
            Load += (sender, e) => gv_orders.ClearSelection();
            // Must come before loadOrders, which looks up each delivery order's delivery name in
            // this list.
            deliveries = new AuthService().getUsers(Constants.USER_TYPE_DELIVERY);
            deliveries.ForEach(delivery => cb_delivery.Items.Add(delivery.name));
            loadOrders();
        }

        public void setUpdateOrderPermission()
        {
            updateOrderPermission = true;
        }

        private void loadOrders()
        {
            gv_orders.Rows.Clear();
            orders = orderService.getLastOrders(100);
            orders.ForEach(item => gv_orders.Rows.Add(item.id, item.shift_order_no, Constants.getOrderType(item.order_type),
                Constants.getOrderStatus(item.order_status), item.customer.name, item.delivery_name, item.total, item.deposit, item.date));
            gv_orders.ClearSelection();
            gv_lines.Rows.Clear();
            // Clearing order makes orderSelected fail until a row is clicked again, since the
            // reloaded list may hold different rows.
            order = null;
            gv_delivery.Rows.Clear();
            deliveryOrders = orderService.getDeliveryOrdersNotFinished();
            deliveryOrders.ForEach(item => gv_delivery.Rows.Add(item.id, item.shift_order_no, item.customer.name, item.customer.phone,
                deliveries.Find(delivery => delivery.id == item.delivery_id)?.name ?? "", item.total));
            gv_delivery.ClearSelection();
            deliveryIndex = -1;
        }

        private void gv_orders_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A click on the header row gives -1.
            if (e.RowIndex < 0)
            {
                return;
            }
            Order listed = orders[e.RowIndex];
            // The returned order brings the lines; the header fields below are copied onto it from
            // the listed row. Discount and shipping are not among them, so updateTotals uses the
            // values getOrderProducts set.
            order = orderService.getOrderProducts(listed.id);
            order.id = listed.id;
            order.order_type = listed.order_type;
            order.order_status = listed.order_status;
            order.delivery_id = listed.delivery_id;
            order.delivery_name = listed.delivery_name;
            order.service = listed.service;
            order.tax = listed.tax;
            order.deposit = listed.deposit;
            order.customer = listed.customer;
            // The customer object's id wins when above 0; with customer.id 0 and customer_id 7 the
            // order keeps 7.
            order.customer_id = listed.customer.id > 0 ? listed.customer.id : listed.customer_id;
            drawLines();
        }

        private void drawLines()
        {
            gv_lines.Rows.Clear();
            order.carts.ForEach(cart => gv_lines.Rows.Add(cart.name, cart.qty, cart.price, cart.notes));
            gv_lines.ClearSelection();
            lineIndex = -1;
        }

        private void gv_lines_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // May be -1 from a header click, which the button handlers treat as no line.
            lineIndex = e.RowIndex;
        }

        private bool orderSelected()
        {
            if (order == null)
            {
                helperForm.showMessage("من فضلك قم باختيار الطلب");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Changing an order needs a supervisor: without the permission the password is asked
        /// for, and the change is not made.
        /// </summary>
        private bool allowed()
        {
            if (!orderSelected())
            {
                return false;
            }
            if (!updateOrderPermission)
            {
                // False is returned even after the dialog, so the change needs a second press once
                // setUpdateOrderPermission has set the flag.
                new DialogPassword(this).ShowDialog();
                return false;
            }
            return true;
        }

        private void btn_print_Click(object sender, EventArgs e)
        {
            if (orderSelected())
            {
                // The second argument is true only for table orders.
                OrderPrinter.print(order, order.order_type == Constants.ORDER_TYPE_TABLE);
            }
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // deleteOrder runs only when allowed() passes, and gets the lines as loaded or as
            // edited so far.
            if (allowed() && orderService.deleteOrder(order.id, order.carts))
            {
                helperForm.showMessage("تم الغاء الطلب");
                loadOrders();
            }
        }

        private void btn_discount_Click(object sender, EventArgs e)
        {
            if (!allowed())
            {
                return;
            }
            if (!helperForm.validNumberWithoutMessage(tb_discount.Text))
            {
                helperForm.erorrMessageNotNumber();
                return;
            }
            // Parsed only after the number check; the discount is saved on its own first, then the
            // totals are worked out again from it.
            order.discount = double.Parse(tb_discount.Text);
            if (orderService.updateDiscount(order.id, order.discount) && updateTotals())
            {
                helperForm.successMessageSaved();
                loadOrders();
            }
        }

        /// <summary>
        /// One unit less of the chosen line in the edit; its last unit takes the line away.
        /// </summary>
        private void btn_line_minus_Click(object sender, EventArgs e)
        {
            if (!allowed())
            {
                return;
            }
            if (lineIndex < 0)
            {
                helperForm.showMessage("من فضلك قم باختيار الصنف");
                return;
            }
            // Only the lines in memory change; nothing is saved until the save edit button. A line
            // at qty 1 drops to 0 and is removed.
            if (--order.carts[lineIndex].qty == 0)
            {
                order.carts.RemoveAt(lineIndex);
            }
            drawLines();
        }

        /// <summary>
        /// The edited lines replace the order's lines, the stock follows, and the totals are
        /// worked out again with the settings' tax.
        /// </summary>
        private void btn_save_edit_Click(object sender, EventArgs e)
        {
            if (!allowed())
            {
                return;
            }
            // An edit that leaves no lines is refused; the order is to be cancelled instead.
            if (order.carts.Count == 0)
            {
                helperForm.showMessage("من فضلك قم بالغاء الطلب");
                return;
            }
            if (UserSession.isAllowStore())
            {
                // With the store on, the old lines' stock is put back before the edited lines are
                // taken, so a product kept in the edit is counted once.
                orderService.refundOrder(order.id);
                productService.takeFromStore(order.carts);
            }
            // The stored lines are removed and the edited ones written in their place before the
            // totals are saved.
            orderService.removeOrderProducts(order.id);
            orderService.createOrderProducts(order.id, order.carts);
            if (updateTotals())
            {
                helperForm.successMessageSaved();
                loadOrders();
            }
        }

        /// <summary>
        /// The order's totals worked out again from its lines and discount with the settings'
        /// tax, and saved.
        /// </summary>
        private bool updateTotals()
        {
            order.sub_total = 0;
            order.carts.ForEach(cart => order.sub_total += cart.price * cart.qty);
            // Rounded to 2 places. Example: sub total 100, discount 10 and tax 14 give tax 12.6
            // and, with no shipping or service, a total of 102.6.
            order.tax = Math.Round((order.sub_total - order.discount) * UserSession.tax / 100, 2);
            order.total = order.sub_total - order.discount + order.tax + order.shipping + order.service;
            return orderService.updateOrder(order.id, order);
        }

        /// <summary>
        /// One unit of the chosen line comes back, at its price, into the shift's returns.
        /// </summary>
        private void btn_return_Click(object sender, EventArgs e)
        {
            if (!allowed())
            {
                return;
            }
            if (lineIndex < 0)
            {
                helperForm.showMessage("من فضلك قم باختيار الصنف");
                return;
            }
            Cart cart = order.carts[lineIndex];
            Dictionary<int, int> storeQty = new Dictionary<int, int>();
            if (UserSession.isAllowStore())
            {
                // With the store off the dictionary stays empty; with it on, one unit of the
                // line's product goes back.
                storeQty.Add(cart.productId, 1);
            }
            // The whole cart line is handed over with the one-unit stock count; the order's own
            // lines and totals are not changed here.
            if (returnService.addReturnModel(new List<Cart> { cart }, storeQty))
            {
                helperForm.showMessage("تم الارتجاع");
            }
        }

        private void gv_delivery_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A -1 from a header click keeps deliverySelected failing.
            deliveryIndex = e.RowIndex;
        }

        private bool deliverySelected()
        {
            if (deliveryIndex < 0)
            {
                helperForm.showMessage("من فضلك قم باختيار الطلب");
                return false;
            }
            return true;
        }

        private void btn_change_delivery_Click(object sender, EventArgs e)
        {
            if (deliverySelected() && cb_delivery.SelectedIndex >= 0)
            {
                // Nothing happens unless a delivery user is also chosen in the combo. The delivery
                // user's id is passed first, then the order's id.
                orderService.updateDelegate(deliveries[cb_delivery.SelectedIndex].id, deliveryOrders[deliveryIndex].id);
                loadOrders();
            }
        }

        private void btn_finish_delivery_Click(object sender, EventArgs e)
        {
            // finishOrder runs only when a delivery row is chosen; on success both grids are
            // reloaded and deliveryIndex reset.
            if (deliverySelected() && orderService.finishOrder(deliveryOrders[deliveryIndex].id))
            {
                loadOrders();
            }
        }

        /// <summary>
        /// Builds the grids, buttons and inputs through FormBuilder and wires each grid's cell
        /// click to its handler.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            gv_orders = FormBuilder.grid(this, "gv_orders", 10, 10, 820, 330, "#", "رقم الطلب", "النوع", "الحالة", "العميل", "الدليفرى", "الاجمالى", "العربون", "التاريخ");
            gv_orders.CellMouseClick += new DataGridViewCellMouseEventHandler(gv_orders_CellMouseClick);
            gv_lines = FormBuilder.grid(this, "gv_lines", 840, 10, 420, 330, "الصنف", "الكمية", "السعر", "ملاحظات");
            gv_lines.CellMouseClick += new DataGridViewCellMouseEventHandler(gv_lines_CellMouseClick);
            FormBuilder.button(this, "btn_print", "طباعة", 840, 350, btn_print_Click);
            FormBuilder.button(this, "btn_cancel", "الغاء الطلب", 980, 350, btn_cancel_Click);
            FormBuilder.button(this, "btn_line_minus", "- صنف", 840, 392, btn_line_minus_Click);
            FormBuilder.button(this, "btn_save_edit", "حفظ التعديل", 980, 392, btn_save_edit_Click);
            FormBuilder.button(this, "btn_return", "ارتجاع صنف", 1120, 392, btn_return_Click);
            tb_discount = FormBuilder.textBox(this, "tb_discount", 840, 440, 130);
            FormBuilder.button(this, "btn_discount", "خصم", 980, 434, btn_discount_Click);

            gv_delivery = FormBuilder.grid(this, "gv_delivery", 10, 350, 820, 250, "#", "رقم الطلب", "العميل", "التليفون", "الدليفرى", "الاجمالى");
            gv_delivery.CellMouseClick += new DataGridViewCellMouseEventHandler(gv_delivery_CellMouseClick);
            cb_delivery = FormBuilder.comboBox(this, "cb_delivery", 840, 500, 130);
            FormBuilder.button(this, "btn_change_delivery", "تغيير الدليفرى", 980, 494, btn_change_delivery_Click);
            FormBuilder.button(this, "btn_finish_delivery", "تم التوصيل", 980, 536, btn_finish_delivery_Click);

            ClientSize = new Size(1270, 610);
            Name = "OrdersScreen";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "الطلبات";
            ResumeLayout(false);
        }
    }
}
