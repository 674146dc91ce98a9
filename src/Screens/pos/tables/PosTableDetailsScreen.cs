/*
 * Keeps a table's order in two lists: saved lines read from the database and added lines not yet
 * saved. Both show in one cart grid, with the saved lines first and ticked. Saving writes the
 * added lines to the table's order, creating that order on first use, and then reloads. Moving,
 * removing and finishing work on the saved order, whose id is taken from the first saved line.
 * Removing a saved line goes through the password dialog, and allowAdmin takes one unit off it;
 * finishing prices the saved lines, reopens the table, prints and closes.
 */
using PosFastFood.Base;
using PosFastFood.DB;
using PosFastFood.DB.Model;
using PosFastFood.DB.Order;
using PosFastFood.DB.Table;
using PosFastFood.DB.User;
using PosFastFood.printing.order;
using PosFastFood.Screens.dialog;
using PosFastFood.Screens.notes.add;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PosFastFood.Screens.pos.tables
{
    /// <summary>
    /// A table's open order: new lines are saved to it, saved lines are taken off only with a
    /// supervisor's password, the order moves to another table and is finished with service and
    /// tax.
    /// </summary>
    public class PosTableDetailsScreen : Form
    {
        public static PosTableDetailsScreen instance;

        TableService tableService = new TableService();
        OrderService orderService = new OrderService();
        HelperForm helperForm = new HelperForm();
        /// <summary>
        /// The table being served; a move replaces it with the target table.
        /// </summary>
        TableData table;
        List<Product> products = new List<Product>();
        /// <summary>
        /// Open tables other than this one, in the same order as the combo box items, so the combo
        /// index picks from this list.
        /// </summary>
        List<TableData> otherTables = new List<TableData>();
        List<Cart> saved = new List<Cart>();
        List<Cart> added = new List<Cart>();
        /// <summary>
        /// Row in gv_cart: below saved.Count it is a saved line, otherwise it is added[cartIndex -
        /// saved.Count]; each redraw sets it back to -1.
        /// </summary>
        int cartIndex = -1;

        private DataGridView gv_products;
        private DataGridView gv_cart;
        private ComboBox cb_tables;
        private Label lbl_total;

        internal PosTableDetailsScreen(TableData table)
        {
            instance = this;
            this.table = table;
            InitializeComponent();
            FormClosed += (sender, e) => instance = null;
            products = new ProductService().getProductsQty();
            // Grid rows follow the order of the products list, so a clicked row index picks the
            // product directly.
            products.ForEach(product => gv_products.Rows.Add(product.id, product.name, product.price));
            loadOrder();
        }

        private int orderId()
        {
            // The first saved line's order id is taken as the table's order; -1 means nothing has
            // been saved, which save, move and finish all check.
            return saved.Count > 0 ? saved[0].orderId.Value : -1;
        }

        private void loadOrder()
        {
            Text = "طاولة " + table.name;
            saved = tableService.getTableOrder(table.id);
            cb_tables.Items.Clear();
            // Only open tables are offered as move targets, and the current table is left out.
            otherTables = tableService.getTables().FindAll(other => other.id != table.id && other.status == Constants.TABLE_STATUS_OPEN);
            otherTables.ForEach(other => cb_tables.Items.Add(other.name));
            drawCart();
        }

        private void drawCart()
        {
            gv_cart.Rows.Clear();
            double total = 0;
            foreach (Cart cart in saved)
            {
                // The last column marks saved lines; the price shown is the line total, price
                // times qty.
                gv_cart.Rows.Add(cart.name, cart.qty, cart.price * cart.qty, cart.notes, "✓");
                total += cart.price * cart.qty;
            }
            foreach (Cart cart in added)
            {
                gv_cart.Rows.Add(cart.name, cart.qty, cart.price * cart.qty, cart.notes, "");
                total += cart.price * cart.qty;
            }
            gv_cart.ClearSelection();
            cartIndex = -1;
            lbl_total.Text = total.ToString();
        }

        private void gv_products_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            Product product = products[e.RowIndex];
            // Only new lines without a note are merged; a line with a note stays separate, so the
            // next click on that product starts a new line with qty 1.
            Cart cart = added.Find(item => item.productId == product.id && item.notes == "");
            if (cart != null)
            {
                cart.qty++;
            }
            else
            {
                added.Add(new Cart(product.id, product.name, product.price, 0, 1, "", product.whole_sale_price));
            }
            drawCart();
        }

        private void gv_cart_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            cartIndex = e.RowIndex;
        }

        private void btn_note_Click(object sender, EventArgs e)
        {
            // Rejects no selection (-1) and saved rows alike. Example: with 2 saved and 3 new
            // lines, clicking row 3 edits added[1].
            if (cartIndex < saved.Count)
            {
                helperForm.showMessage("من فضلك قم باختيار صنف جديد");
                return;
            }
            AddNoteForOrderScreen addNote = new AddNoteForOrderScreen(this);
            addNote.setNote(added[cartIndex - saved.Count].notes);
            addNote.ShowDialog();
        }

        public void formResultSetOrderNote(AddNoteForOrderScreen addNoteForOrderScreen)
        {
            // drawCart resets cartIndex, so the index is kept here and put back to leave the same
            // line chosen.
            int index = cartIndex;
            added[index - saved.Count].notes = addNoteForOrderScreen.notes;
            drawCart();
            cartIndex = index;
        }

        /// <summary>
        /// The new lines go to the table's open order, which the first save creates; the table
        /// is then busy.
        /// </summary>
        private void btn_save_Click(object sender, EventArgs e)
        {
            if (added.Count == 0)
            {
                helperForm.showMessage("من فضلك قم باضافة الاصناف");
                return;
            }
            // -1 means no saved line exists yet; the new order is typed as a table order in create
            // status, and its returned id is used.
            int id = orderId();
            if (id == -1)
            {
                Order order = new Order();
                order.order_type = Constants.ORDER_TYPE_TABLE;
                order.order_status = Constants.ORDER_STATUS_CREATE;
                order.tableId = table.id;
                id = orderService.createOrder(order).id;
            }
            // A failed create (id not above 0) or a failed write leaves the new lines in place to
            // be saved again.
            if (id > 0 && tableService.createTableOrder(id, table.id, added))
            {
                tableService.updateTable(table.id, Constants.TABLE_STATUS_BUSY);
                table.status = Constants.TABLE_STATUS_BUSY;
                added.Clear();
                loadOrder();
            }
        }

        /// <summary>
        /// A new line goes at once; a saved one only after a supervisor's password.
        /// </summary>
        private void btn_remove_Click(object sender, EventArgs e)
        {
            if (cartIndex < 0)
            {
                helperForm.showMessage("من فضلك قم باختيار الصنف");
                return;
            }
            if (cartIndex >= saved.Count)
            {
                added.RemoveAt(cartIndex - saved.Count);
                drawCart();
                return;
            }
            new DialogPassword(this).ShowDialog();
        }

        /// <summary>
        /// The password was accepted: one unit of the chosen saved line is taken off, and the
        /// line goes with its last unit.
        /// </summary>
        public void allowAdmin()
        {
            // cartIndex still points at the saved row chosen before the password dialog, because
            // nothing redraws in between.
            Cart cart = saved[cartIndex];
            List<Cart> deleted = new List<Cart>();
            if (cart.qty == 1)
            {
                deleted.Add(cart);
            }
            // A one-unit change for the line's cart id goes in the first list; the line itself
            // goes in the deleted list only when qty is 1. The order is then reloaded from the
            // database.
            tableService.updateCartWithDeleted(new List<Cart> { new Cart(cart.cartId, 1) }, deleted);
            loadOrder();
        }

        private void btn_move_Click(object sender, EventArgs e)
        {
            if (orderId() == -1 || cb_tables.SelectedIndex < 0)
            {
                helperForm.showMessage("من فضلك قم باختيار الطاولة");
                return;
            }
            TableData to = otherTables[cb_tables.SelectedIndex];
            if (tableService.transportTable(table.id, to.id, orderId()))
            {
                // The screen follows the order to its new table, so the title, saved lines and
                // target list are reloaded for it.
                table = to;
                table.status = Constants.TABLE_STATUS_BUSY;
                loadOrder();
            }
        }

        /// <summary>
        /// Service and tax from the settings, as percentages of the sub total; the order is
        /// finished, the table open again and the receipt printed.
        /// </summary>
        private void btn_finish_Click(object sender, EventArgs e)
        {
            if (added.Count > 0 || orderId() == -1)
            {
                helperForm.showMessage("من فضلك قم بحفظ الطلب اولا");
                return;
            }
            Order order = new Order();
            order.id = orderId();
            order.order_type = Constants.ORDER_TYPE_TABLE;
            order.shift_order_no = saved[0].shiftOrderNo;
            order.carts = saved;
            saved.ForEach(cart => order.sub_total += cart.price * cart.qty);
            // Example: a sub total of 200 with service 12 and tax 14 gives service 24, tax 28 and
            // a total of 252.
            order.service = Math.Round(order.sub_total * UserSession.service / 100, 2);
            order.tax = Math.Round(order.sub_total * UserSession.tax / 100, 2);
            order.total = order.sub_total + order.service + order.tax;
            if (orderService.updateOrderAndFinish(order))
            {
                // The table is reopened and the receipt printed only after the order is finished;
                // on failure the screen stays open with its lines.
                tableService.updateTable(table.id, Constants.TABLE_STATUS_OPEN);
                OrderPrinter.print(order, true);
                Close();
            }
        }

        /// <summary>
        /// Fixed-position layout; the window title is set later by loadOrder from the table name.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            gv_products = FormBuilder.grid(this, "gv_products", 10, 10, 380, 520, "#", "الصنف", "السعر");
            gv_products.CellMouseClick += new DataGridViewCellMouseEventHandler(gv_products_CellMouseClick);
            gv_cart = FormBuilder.grid(this, "gv_cart", 400, 10, 480, 520, "الصنف", "الكمية", "السعر", "ملاحظات", "محفوظ");
            gv_cart.CellMouseClick += new DataGridViewCellMouseEventHandler(gv_cart_CellMouseClick);
            FormBuilder.button(this, "btn_save", "حفظ", 890, 10, btn_save_Click);
            FormBuilder.button(this, "btn_note", "ملاحظة", 890, 52, btn_note_Click);
            FormBuilder.button(this, "btn_remove", "حذف الصنف", 890, 94, btn_remove_Click);
            cb_tables = FormBuilder.comboBox(this, "cb_tables", 890, 150, 130);
            FormBuilder.button(this, "btn_move", "نقل الطاولة", 890, 180, btn_move_Click);
            FormBuilder.button(this, "btn_finish", "انهاء وطباعة", 890, 240, btn_finish_Click);
            FormBuilder.label(this, "الاجمالى", 890, 300);
            lbl_total = FormBuilder.label(this, "0", 890, 326, 130);
            lbl_total.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            ClientSize = new Size(1030, 540);
            Name = "PosTableDetailsScreen";
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}
