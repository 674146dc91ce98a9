/*
 * Keeps a product grid and a set of input boxes in step. loadProducts refills the grid from
 * productService and resets rowIndex. A grid click copies the product at rowIndex into the boxes,
 * and readProduct turns the boxes back into a Product for add and update. rowIndex is shared by
 * every button and indexes the products list, whose order matches the grid rows because one loop
 * fills both. Label printing checks that the chosen barcode is a full EAN-13 and then opens
 * DialogCopies with this form; setBarcodeCopies prints a given count of labels.
 */
using PosFastFood.Base;
using PosFastFood.barcode;
using PosFastFood.DB;
using PosFastFood.DB.Model;
using PosFastFood.DB.User;
using PosFastFood.printing.order;
using PosFastFood.Screens.dialog;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using ZXing;
using ZXing.Common;

namespace PosFastFood.Screens.products
{
    /// <summary>
    /// Products added, updated and deleted, with their category, store type, stock, EAN-13
    /// barcode and expire date; barcode labels printed.
    /// </summary>
    public class AddProductScreen : Form
    {
        ProductService productService = new ProductService();
        HelperForm helperForm = new HelperForm();
        List<Product> products = new List<Product>();
        List<Category> categories = new List<Category>();
        /// <summary>
        /// -1 means no product is chosen; otherwise it is an index into both products and the grid
        /// rows.
        /// </summary>
        int rowIndex = -1;

        private DataGridView gv_products;
        private TextBox tb_name;
        private TextBox tb_price;
        private TextBox tb_wholesale_price;
        private ComboBox cb_category;
        private ComboBox cb_store_type;
        private TextBox tb_qty;
        private TextBox tb_barcode;
        private TextBox tb_expire_date;

        public AddProductScreen()
        {
            InitializeComponent();
            // A DataGridView selects a cell when first shown; clearing it here keeps the grid in
            // line with rowIndex being -1.
            Load += (sender, e) => gv_products.ClearSelection();
            // The list order matches the cb_category items, so a combo index maps straight to a
            // categories index, both ways.
            categories = new CategoryService().getCategories();
            categories.ForEach(category => cb_category.Items.Add(category.name));
            // Disabled boxes keep their text, and readProduct still reads it.
            tb_wholesale_price.Enabled = UserSession.isAllowWholeSalePrice();
            tb_expire_date.Enabled = UserSession.allow_expire_date == 1;
            loadProducts();
        }

        private void loadProducts()
        {
            gv_products.Rows.Clear();
            products = productService.getProductsQty();
            // A category_id that matches no loaded category shows an empty category cell.
            products.ForEach(product => gv_products.Rows.Add(product.id, product.name, product.price, product.whole_sale_price,
                categories.Find(category => category.id == product.category_id)?.name ?? "", product.qty, product.barcode, product.expire_date));
            gv_products.ClearSelection();
            // The list was replaced, so an old index could point at another product or past the
            // end.
            rowIndex = -1;
        }

        private void gv_products_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A header click gives row -1.
            if (e.RowIndex < 0)
            {
                return;
            }
            rowIndex = e.RowIndex;
            Product product = products[rowIndex];
            tb_name.Text = product.name;
            tb_price.Text = product.price.ToString();
            tb_wholesale_price.Text = product.whole_sale_price.ToString();
            // An unknown category gives -1, which clears the combo selection.
            cb_category.SelectedIndex = categories.FindIndex(category => category.id == product.category_id);
            // Store types are 1-based and listed in combo order, so type 1 is item 0.
            cb_store_type.SelectedIndex = product.productStoreType - 1;
            tb_qty.Text = product.qty.ToString();
            tb_barcode.Text = product.barcode;
            tb_expire_date.Text = product.expire_date;
        }

