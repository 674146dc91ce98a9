/*
 * Shows every product with its price, wholesale price and quantity in a grid, and lets the user
 * edit one product at a time. The list is fetched once into productsCore, while products holds the
 * rows currently drawn. Typing in the barcode box refills products with exact barcode matches.
 * When exactly one row is drawn, drawProducts fills the edit boxes and sets product, which
 * btn_update_Click needs before it validates the input and saves through ProductService. After a
 * successful save it writes the new values back into the grid row and into productsCore.
 */
using PosFastFood.DB;
using PosFastFood.DB.Model;
using PosFastFood.DB.User;
using PosFastFood.Base;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PosFastFood.Screens.reportProductStore
{
    public class ReportProductStore : Form
    {
        ProductService productService = new ProductService();
        List<Product> products = new List<Product>();
        Utils utils = new Utils();
        HelperForm helperForm = new HelperForm();
        /// <summary>
        /// Full list fetched once in loadProducts; searches filter from it and clearing the search
        /// restores it, so edits must be copied back here to show once the filter is cleared.
        /// </summary>
        List<Product> productsCore;
        /// <summary>
        /// The product the edit boxes belong to; set only when drawProducts shows a single row and
        /// reset to null by clearAll, which makes the update button do nothing.
        /// </summary>
        private Product product;
        /// <summary>
        /// Counts the non-matching items seen before the first barcode match, so at that match it
        /// equals the match's position in productsCore.
        /// </summary>
        private int productSelectedIndex;
        /// <summary>
        /// Position in productsCore of the first barcode match; it stays 0 when no search has run,
        /// which is the right index when the list holds a single product.
        /// </summary>
        private int productIndex;

        private System.ComponentModel.IContainer components = null;
        private DataGridView gv_product;
        private Label lbl;
        private TextBox tb_search;
        private TextBox tb_price;
        private Label label1;
        private TextBox tb_wholesale_price;
        private Label label2;
        private TextBox tb_store;
        private Label label3;
        private Button btn_update;
        private DataGridViewTextBoxColumn product_id;
        private DataGridViewTextBoxColumn product_name;
        private DataGridViewTextBoxColumn product_price;
        private DataGridViewTextBoxColumn wholesale_price;
        private DataGridViewTextBoxColumn product_qty;

        public ReportProductStore()
        {
            InitializeComponent();
            loadProducts();
            Load += AfterEverythingElseLoaded;
        }

        private void AfterEverythingElseLoaded(object sender, EventArgs e)

        {
            gv_product.ClearSelection();
        }

        private void loadProducts()
        {
            // Looks the column up by the name set in InitializeComponent; renaming that column
            // would make this lookup return null.
            if (!UserSession.isAllowWholeSalePrice())
            {
                gv_product.Columns["wholesale_price"].Visible = false;
            }

            productsCore = productService.getProductsQty();
            this.products.AddRange(productsCore);
            drawProducts();
        }

        private void drawProducts()
        {
            // Rows are added in column order, so cell 2 is price, 3 wholesale price and 4
            // quantity, as btn_update_Click assumes.
            gv_product.Rows.Clear();
            this.products.ForEach(product => {
                gv_product.Rows.Add(product.id
                    , product.name
                    , product.price
                    , product.whole_sale_price
                    , product.qty);
            });

            // Only a single shown product becomes editable; with zero or several rows the boxes
            // and product keep whatever they held before.
            if (this.products.Count == 1)
            {
                this.product = this.products[0];
                tb_price.Text = this.products[0].price.ToString();
                tb_wholesale_price.Text = this.products[0].whole_sale_price.ToString();
                tb_store.Text = this.products[0].qty.ToString();
            }
        }

        private void tb_search_TextChanged(object sender, EventArgs e)
        {
            string search = tb_search.Text;
            this.products.Clear();
            if (search.Length==0)
            {
                this.products.AddRange(productsCore);
                drawProducts();
                clearAll();
            }
            else
            {
                // Example: if the third item matches, the two misses before it raise the counter
                // to 2 and productIndex becomes 2.
                productSelectedIndex = 0;
                productsCore.ForEach(productItem =>
                {
                    // Exact whole-string comparison, so a partly typed barcode matches nothing
                    // until it is complete.
                    if (productItem.barcode == search)
                    {
                        this.products.Add(productItem);
                        if (this.products.Count == 1)
                        {
                            productIndex = productSelectedIndex;
                        }
                        // Redrawn after each match, so a single match fills the edit boxes.
                        drawProducts();
                    } else
                    {
                        productSelectedIndex++;
                    }
                });
                // No match: empty the grid and clear the boxes so a previously shown product
                // cannot be saved.
                if (this.products.Count == 0)
                {
                    drawProducts();
                    clearAll();
                }
            }
        }

        private void btn_update_Click(object sender, EventArgs e)
        {
            // product is null until a single row has been drawn.
            if (product == null)
            {
                return;
            }
            // The price must pass isNumeric and isDouble, the wholesale price isDouble and the
            // quantity must be a whole number before anything is parsed or saved.
            if (!utils.isNumeric(tb_price.Text) || !utils.isDouble(tb_price.Text) || !utils.isDouble(tb_wholesale_price.Text) || !int.TryParse(tb_store.Text, out _))
            {
                helperForm.erorrMessageNotNumber();
            }
            else
            {
                Double price = Double.Parse(tb_price.Text);
                Double whole_sale_price = Double.Parse(tb_wholesale_price.Text);
                int qty = int.Parse(tb_store.Text);
                // The grid and the cached list change only after the service reports success.
                if (productService.updateProduct(product.id, price, whole_sale_price, qty))
                {
                    helperForm.successMessageSaved();
                    // productIndex only points at the edited item when a single row is shown, the
                    // same case in which product was set.
                    if (gv_product.Rows.Count == 1)
                    {
                        gv_product.Rows[0].Cells[2].Value = price;
                        gv_product.Rows[0].Cells[3].Value = whole_sale_price;
                        gv_product.Rows[0].Cells[4].Value = qty;

                        // Keeps the cached list in step so that clearing the search redraws the
                        // saved values.
                        productsCore[productIndex].qty = qty;
                        productsCore[productIndex].price = price;
                        productsCore[productIndex].whole_sale_price = whole_sale_price;
                    }
                    
                }
                else
                {
                    helperForm.erorrMessageTryAgain();
                }
            }
        }
        private void clearAll()
        {
            tb_price.Text = string.Empty;
            tb_wholesale_price.Text = string.Empty;
            tb_store.Text = string.Empty;
            product = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The column order in AddRange fixes the cell indexes used by the update code, and the
        /// column names must match the lookups by name.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeadersStyle = new DataGridViewCellStyle();
            this.gv_product = new DataGridView();
            this.product_id = new DataGridViewTextBoxColumn();
            this.product_name = new DataGridViewTextBoxColumn();
            this.product_price = new DataGridViewTextBoxColumn();
            this.wholesale_price = new DataGridViewTextBoxColumn();
            this.product_qty = new DataGridViewTextBoxColumn();
            this.lbl = new Label();
            this.tb_search = new TextBox();
            this.tb_price = new TextBox();
            this.label1 = new Label();
            this.tb_wholesale_price = new TextBox();
            this.label2 = new Label();
            this.tb_store = new TextBox();
            this.label3 = new Label();
            this.btn_update = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.gv_product)).BeginInit();
            this.SuspendLayout();
            // 
            // gv_product
            // 
            this.gv_product.AllowUserToAddRows = false;
            this.gv_product.AllowUserToDeleteRows = false;
            this.gv_product.AllowUserToResizeColumns = false;
            this.gv_product.AllowUserToResizeRows = false;
            alternatingRowsStyle.BackColor = SystemColors.Control;
            alternatingRowsStyle.WrapMode = DataGridViewTriState.True;
            this.gv_product.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            this.gv_product.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.gv_product.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.gv_product.BackgroundColor = SystemColors.Control;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeadersStyle.BackColor = SystemColors.Highlight;
            columnHeadersStyle.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            columnHeadersStyle.ForeColor = Color.White;
            columnHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.gv_product.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.gv_product.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gv_product.Columns.AddRange(new DataGridViewColumn[] {
            this.product_id,
            this.product_name,
            this.product_price,
            this.wholesale_price,
            this.product_qty});
            this.gv_product.EnableHeadersVisualStyles = false;
            this.gv_product.GridColor = Color.CornflowerBlue;
            this.gv_product.Location = new Point(0, 45);
            this.gv_product.Name = "gv_product";
            this.gv_product.ReadOnly = true;
            this.gv_product.RightToLeft = RightToLeft.Yes;
            rowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeadersStyle.BackColor = Color.CornflowerBlue;
            rowHeadersStyle.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            rowHeadersStyle.ForeColor = Color.CornflowerBlue;
            rowHeadersStyle.SelectionBackColor = SystemColors.HighlightText;
            rowHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.gv_product.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.gv_product.RowHeadersVisible = false;
            this.gv_product.RowHeadersWidth = 51;
            this.gv_product.RowTemplate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.gv_product.RowTemplate.Height = 24;
            this.gv_product.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gv_product.Size = new Size(1170, 705);
            this.gv_product.TabIndex = 9;
            // 
            // product_id
            // 
            this.product_id.HeaderText = "#";
            this.product_id.MinimumWidth = 6;
            this.product_id.Name = "product_id";
            this.product_id.ReadOnly = true;
            // 
            // product_name
            // 
            this.product_name.HeaderText = "منتج";
            this.product_name.MinimumWidth = 6;
            this.product_name.Name = "product_name";
            this.product_name.ReadOnly = true;
            // 
            // product_price
            // 
            this.product_price.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.product_price.FillWeight = 64.17113F;
            this.product_price.HeaderText = "السعر";
            this.product_price.MinimumWidth = 6;
            this.product_price.Name = "product_price";
            this.product_price.ReadOnly = true;
            // 
            // wholesale_price
            // 
            this.wholesale_price.HeaderText = "سعر الجملة";
            this.wholesale_price.MinimumWidth = 6;
            this.wholesale_price.Name = "wholesale_price";
            this.wholesale_price.ReadOnly = true;
            // 
            // product_qty
            // 
            this.product_qty.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.product_qty.FillWeight = 151.1335F;
            this.product_qty.HeaderText = "الكمية";
            this.product_qty.MinimumWidth = 6;
            this.product_qty.Name = "product_qty";
            this.product_qty.ReadOnly = true;
            // 
            // lbl
            // 
            this.lbl.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.lbl.AutoSize = true;
            this.lbl.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbl.Location = new Point(975, 5);
            this.lbl.Name = "lbl";
            this.lbl.Size = new Size(122, 28);
            this.lbl.TabIndex = 10;
            this.lbl.Text = "بحث بالباركود";
            // 
            // tb_search
            // 
            this.tb_search.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.tb_search.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.tb_search.Location = new Point(749, 5);
            this.tb_search.Name = "tb_search";
            this.tb_search.Size = new Size(220, 30);
            this.tb_search.TabIndex = 11;
            this.tb_search.TextChanged += new EventHandler(this.tb_search_TextChanged);
            // 
            // tb_price
            // 
            this.tb_price.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.tb_price.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.tb_price.Location = new Point(528, 5);
            this.tb_price.Name = "tb_price";
            this.tb_price.Size = new Size(115, 30);
            this.tb_price.TabIndex = 13;
            // 
            // label1
            // 
            this.label1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(658, 5);
            this.label1.Name = "label1";
            this.label1.Size = new Size(61, 28);
            this.label1.TabIndex = 12;
            this.label1.Text = "السعر";
            // 
            // tb_wholesale_price
            // 
            this.tb_wholesale_price.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.tb_wholesale_price.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.tb_wholesale_price.Location = new Point(344, 5);
            this.tb_wholesale_price.Name = "tb_wholesale_price";
            this.tb_wholesale_price.Size = new Size(98, 30);
            this.tb_wholesale_price.TabIndex = 15;
            // 
            // label2
            // 
            this.label2.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(448, 7);
            this.label2.Name = "label2";
            this.label2.Size = new Size(65, 28);
            this.label2.TabIndex = 14;
            this.label2.Text = "الجملة";
            // 
            // tb_store
            // 
            this.tb_store.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.tb_store.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.tb_store.Location = new Point(138, 6);
            this.tb_store.Name = "tb_store";
            this.tb_store.Size = new Size(108, 30);
            this.tb_store.TabIndex = 17;
            // 
            // label3
            // 
            this.label3.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new Point(252, 6);
            this.label3.Name = "label3";
            this.label3.Size = new Size(69, 28);
            this.label3.TabIndex = 16;
            this.label3.Text = "المخزن";
            // 
            // btn_update
            // 
            this.btn_update.BackColor = Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(128)))), ((int)(((byte)(185)))));
            this.btn_update.FlatAppearance.BorderSize = 0;
            this.btn_update.FlatStyle = FlatStyle.Flat;
            this.btn_update.Font = new Font("Times New Roman", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btn_update.ForeColor = Color.White;
            this.btn_update.Location = new Point(12, 8);
            this.btn_update.Name = "btn_update";
            this.btn_update.Size = new Size(113, 28);
            this.btn_update.TabIndex = 22;
            this.btn_update.Text = "تعديل";
            this.btn_update.UseVisualStyleBackColor = false;
            this.btn_update.Click += new EventHandler(this.btn_update_Click);
            // 
            // ReportProductStore
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1182, 753);
            this.Controls.Add(this.btn_update);
            this.Controls.Add(this.tb_store);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tb_wholesale_price);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tb_price);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tb_search);
            this.Controls.Add(this.lbl);
            this.Controls.Add(this.gv_product);
            this.Name = "ReportProductStore";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "حصر منتجات المخزن";
            ((System.ComponentModel.ISupportInitialize)(this.gv_product)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
