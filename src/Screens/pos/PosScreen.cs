/*
 * Builds one order in memory from product clicks, prices it, and saves and prints it as take-away,
 * delivery or pay-later. Every change to the cart, type, discount, shipping or deposit ends in
 * calculate(), which writes the totals onto order and into the labels. Dialogs opened from here
 * hand their results back through public methods such as formResultSetCustomer, setFastShipping,
 * setDeposit and formResultSetOrderNote. btn_save_Click applies the type to order, checks it,
 * saves it, records a pay-later deposit, prints, and clear() starts a fresh order.
 */
using PosFastFood.Base;
using PosFastFood.DB;
using PosFastFood.DB.customer;
using PosFastFood.DB.Discount;
using PosFastFood.DB.Model;
using PosFastFood.DB.Order;
using PosFastFood.DB.PayLater;
using PosFastFood.DB.User;
using PosFastFood.printing.order;
using PosFastFood.Screens.admin;
using PosFastFood.Screens.dialog;
using PosFastFood.Screens.notes;
using PosFastFood.Screens.notes.add;
using PosFastFood.Screens.orders;
using PosFastFood.Screens.payLater;
using PosFastFood.Screens.pos.tables;
using PosFastFood.Screens.products;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PosFastFood.Screens.pos
{
    /// <summary>
    /// The restaurant sale: products into a cart, take-away, delivery or pay-later, saved and
    /// printed.
    /// </summary>
    public class PosScreen : Form
    {
        /// <summary>
        /// Set when the screen is built and set back to null when it closes, so other code can
        /// reach the open screen through it.
        /// </summary>
        public static PosScreen instance;
        /// <summary>
        /// Holds the constant of the button, shift or workers, that last opened DialogPassword with
        /// this form as owner.
        /// </summary>
        public string dialog_passowrd_type = "";

        ProductService productService = new ProductService();
        OrderService orderService = new OrderService();
        PayLaterService payLaterService = new PayLaterService();
        HelperForm helperForm = new HelperForm();
        List<Product> products = new List<Product>();
        List<UserModel> deliveries = new List<UserModel>();
        List<Discount> discounts = new List<Discount>();
        Order order = new Order();
        Customer customer;
        /// <summary>
        /// Take-away on start and after clear(); calculate adds shipping for the other types only.
        /// </summary>
        int orderType = Constants.ORDER_TYPE_TAKE_AWAY;
        /// <summary>
        /// Kept across type changes; a customer pick or the shipping dialog sets it.
        /// </summary>
        int shipping;
        /// <summary>
        /// Shown in the totals but not taken off order.total; saved only for pay-later orders.
        /// </summary>
        double deposit;
        /// <summary>
        /// Row of gv_cart, or -1; checked against the cart size before use.
        /// </summary>
        int cartIndex = -1;

        private DataGridView gv_products;
        private DataGridView gv_cart;
        private CustomerControl customerControl;
        private Label lbl_type;
        private Label lbl_sub_total;
        private Label lbl_discount;
        private Label lbl_tax;
        private Label lbl_shipping;
        private Label lbl_deposit;
        private Label lbl_total;
        private ComboBox cb_delivery;
        private ComboBox cb_discount;

        public PosScreen()
        {
            instance = this;
            InitializeComponent();
            FormClosed += (sender, e) => instance = null;
            Load += (sender, e) => { gv_products.ClearSelection(); gv_cart.ClearSelection(); };
            loadProducts();
            deliveries = new AuthService().getUsers(Constants.USER_TYPE_DELIVERY);
            // The blank first item means none, so item i is deliveries[i - 1]; the discount combo
            // works the same way.
            cb_delivery.Items.Add("");
            deliveries.ForEach(delivery => cb_delivery.Items.Add(delivery.name));
            discounts = new DiscountService().getDiscounts();
            cb_discount.Items.Add("");
            discounts.ForEach(discount => cb_discount.Items.Add(discount.name + " " + discount.amount + "%"));
            // Fills the labels with zero totals and the take-away type before anything is added.
            calculate();
        }

        private void loadProducts()
        {
            products = productService.getProductsQty();
            gv_products.Rows.Clear();
            foreach (Product product in products)
            {
                gv_products.Rows.Add(product.id, product.name, product.price);
            }
        }

        private void gv_products_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            Product product = products[e.RowIndex];
            // A product click adds a unit to its line without notes, or opens a new line at qty 1.
            // A line with notes is never merged, so the same product can appear on several lines.
            Cart cart = order.carts.Find(item => item.productId == product.id && item.notes == "");
            if (cart != null)
            {
                cart.qty++;
            }
            else
            {
                order.carts.Add(new Cart(product.id, product.name, product.price, 0, 1, "", product.whole_sale_price));
            }
            drawCart();
        }

        private void gv_cart_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            cartIndex = e.RowIndex;
        }

        private void btn_remove_Click(object sender, EventArgs e)
        {
            if (cartIndex < 0 || cartIndex >= order.carts.Count)
            {
                helperForm.showMessage("من فضلك قم باختيار الصنف");
                return;
            }
            order.carts.RemoveAt(cartIndex);
            cartIndex = -1;
            drawCart();
        }

        private void btn_note_Click(object sender, EventArgs e)
        {
            if (cartIndex < 0 || cartIndex >= order.carts.Count)
            {
                helperForm.showMessage("من فضلك قم باختيار الصنف");
                return;
            }
            AddNoteForOrderScreen addNote = new AddNoteForOrderScreen(this);
            addNote.setNote(order.carts[cartIndex].notes);
            addNote.ShowDialog();
        }

        public void formResultSetOrderNote(AddNoteForOrderScreen addNoteForOrderScreen)
        {
            // Uses cartIndex from when the note screen opened; it is modal, so the cart can't be
            // clicked meanwhile.
            order.carts[cartIndex].notes = addNoteForOrderScreen.notes;
            drawCart();
        }

        private void drawCart()
        {
            gv_cart.Rows.Clear();
            foreach (Cart cart in order.carts)
            {
                // The price column shows the line amount, price times qty.
                gv_cart.Rows.Add(cart.name, cart.qty, cart.price * cart.qty, cart.notes);
            }
            gv_cart.ClearSelection();
            // Rows are rebuilt, so the chosen row is selected again if it still exists.
            if (cartIndex >= 0 && cartIndex < gv_cart.Rows.Count)
            {
                gv_cart.Rows[cartIndex].Selected = true;
            }
            calculate();
        }

        /// <summary>
        /// Sub total of the lines, the discount as a percentage of it, tax from the settings as a
        /// percentage, then shipping.
        /// </summary>
        private void calculate()
        {
            order.sub_total = 0;
            order.carts.ForEach(cart => order.sub_total += cart.price * cart.qty);
            // Item i of the combo is discounts[i - 1]; index 0 and -1 mean no discount.
            order.discount_percentage = cb_discount.SelectedIndex > 0 ? discounts[cb_discount.SelectedIndex - 1].amount : 0;
            // Example: sub total 200 with 10% gives discount 20; tax 14 on 180 gives 25.2;
            // delivery with shipping 15 makes the total 220.2. Discount and tax are rounded to 2
            // places.
            order.discount = Math.Round(order.sub_total * order.discount_percentage / 100, 2);
            order.tax = Math.Round((order.sub_total - order.discount) * UserSession.tax / 100, 2);
            // Take-away ignores shipping even when a value is kept.
            int orderShipping = orderType == Constants.ORDER_TYPE_TAKE_AWAY ? 0 : shipping;
            order.total = order.sub_total - order.discount + order.tax + orderShipping;
            lbl_type.Text = Constants.getOrderType(orderType);
            lbl_sub_total.Text = order.sub_total.ToString();
            lbl_discount.Text = order.discount.ToString();
            lbl_tax.Text = order.tax.ToString();
            lbl_shipping.Text = orderShipping.ToString();
            lbl_deposit.Text = deposit.ToString();
            lbl_total.Text = order.total.ToString();
        }

        private void btn_take_away_Click(object sender, EventArgs e)
        {
            orderType = Constants.ORDER_TYPE_TAKE_AWAY;
            // Only take-away drops the customer; delivery and pay-later keep the chosen one.
            customer = null;
            customerControl.Visible = false;
            calculate();
        }

        private void btn_delivery_Click(object sender, EventArgs e)
        {
            orderType = Constants.ORDER_TYPE_DELIVERY;
            calculate();
        }

        private void btn_pay_later_Click(object sender, EventArgs e)
        {
            orderType = Constants.ORDER_TYPE_PAY_LATER;
            calculate();
        }

        private void btn_customer_Click(object sender, EventArgs e)
        {
            new CustomersScreen().ShowDialog();
        }

        public void formResultSetCustomer(CustomersScreen customersScreen)
        {
            customer = customersScreen.customer;
            customerControl.Customer = customer;
            customerControl.Visible = true;
            // The customer's shipping replaces any amount set by hand.
            shipping = customer.shipping;
            // A take-away order turns into delivery on a customer pick; pay-later stays as it is.
            if (orderType == Constants.ORDER_TYPE_TAKE_AWAY)
            {
                orderType = Constants.ORDER_TYPE_DELIVERY;
            }
            calculate();
        }

        private void btn_shipping_Click(object sender, EventArgs e)
        {
            DialogShipping dialogShipping = new DialogShipping();
            // The dialog gets the current amount and returns the new one through setFastShipping.
            dialogShipping.setShipping(this, shipping);
            dialogShipping.ShowDialog();
        }

        public void setFastShipping(int shipping)
        {
            this.shipping = shipping;
            calculate();
        }

        private void btn_deposit_Click(object sender, EventArgs e)
        {
            // The dialog gets only this form; its amount comes back through setDeposit.
            new DialogPayLaterCollect(this).ShowDialog();
        }

        public void setDeposit(double deposit)
        {
            this.deposit = deposit;
            calculate();
        }

        private void cb_discount_SelectedIndexChanged(object sender, EventArgs e)
        {
            calculate();
        }

        private void btn_save_Click(object sender, EventArgs e)
        {
            if (order.carts.Count == 0)
            {
                helperForm.showMessage("من فضلك قم باضافة الاصناف");
                return;
            }
            // 0 stands for no customer and for no delivery user.
            int customerId = customer != null ? customer.id : 0;
            int deliveryId = cb_delivery.SelectedIndex > 0 ? deliveries[cb_delivery.SelectedIndex - 1].id : 0;
            if (orderType == Constants.ORDER_TYPE_DELIVERY)
            {
                order.delivery(customerId, deliveryId, shipping);
            }
            else if (orderType == Constants.ORDER_TYPE_PAY_LATER)
            {
                order.payLater(customerId, deliveryId, shipping);
            }
            else
            {
                order.takeAway();
            }
            // validOrder returns an empty string when the order may be saved; any other text is
            // shown and the save stops.
            string message = order.validOrder();
            if (message != "")
            {
                helperForm.showMessage(message);
                return;
            }
            // Totals are worked out again right before the save so the saved amounts match the
            // current cart, discount and shipping.
            calculate();
            if (!orderService.saveOrder(order))
            {
                helperForm.erorrMessageTryAgain();
                return;
            }
            // The deposit goes in only for pay-later orders and only after a successful save,
            // against order.id.
            if (orderType == Constants.ORDER_TYPE_PAY_LATER && deposit > 0)
            {
                payLaterService.addPayLaterInvocie(order.id, deposit);
                order.deposit = deposit;
            }
            // Customer and delivery name are set after saving, for the printed receipt.
            order.customer = customer ?? new Customer();
            order.delivery_name = deliveryId > 0 ? cb_delivery.Text : "";
            OrderPrinter.print(order);
            // A failed save returns earlier, keeping the cart for another try.
            clear();
        }

        private void clear()
        {
            // A new Order drops the saved one, so later changes can't touch it.
            order = new Order();
            customer = null;
            customerControl.Visible = false;
            orderType = Constants.ORDER_TYPE_TAKE_AWAY;
            shipping = 0;
            deposit = 0;
            cartIndex = -1;
            cb_delivery.SelectedIndex = -1;
            // If the index changes, SelectedIndexChanged runs calculate; drawCart then runs it
            // again on the empty cart.
            cb_discount.SelectedIndex = -1;
            drawCart();
        }

        private void btn_notes_Click(object sender, EventArgs e)
        {
            openNotes(NotesType.NOTES);
        }

        private void btn_additions_Click(object sender, EventArgs e)
        {
            openNotes(NotesType.ADDITION);
        }

        private void openNotes(NotesType notesType)
        {
            NotesScreen notesScreen = new NotesScreen();
            notesScreen.pageType(notesType);
            notesScreen.ShowDialog();
        }

        private void btn_orders_Click(object sender, EventArgs e)
        {
            new OrdersScreen().ShowDialog();
        }

        private void btn_products_Click(object sender, EventArgs e)
        {
            new AddProductScreen().ShowDialog();
            // Reloaded after the product screen closes so changes show in the grid; cart lines
            // keep the name and price copied when they were added.
            loadProducts();
        }

        private void btn_pay_later_details_Click(object sender, EventArgs e)
        {
            new PayLaterDetailsScreen().ShowDialog();
        }

        private void btn_tables_Click(object sender, EventArgs e)
        {
            new PosTableListScreen().ShowDialog();
        }

        private void btn_shift_Click(object sender, EventArgs e)
        {
            // The type is set before the dialog opens with this form as owner.
            dialog_passowrd_type = Constants.SHIFT_SUMMARY;
            new DialogPassword(this).ShowDialog();
            // a closed shift went back to the login: this screen goes too
            if (!UserSession.isLoggin())
            {
                Close();
            }
        }

        private void btn_workers_Click(object sender, EventArgs e)
        {
            dialog_passowrd_type = Constants.WORKERS;
            new DialogPassword(this).ShowDialog();
        }

        private Label total(string text, int y)
        {
            FormBuilder.label(this, text, 1170, y);
            // Draws the caption at x 1170 and returns the value label at x 1040, starting at 0.
            return FormBuilder.label(this, "0", 1040, y, 125);
        }

        private ComboBox comboBox(string name, string text, int y)
        {
            FormBuilder.label(this, text, 1170, y);
            return FormBuilder.comboBox(this, name, 1010, y);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            gv_products = FormBuilder.grid(this, "gv_products", 10, 10, 420, 560, "#", "الصنف", "السعر");
            gv_products.CellMouseClick += new DataGridViewCellMouseEventHandler(gv_products_CellMouseClick);
            gv_cart = FormBuilder.grid(this, "gv_cart", 440, 10, 420, 560, "الصنف", "الكمية", "السعر", "ملاحظات");
            gv_cart.CellMouseClick += new DataGridViewCellMouseEventHandler(gv_cart_CellMouseClick);

            FormBuilder.button(this, "btn_remove", "حذف الصنف", 440, 580, btn_remove_Click);
            FormBuilder.button(this, "btn_note", "ملاحظة", 580, 580, btn_note_Click);
            FormBuilder.button(this, "btn_products", "الاصناف", 720, 580, btn_products_Click);
            FormBuilder.button(this, "btn_take_away", "تيك اواى", 870, 10, btn_take_away_Click);
            FormBuilder.button(this, "btn_delivery", "توصيل", 870, 52, btn_delivery_Click);
            FormBuilder.button(this, "btn_pay_later", "آجل", 870, 94, btn_pay_later_Click);
            FormBuilder.button(this, "btn_customer", "العميل", 870, 136, btn_customer_Click);
            FormBuilder.button(this, "btn_shipping", "التوصيل", 870, 178, btn_shipping_Click);
            FormBuilder.button(this, "btn_deposit", "العربون", 870, 220, btn_deposit_Click);
            FormBuilder.button(this, "btn_save", "حفظ وطباعة", 870, 300, btn_save_Click);
            FormBuilder.button(this, "btn_notes", "الملاحظات", 10, 580, btn_notes_Click);
            FormBuilder.button(this, "btn_additions", "الاضافات", 150, 580, btn_additions_Click);
            FormBuilder.button(this, "btn_orders", "الطلبات", 290, 580, btn_orders_Click);
            FormBuilder.button(this, "btn_pay_later_details", "حسابات الآجل", 10, 622, btn_pay_later_details_Click);
            FormBuilder.button(this, "btn_tables", "الطاولات", 150, 622, btn_tables_Click);
            FormBuilder.button(this, "btn_shift", "الوردية", 290, 622, btn_shift_Click);
            FormBuilder.button(this, "btn_workers", "العمال", 440, 622, btn_workers_Click);
            AdminButtons.add(this, 580, 622);

            cb_delivery = comboBox("cb_delivery", "الدليفرى", 10);
            cb_discount = comboBox("cb_discount", "الخصم", 44);
            cb_discount.SelectedIndexChanged += new EventHandler(cb_discount_SelectedIndexChanged);
            lbl_type = total("نوع الطلب", 90);
            lbl_sub_total = total("الاجمالى الفرعى", 118);
            lbl_discount = total("الخصم", 146);
            lbl_tax = total("الضريبة", 174);
            lbl_shipping = total("التوصيل", 202);
            lbl_deposit = total("العربون", 230);
            lbl_total = total("الاجمالى", 258);
            lbl_total.Font = new Font("Segoe UI", 12F, FontStyle.Bold);

            customerControl = new CustomerControl();
            customerControl.Location = new Point(950, 300 + 50);
            customerControl.Name = "customerControl";
            customerControl.Visible = false;
            Controls.Add(customerControl);

            ClientSize = new Size(1280, 680);
            Name = "PosScreen";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "نقطة البيع - " + UserSession.shopName;
            ResumeLayout(false);
        }
    }
}