        /// <summary>
        /// The product of the boxes, or null with a message; a 12-digit code gets its EAN-13
        /// check digit.
        /// </summary>
        private Product readProduct(int id)
        {
            // Only name and price are required; the other boxes may stay empty.
            if (!helperForm.validData(new List<TextBox> { tb_name, tb_price }))
            {
                return null;
            }
            // An empty wholesale or quantity box counts as 0.
            double wholesale = 0;
            int qty = 0;
            // Any unparsable number stops the read, e.g. a quantity of "2.5" fails int.TryParse
            // and shows the not-a-number message.
            if (!helperForm.validNumberWithoutMessage(tb_price.Text)
                || (tb_wholesale_price.Text != "" && !double.TryParse(tb_wholesale_price.Text, out wholesale))
                || (tb_qty.Text != "" && !int.TryParse(tb_qty.Text, out qty)))
            {
                helperForm.erorrMessageNotNumber();
                return null;
            }
            string barcode = tb_barcode.Text.Trim();
            // A non-empty result means EAN13 took the code, and Barcode13Digits then holds its
            // 13-digit form; otherwise the trimmed text is kept as typed.
            if (EAN13Class.EAN13(barcode) != "")
            {
                barcode = EAN13Class.Barcode13Digits;
            }
            // No chosen category is stored as 0.
            int category = cb_category.SelectedIndex >= 0 ? categories[cb_category.SelectedIndex].id : 0;
            return new Product(id, tb_name.Text, double.Parse(tb_price.Text), wholesale, "", category,
                cb_store_type.SelectedIndex + 1, qty, 0, false, barcode, tb_expire_date.Text);
        }

        private void btn_add_Click(object sender, EventArgs e)
        {
            // -1 stands for a new product; the returned id must be positive for the save to count.
            Product product = readProduct(-1);
            if (product != null && productService.addProduct(product).id > 0)
            {
                helperForm.successMessageSaved();
                loadProducts();
                // The reload left rowIndex at -1, so the product is looked up again by id. If no
                // item matches, rowIndex stays -1.
                rowIndex = products.FindIndex(item => item.id == product.id);
                // Shows the barcode as saved, including any check digit readProduct added.
                tb_barcode.Text = product.barcode;
            }
        }

        private bool productSelected()
        {
            if (rowIndex == -1)
            {
                helperForm.showMessage("من فضلك قم باختيار الصنف");
                return false;
            }
            return true;
        }

        private void btn_update_Click(object sender, EventArgs e)
        {
            if (!productSelected())
            {
                return;
            }
            Product product = readProduct(products[rowIndex].id);
            if (product != null && productService.updateProduct(product))
            {
                helperForm.showMessage("تم التعديل بنجاح");
                // The reload resets rowIndex, so it is put back afterwards; this relies on the
                // product keeping its position in the reloaded list.
                int index = rowIndex;
                loadProducts();
                rowIndex = index;
                tb_barcode.Text = product.barcode;
            }
        }

        private void btn_delete_Click(object sender, EventArgs e)
        {
            // The && short-circuits, so nothing is sent for deletion without a selection.
            if (productSelected() && productService.deleteProduct(products[rowIndex].id))
            {
                helperForm.deleteMessageSuccessfully();
                loadProducts();
            }
        }

        private void btn_print_labels_Click(object sender, EventArgs e)
        {
            if (productSelected())
            {
                string barcode = products[rowIndex].barcode;
                // Three tests are applied: 13 characters, the first 12 accepted by EAN13, and the
                // full code it builds equal to the stored one. A 13-digit code with a wrong last
                // digit fails the third test.
                if (barcode.Length != 13 || EAN13Class.EAN13(barcode.Substring(0, 12)) == "" || EAN13Class.Barcode13Digits != barcode)
                {
                    helperForm.showMessage("الباركود ليس EAN-13");
                    return;
                }
                new DialogCopies(this).ShowDialog();
            }
        }

