/*
 * Runs a shop sale by barcode. Each scan adds to the lines of the order held in a field, and every
 * change rebuilds the grid from those lines and recomputes the totals. A chosen customer brings
 * their shipping into the total; with no customer, shipping is left out. Paying opens an amount
 * dialog with the total, and its confirm saves and prints the order, then starts a fresh one.
 * Password sections get a type set on a public field before the dialog opens, and the screen
 * closes if the session has ended.
 */
using PosFastFood.Base;
using PosFastFood.config;
using PosFastFood.DB;
using PosFastFood.DB.customer;
using PosFastFood.DB.Model;
using PosFastFood.DB.Order;
using PosFastFood.DB.User;
using PosFastFood.printing.order;
using PosFastFood.Screens.admin;
using PosFastFood.Screens.dialog;
using PosFastFood.Screens.orders;
using PosFastFood.Screens.products;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PosFastFood.Screens.pos.barcode
{
    /// <summary>
    /// The shop sale: products scanned by barcode into a cart, paid with change, saved and
    /// printed.
    /// </summary>
    public class PosBarCodeScreen : Form
    {
        /// <summary>
        /// Points at the open screen while it is shown; the FormClosed handler sets it back to
        /// null.
        /// </summary>
        public static PosBarCodeScreen instance;
        public string dialog_passowrd_type = "";

        ProductService productService = new ProductService();
        OrderService orderService = new OrderService();
        HelperForm helperForm = new HelperForm();
        /// <summary>
        /// Product list with stock figures, loaded at start and reloaded only when a scanned code
        /// is not found in it.
        /// </summary>
        List<Product> products = new List<Product>();
        /// <summary>
        /// The sale being built; its carts list is the cart, and a new Order replaces it after each
        /// saved sale.
        /// </summary>
        Order order = new Order();
        Customer customer;
        /// <summary>
        /// Shipping amount, from the chosen customer or the shipping dialog; it only reaches the
        /// total while a customer is set.
        /// </summary>
        int shipping;
        /// <summary>
        /// Index of the clicked grid row, which equals the index in order.carts because drawCart
        /// adds one row per line in list order; -1 means nothing chosen.
        /// </summary>
        int cartIndex = -1;

        private TextBox tb_barcode;
        private DataGridView gv_cart;
        private CustomerControl customerControl;
        private Label lbl_sub_total;
        private Label lbl_tax;
        private Label lbl_shipping;
        private Label lbl_total;
        private Button btn_suppliers;

        public PosBarCodeScreen()
        {
            instance = this;
            InitializeComponent();
            FormClosed += (sender, e) => instance = null;
            Load += (sender, e) => gv_cart.ClearSelection();
            ActiveControl = tb_barcode;
            products = productService.getProductsQty();
            calculate();
        }

        private void tb_barcode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter ends a code, and the box is emptied for the next one.
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                addBarcode(tb_barcode.Text.Trim());
                tb_barcode.Text = "";
            }
        }

        /// <summary>
        /// The product with that barcode goes into the cart, or one more of it; products added
        /// since the screen opened are looked up again.
        /// </summary>
        private void addBarcode(string barcode)
        {
            // The barcode != "" test keeps an empty input from matching a product that has no
            // barcode.
            Product product = products.Find(item => item.barcode == barcode && barcode != "");
            if (product == null)
            {
                products = productService.getProductsQty();
                product = products.Find(item => item.barcode == barcode && barcode != "");
            }
            if (product == null)
            {
                helperForm.showMessage("الباركود غير موجود");
                return;
            }
            // Lines are merged by product id, so scanning the same code twice gives one line with
            // qty 2, not two lines.
            Cart cart = order.carts.Find(item => item.productId == product.id);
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
            // A click on the header gives -1, which cartSelected rejects.
            cartIndex = e.RowIndex;
        }

        private bool cartSelected()
        {
            if (cartIndex < 0 || cartIndex >= order.carts.Count)
            {
                helperForm.showMessage("من فضلك قم باختيار الصنف");
                return false;
            }
            return true;
        }

        private void btn_plus_Click(object sender, EventArgs e)
        {
            if (cartSelected())
            {
                order.carts[cartIndex].qty++;
                drawCart();
            }
        }

        /// <summary>
        /// One less of the chosen line; its last unit takes the line away.
        /// </summary>
        private void btn_minus_Click(object sender, EventArgs e)
        {
            if (cartSelected())
            {
                // The decrement happens inside the test: qty 1 becomes 0 and the line is removed,
                // while qty 3 becomes 2 and the line stays.
                if (--order.carts[cartIndex].qty == 0)
                {
                    order.carts.RemoveAt(cartIndex);
                    // Reset so the next button press does not act on whatever line moved into this
                    // slot.
                    cartIndex = -1;
                }
                drawCart();
            }
        }

        private void btn_remove_Click(object sender, EventArgs e)
        {
            if (cartSelected())
            {
                order.carts.RemoveAt(cartIndex);
                cartIndex = -1;
                drawCart();
            }
        }

        private void drawCart()
        {
            // Rebuilt from scratch on each change; cartIndex is kept, so the same line stays
            // chosen after + or -.
            gv_cart.Rows.Clear();
            foreach (Cart cart in order.carts)
            {
                gv_cart.Rows.Add(cart.name, cart.qty, cart.price, cart.price * cart.qty);
            }
            gv_cart.ClearSelection();
            calculate();
        }

        private void calculate()
        {
            order.sub_total = 0;
            order.carts.ForEach(cart => order.sub_total += cart.price * cart.qty);
            // Tax is a percentage from the session, rounded to 2 places: a sub total of 85.5 with
            // tax 14 gives 11.97.
            order.tax = Math.Round(order.sub_total * UserSession.tax / 100, 2);
            // Example: sub total 100, tax 14 and shipping 10 give a total of 124 with a customer
            // and 114 without one.
            int orderShipping = customer != null ? shipping : 0;
            order.total = order.sub_total + order.tax + orderShipping;
            lbl_sub_total.Text = order.sub_total.ToString();
            lbl_tax.Text = order.tax.ToString();
            lbl_shipping.Text = orderShipping.ToString();
            lbl_total.Text = order.total.ToString();
        }

        private void btn_customer_Click(object sender, EventArgs e)
        {
            new CustomersScreen().ShowDialog();
        }

        /// <summary>
        /// Takes the customer from the customers screen, shows it, and replaces the current
        /// shipping with the customer's own amount.
        /// </summary>
        public void formResultSetCustomer(CustomersScreen customersScreen)
        {
            customer = customersScreen.customer;
            customerControl.Customer = customer;
            customerControl.Visible = true;
            shipping = customer.shipping;
            calculate();
        }

        private void btn_no_customer_Click(object sender, EventArgs e)
        {
            // The shipping value is kept, but calculate leaves it out while no customer is set.
            customer = null;
            customerControl.Visible = false;
            calculate();
        }

        private void btn_shipping_Click(object sender, EventArgs e)
        {
            DialogShipping dialogShipping = new DialogShipping();
            dialogShipping.setShipping(this, shipping);
            dialogShipping.ShowDialog();
        }

        /// <summary>
        /// Stores the amount from the shipping dialog; it only shows in the total once a customer
        /// is chosen.
        /// </summary>
        public void setFastShipping(int shipping)
        {
            this.shipping = shipping;
            calculate();
        }

        private void btn_pay_Click(object sender, EventArgs e)
        {
            if (order.carts.Count == 0)
            {
                helperForm.showMessage("من فضلك قم باضافة الاصناف");
                return;
            }
            new DialogAmount(this, order.total).ShowDialog();
        }

        /// <summary>
        /// DialogAmount's confirm: the order is saved with its lines, the stock taken off, the
        /// receipt printed and the cart cleared. With a customer it is a delivery order.
        /// </summary>
        public void createOrderAfterConfirm(object sender, EventArgs e)
        {
            if (customer != null)
            {
                order.delivery(customer.id, 0, shipping);
            }
            else
            {
                order.takeAway();
            }
            // Totals are recomputed right before the save, so the stored figures match the lines
            // and shipping at this moment.
            calculate();
            if (!orderService.saveOrder(order))
            {
                // On failure nothing is cleared, so the same order can be confirmed again.
                helperForm.erorrMessageTryAgain();
                return;
            }
            // The printer gets an empty Customer rather than null for a take-away sale.
            order.customer = customer ?? new Customer();
            OrderPrinter.print(order);
            // A fresh order replaces the printed one; clearing the customer and redrawing leaves
            // an empty grid and zero totals.
            order = new Order();
            btn_no_customer_Click(sender, e);
            cartIndex = -1;
            drawCart();
        }

        /// <summary>
        /// The type is stored on the public field before the modal password dialog opens, and this
        /// screen is passed to the dialog.
        /// </summary>
        private void openWithPassword(string type)
        {
            dialog_passowrd_type = type;
            new DialogPassword(this).ShowDialog();
            // a closed shift went back to the login: this screen goes too
            if (!UserSession.isLoggin())
            {
                Close();
            }
        }

        private void btn_wholesale_Click(object sender, EventArgs e)
        {
            openWithPassword(Constants.WHOLE_SALE_PRICE);
        }

        private void btn_workers_Click(object sender, EventArgs e)
        {
            openWithPassword(Constants.WORKERS);
        }

        private void btn_suppliers_Click(object sender, EventArgs e)
        {
            openWithPassword(Constants.SUPPLIERS);
        }

        private void btn_shift_Click(object sender, EventArgs e)
        {
            openWithPassword(Constants.SHIFT_SUMMARY);
        }

        private void btn_products_Click(object sender, EventArgs e)
        {
            new AddProductScreen().ShowDialog();
        }

        private void btn_orders_Click(object sender, EventArgs e)
        {
            new OrdersScreen().ShowDialog();
        }

        private Label total(string text, int y)
        {
            // Draws a caption at x 1170 and returns the value label at x 1040 beside it, which
            // calculate writes into.
            FormBuilder.label(this, text, 1170, y);
            return FormBuilder.label(this, "0", 1040, y, 125);
        }

        /// <summary>
        /// Lays out all controls at fixed positions; the suppliers button is hidden unless the
        /// licence allows suppliers, and the four total labels come from total().
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            FormBuilder.label(this, "الباركود", 760, 14);
            tb_barcode = FormBuilder.textBox(this, "tb_barcode", 10, 10, 740);
            tb_barcode.KeyPress += new KeyPressEventHandler(tb_barcode_KeyPress);
            gv_cart = FormBuilder.grid(this, "gv_cart", 10, 44, 850, 526, "الصنف", "الكمية", "السعر", "الاجمالى");
            gv_cart.CellMouseClick += new DataGridViewCellMouseEventHandler(gv_cart_CellMouseClick);

            FormBuilder.button(this, "btn_plus", "+", 10, 580, btn_plus_Click);
            FormBuilder.button(this, "btn_minus", "-", 150, 580, btn_minus_Click);
            FormBuilder.button(this, "btn_remove", "حذف الصنف", 290, 580, btn_remove_Click);
            FormBuilder.button(this, "btn_customer", "العميل", 870, 10, btn_customer_Click);
            FormBuilder.button(this, "btn_no_customer", "بدون عميل", 870, 52, btn_no_customer_Click);
            FormBuilder.button(this, "btn_shipping", "التوصيل", 870, 94, btn_shipping_Click);
            FormBuilder.button(this, "btn_pay", "الدفع", 870, 178, btn_pay_Click);
            FormBuilder.button(this, "btn_products", "الاصناف", 10, 622, btn_products_Click);
            FormBuilder.button(this, "btn_orders", "الطلبات", 150, 622, btn_orders_Click);
            FormBuilder.button(this, "btn_wholesale", "المخزن", 290, 622, btn_wholesale_Click);
            FormBuilder.button(this, "btn_workers", "العمال", 430, 622, btn_workers_Click);
            btn_suppliers = FormBuilder.button(this, "btn_suppliers", "الموردين", 570, 622, btn_suppliers_Click);
            btn_suppliers.Visible = LicenceValidation.allowSuppliers;
            FormBuilder.button(this, "btn_shift", "الوردية", 710, 622, btn_shift_Click);
            AdminButtons.add(this, 430, 580);

            lbl_sub_total = total("الاجمالى الفرعى", 20);
            lbl_tax = total("الضريبة", 48);
            lbl_shipping = total("التوصيل", 76);
            lbl_total = total("الاجمالى", 104);
            lbl_total.Font = new Font("Segoe UI", 12F, FontStyle.Bold);

            customerControl = new CustomerControl();
            customerControl.Location = new Point(950, 240);
            customerControl.Name = "customerControl";
            customerControl.Visible = false;
            Controls.Add(customerControl);

            ClientSize = new Size(1280, 680);
            Name = "PosBarCodeScreen";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "نقطة البيع - " + UserSession.shopName;
            ResumeLayout(false);
        }
    }
}