        /// <summary>
        /// Prints that many labels of the chosen product: its name, the EAN-13 bars drawn by
        /// ZXing with the digits under them, and its price.
        /// </summary>
        public void setBarcodeCopies(int copies)
        {
            // Needs a valid rowIndex, as checked in btn_print_labels_Click.
            Product product = products[rowIndex];
            PrintDocument document = OrderPrinter.printDocument("barcode " + product.barcode);
            // With no document, nothing is printed.
            if (document == null)
            {
                return;
            }
            // PureBarcode leaves ZXing's human-readable text out; the digits are drawn separately
            // under the bars.
            BarcodeWriter writer = new BarcodeWriter
            {
                Format = BarcodeFormat.EAN_13,
                Options = new EncodingOptions { Width = 300, Height = 80, PureBarcode = true, Margin = 10 }
            };
            Bitmap bars = writer.Write(product.barcode);
            Font font = new Font("DejaVu Sans", 9);
            // Declared outside the handler so the count carries over from one PrintPage call, one
            // per page, to the next.
            int printed = 0;
            document.PrintPage += (sender, e) =>
            {
                float y = 20;
                // Each label takes 150 units from y = 20, and a page stops before a label would
                // cross its bottom. With a page height of 1100, labels start at 20, 170, … 920,
                // giving 7 per page, so 10 copies print 7 and then 3.
                while (printed < copies && y + 150 < e.PageBounds.Height)
                {
                    e.Graphics.DrawString(product.name, font, Brushes.Black, 20, y);
                    e.Graphics.DrawImage(bars, 20, y + 20, 300, 80);
                    e.Graphics.DrawString(product.barcode + "   " + product.price + " " + Constants.CURRENCY, font, Brushes.Black, 20, y + 102);
                    y += 150;
                    printed++;
                }
                // Asks for another page while copies remain.
                e.HasMorePages = printed < copies;
            };
            document.Print();
        }

        /// <summary>
        /// Puts the caption at x 900 and the box at x 660, and returns the box with its own type so
        /// callers need no cast.
        /// </summary>
        private T field<T>(T box, string text, int y) where T : Control
        {
            FormBuilder.label(this, text, 900, y, 110);
            box.Location = new Point(660, y);
            box.Size = new Size(230, 24);
            return box;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            gv_products = FormBuilder.grid(this, "gv_products", 10, 10, 640, 560, "#", "الاسم", "السعر", "سعر الجملة", "القسم", "الكمية", "الباركود", "تاريخ الانتهاء");
            gv_products.CellMouseClick += new DataGridViewCellMouseEventHandler(gv_products_CellMouseClick);
            tb_name = field(FormBuilder.textBox(this, "tb_name", 0, 0), "الاسم", 10);
            tb_price = field(FormBuilder.textBox(this, "tb_price", 0, 0), "السعر", 44);
            tb_wholesale_price = field(FormBuilder.textBox(this, "tb_wholesale_price", 0, 0), "سعر الجملة", 78);
            cb_category = field(FormBuilder.comboBox(this, "cb_category", 0, 0), "القسم", 112);
            cb_store_type = field(FormBuilder.comboBox(this, "cb_store_type", 0, 0), "المخزن", 146);
            cb_store_type.Items.AddRange(new object[] { "لا يعتمد على المخزن", "بالكمية", "يعتمد على المخزن" });
            cb_store_type.SelectedIndex = Constants.PRODUCT_STORE_NOT_DEPEND - 1;
            tb_qty = field(FormBuilder.textBox(this, "tb_qty", 0, 0), "الكمية", 180);
            tb_barcode = field(FormBuilder.textBox(this, "tb_barcode", 0, 0), "الباركود", 214);
            tb_expire_date = field(FormBuilder.textBox(this, "tb_expire_date", 0, 0), "تاريخ الانتهاء", 248);
            FormBuilder.button(this, "btn_add", "اضافة", 660, 290, btn_add_Click, 72);
            FormBuilder.button(this, "btn_update", "تعديل", 739, 290, btn_update_Click, 72);
            FormBuilder.button(this, "btn_delete", "حذف", 818, 290, btn_delete_Click, 72);
            FormBuilder.button(this, "btn_print_labels", "طباعة الباركود", 660, 340, btn_print_labels_Click, 230);
            ClientSize = new Size(1020, 580);
            Name = "AddProductScreen";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "الاصناف";
            ResumeLayout(false);
        }
    }
}
