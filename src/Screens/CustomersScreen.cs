/*
 * Runs a customer picker and editor for the point-of-sale screens. The grid shows the list in
 * customers, while customersCore keeps the full list loaded at construction; the two one-second
 * delayed filters search customersCore by phone or by name, and the search button queries the
 * service instead. Clicking a row copies its cells into customer and the input boxes and shows the
 * submit button. Add, update and delete go through CustomerService and then patch the grid rows in
 * place. Submit hands this form to whichever of PosScreen.instance or PosBarCodeScreen.instance
 * exists, then closes.
 */
using PosFastFood;
using PosFastFood.Base;
using PosFastFood.DB.customer;
using PosFastFood.Screens.pos;
using PosFastFood.Screens.pos.barcode;
using PosFastFood.helper.language;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;


namespace PosFastFood.Screens
{
    public class CustomersScreen : Form
    {
        /// <summary>
        /// Set by a row click, a successful add or a successful update; btn_submit_Click refuses to
        /// continue while it is null.
        /// </summary>
        public Customer customer;
        /// <summary>
        /// Created on the first keystroke in tb_search and restarted on each change, so the phone
        /// filter runs only after DelayedTextChangedTimeout ms without typing.
        /// </summary>
        private Timer _tmrDelaySearch;
        private const int DelayedTextChangedTimeout = 1000; // 1 second
        /// <summary>
        /// Same delayed pattern as _tmrDelaySearch, but for tb_search_name and the name filter.
        /// </summary>
        private Timer _tmrNameDelaySearch;
        private const int DelayedNameTextChangedTimeout = 1000; // 1 second
        private IContainer components;
        private DataGridView gv_customers;
        private Label label1;
        private TextBox tb_name;
        private Button btn_add;
        private Label label2;
        private Button btn_update;
        private Button btn_delete;
        private Label label3;
        private TextBox tb_phone;
        private Label label4;
        private TextBox tb_building;
        private Label label5;
        private Label label6;
        private Label label7;
        private TextBox tb_special_sign;
        private Label label8;
        private TextBox tb_area;
        private Label lbl_phone_search;
        private TextBox tb_search;
        private Button btn_search;
        private Button btn_submit;
        private Label label10;
        private TextBox tb_shipping;
        private Label label11;
        private TextBox tb_street;
        private ComboBox tb_floor;
        private ComboBox tb_flat;
        DataGridViewTextBoxColumn id;
        private DataGridViewTextBoxColumn name;
        private DataGridViewTextBoxColumn phone;
        private DataGridViewTextBoxColumn shipping;
        private DataGridViewTextBoxColumn area;
        private DataGridViewTextBoxColumn street;
        private DataGridViewTextBoxColumn building;
        private DataGridViewTextBoxColumn floor;
        private DataGridViewTextBoxColumn flat;
        private DataGridViewTextBoxColumn notes;
        private TextBox tb_search_name;
        private Label lbl_name_search;
        /// <summary>
        /// Rebuilt by checkValidation on every call, so it only holds the boxes of the current
        /// check.
        /// </summary>
        List<TextBox> textBoxes = new List<TextBox>();
        List<ComboBox> comboBoxes = new List<ComboBox>();
        HelperForm helperForm = new HelperForm();
        CustomerService customerService = new CustomerService();
        /// <summary>
        /// Unfiltered copy filled once by loadCustomers; both delayed filters read from it, and
        /// delete and update keep it in step by id.
        /// </summary>
        List<Customer> customersCore = new List<Customer>();
        /// <summary>
        /// The list currently drawn in the grid; replaced by the search button and rebuilt by each
        /// filter tick.
        /// </summary>
        List<Customer> customers = new List<Customer>();
        /// <summary>
        /// Grid index of the selected row, or -1 when nothing is selected; delete and update use it
        /// to find the row and the id in cell 0.
        /// </summary>
        int rowIndex = -1;
        bool validInput = true;
        /// <summary>
        /// Last filter text applied, shared by both filters: a tick whose text equals it does
        /// nothing, even if the other box set it.
        /// </summary>
        string search = "";

        public CustomersScreen()
        {
            // Language is set before the controls are created and the grid is filled.
            LanguageHelper.SetLanguage(this);
            InitializeComponent();
            ActiveControl = tb_search;
            // Rows are added before the form is shown, so the selection is cleared again once the
            // form has loaded.
            this.Load += new System.EventHandler(this.AfterEverythingElseLoaded);
            loadCustomers();
            addRange();
        }

        private void addRange()
        {
            // Puts the numbers 1 to 20 into both combo boxes; the upper bound 21 is excluded.
            for (int flatRange = 1; flatRange < 21; flatRange++)
            {
                tb_flat.Items.Add(flatRange);
                tb_floor.Items.Add(flatRange);
            }
        }

        private void loadCustomers()
        {
            // The same results become both the displayed list and, through AddRange, a separate
            // unfiltered list holding the same Customer objects.
            customers = customerService.search("");
            customersCore.AddRange(customers);
            displayCustomers();
        }

        private void AfterEverythingElseLoaded(object sender, EventArgs e)
        {
            gv_customers.ClearSelection();
        }

        private void btn_search_Click(object sender, EventArgs e)
        {
            textBoxes.Clear();
            // Whitespace-only text shows a prompt and returns without querying the service.
            if (tb_search.Text.Trim().Length == 0)
            {
                MessageBox.Show("من فضلك قم بكتابة الرقم المراد البحث عنه");
                return;
            }
            gv_customers.ClearSelection();
            // Only the displayed list is replaced; customersCore is left alone, so later delayed
            // filters still search the full list.
            customers = customerService.search(tb_search.Text.Trim());
            displayCustomers();
        }

        private void displayCustomers()
        {
            // Cells are added in the grid's column order id, name, phone, shipping, area, street,
            // building, floor, flat, special_sign; the row click and update read them back by
            // index 0 to 9.
            gv_customers.Rows.Clear();
            if (customers.Count > 0)
            {
                foreach (Customer customer in customers)
                    gv_customers.Rows.Add(customer.id, customer.name, customer.phone, customer.shipping, customer.area, customer.street, customer.building, customer.floor, customer.flat, customer.special_sign);
                resetSelected();
            }
            else
            {
                // An empty result only reacts when the phone box holds text: it clears the other
                // inputs and the selection, shows a message and copies the search text into the
                // phone box, ready for adding.
                if (tb_phone.Text != "")
                {
                    resetInput();
                    resetSelected();
                    MessageBox.Show("الرقم ليس موجود");
                    tb_phone.Text = tb_search.Text.Trim();
                }
            }
        }

        private void resetInput()
        {
            tb_name.Text = "";
            tb_street.Text = "";
            tb_area.Text = "";
            tb_floor.Text = "";
            tb_building.Text = "";
            tb_shipping.Text = "";
            tb_flat.Text = "";
            tb_special_sign.Text = "";
        }

        /// <summary>
        /// Hides submit and forgets the selected row; the customer field is left as it is.
        /// </summary>
        private void resetSelected()
        {
            btn_submit.Visible = false;
            rowIndex = -1;
            gv_customers.ClearSelection();
        }

        /// <summary>
        /// Name, phone and shipping are always checked; area, street, building, flat and floor are
        /// checked only when they hold text.
        /// </summary>
        private bool checkValidation()
        {
            validInput = true;
            textBoxes.Clear();
            comboBoxes.Clear();
            textBoxes.Add(tb_name);
            textBoxes.Add(tb_phone);
            textBoxes.Add(tb_shipping);

            if (!string.IsNullOrEmpty(tb_area.Text))
                textBoxes.Add(tb_area);
            if (!string.IsNullOrEmpty(tb_street.Text))
                textBoxes.Add(tb_street);
            if (!string.IsNullOrEmpty(tb_building.Text))
                textBoxes.Add(tb_building);
            if (!string.IsNullOrEmpty(tb_flat.Text))
                comboBoxes.Add(tb_flat);
            if (!string.IsNullOrEmpty(tb_floor.Text))
                comboBoxes.Add(tb_floor);
            int value;
            // Shipping must parse as an int: "15" passes, while "15.5" or "abc" shows a message
            // and fails before the helper checks run.
            bool check = int.TryParse(tb_shipping.Text, out value);
            if (!check)
            {
                validInput = false;
                MessageBox.Show("من فضلك قم بادخال الشحن رقم صخيخ");
                return false;
            }
            return helperForm.validData(textBoxes) && helperForm.validData(comboBoxes) && validInput;
        }
        private void btn_add_Click(object sender, EventArgs e)
        {
            // Blank shipping becomes "0" so the int check in checkValidation passes.
            if (tb_shipping.Text.Trim() == "") tb_shipping.Text = "0";
            if (checkValidation())
            {
                customer = customerService.addCustomer(tb_name.Text, tb_phone.Text, tb_shipping.Text, tb_area.Text, tb_street.Text, tb_building.Text,
                    tb_floor.Text, tb_flat.Text, tb_special_sign.Text);
                // A non-null result with a positive id counts as success; the new row is appended
                // to the grid and the new customer is handed straight to the POS screen.
                if (customer != null && customer.id > 0)
                {
                    resetSelected();
                    gv_customers.ClearSelection();
                    gv_customers.Rows.Add(customer.id, customer.name, customer.phone, customer.shipping, customer.area, customer.street, customer.building, customer.floor, customer.flat, customer.special_sign);
                    // Called directly, so it runs even though resetSelected just hid the submit
                    // button.
                    btn_submit_Click(sender, e);
                }
            }
        }

        private void btn_submit_Click(object sender, EventArgs e)
        {
            if (customer == null)
            {
                MessageBox.Show("من فضلك قم باختيار العميل");
            }
            else
            {
                // PosScreen is tried first; if neither screen instance exists, the form stays open
                // and nothing happens.
                if (PosScreen.instance != null)
                {
                    PosScreen.instance.formResultSetCustomer(this);
                    this.Close();
                    Dispose();
                }
                else if (PosBarCodeScreen.instance != null) {
                    PosBarCodeScreen.instance.formResultSetCustomer(this);
                    this.Close();
                    Dispose();
                }
            }
            
        }

        private void gv_customers_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header clicks arrive with RowIndex -1 and are ignored.
            if (e.RowIndex >= 0)
            {
                rowIndex = e.RowIndex;
                DataGridViewRow selectRow = gv_customers.Rows[e.RowIndex];
                // Rebuilds the customer from the row's cells; cells 0 and 3 are parsed as int for
                // id and shipping.
                customer = new Customer(int.Parse(selectRow.Cells[0].Value.ToString()), selectRow.Cells[1].Value.ToString(),
                    selectRow.Cells[2].Value.ToString(), int.Parse(selectRow.Cells[3].Value.ToString()), selectRow.Cells[4].Value.ToString(),
                    selectRow.Cells[5].Value.ToString(), selectRow.Cells[6].Value.ToString(),
                selectRow.Cells[7].Value.ToString(), selectRow.Cells[8].Value.ToString(), selectRow.Cells[9].Value.ToString());
                setCustomer();
            }
        }

        private void setCustomer()
        {
            tb_name.Text = customer.name;
            tb_phone.Text = customer.phone;
            tb_building.Text = customer.building;
            tb_flat.Text = customer.flat;
            tb_floor.Text = customer.floor;
            tb_area.Text = customer.area;
            tb_street.Text = customer.street;
            tb_special_sign.Text = customer.special_sign;
            tb_shipping.Text = customer.shipping.ToString();
            btn_submit.Visible = true;
        }

        private void btn_delete_Click(object sender, EventArgs e)
        {
            // With no selected row, a message is shown and nothing is deleted.
            if (rowIndex == -1)
            {
                helperForm.showMessage("من فضلك قم باختيار العميل");
                resetSelected();
                return;
            }
            // The id comes from cell 0 of the selected grid row.
            int customerId = int.Parse(gv_customers.Rows[rowIndex].Cells[0].Value.ToString());
            bool result = customerService.deleteCustomer(customerId);
            //update datagridview
            if (result && rowIndex < gv_customers.Rows.Count)
            {
                helperForm.showMessage("تم الحذف بنجاح");
                customersCore.RemoveAll(deleted => deleted.id == customerId);
                gv_customers.Rows.RemoveAt(rowIndex);
                resetSelected();
            }
        }

        private void tb_search_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter submits when a customer is selected, since submit is visible only then, and
            // otherwise runs the service search.
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                if (btn_submit.Visible)
                    btn_submit.PerformClick();
                else
                    btn_search.PerformClick();
            }
        }

        private void btn_update_Click(object sender, EventArgs e)
        {
            if (rowIndex == -1)
            {
                helperForm.showMessage("من فضلك قم باختيار العميل");
                resetSelected();
                return;
            }
            if (checkValidation())
            {
                // The id is read from cell 0 of the selected row; a positive id in the returned
                // customer counts as success.
                Customer customerCompair = customerService.updateCustomer(int.Parse(gv_customers.Rows[rowIndex].Cells[0].Value.ToString()), tb_name.Text, tb_phone.Text, tb_shipping.Text, tb_area.Text, tb_street.Text, tb_building.Text,
                    tb_floor.Text, tb_flat.Text, tb_special_sign.Text);
                if (customerCompair.id > 0)
                {
                    //update datagridview
                    gv_customers.Rows[rowIndex].Cells[1].Value = tb_name.Text;
                    // The grid is updated from the input boxes, not from the returned customer.
                    gv_customers.Rows[rowIndex].Cells[2].Value = tb_phone.Text;
                    gv_customers.Rows[rowIndex].Cells[3].Value = tb_shipping.Text;
                    gv_customers.Rows[rowIndex].Cells[4].Value = tb_area.Text;
                    gv_customers.Rows[rowIndex].Cells[5].Value = tb_street.Text;
                    gv_customers.Rows[rowIndex].Cells[6].Value = tb_building.Text;
                    gv_customers.Rows[rowIndex].Cells[7].Value = tb_floor.Text;
                    gv_customers.Rows[rowIndex].Cells[8].Value = tb_flat.Text;
                    gv_customers.Rows[rowIndex].Cells[9].Value = tb_special_sign.Text;
                    helperForm.showMessage("تم التعديل بنجاح");
                    // The returned customer replaces the selection, and its entry in the unfiltered
                    // copy, so that submit and the delayed filters hand back the stored values.
                    customer = customerCompair;
                    int coreIndex = customersCore.FindIndex(updated => updated.id == customerCompair.id);
                    // A customer missing from customersCore, such as one added in this session,
                    // leaves the copy unchanged.
                    if (coreIndex >= 0)
                        customersCore[coreIndex] = customerCompair;
                    setCustomer();
                }
            }
        }

        private void tb_search_TextChanged(object sender, EventArgs e)
        {
            // Stops any pending tick, creates the timer once with its handler and interval, then
            // restarts it; typing "01" then "012" within a second gives a single tick for "012".
            if (_tmrDelaySearch != null)
                _tmrDelaySearch.Stop();
            if (_tmrDelaySearch == null)
            {
                _tmrDelaySearch = new Timer();
                _tmrDelaySearch.Tick += new EventHandler(_tmrDelaySearch_Tick);
                _tmrDelaySearch.Interval = DelayedTextChangedTimeout;
            }
            _tmrDelaySearch.Start();
        }

        private void _tmrDelaySearch_Tick(object sender, EventArgs e)
        {
            // Skips blank text and text already applied, so clearing the box does not restore the
            // list; otherwise keeps customers whose phone contains the text, using a
            // case-sensitive ordinal match.
            if (search != tb_search.Text && tb_search.Text.Trim().Length != 0)
            {
                search = tb_search.Text;
                customers.Clear();
                if (tb_search.Text == "")
                    customersCore.AddRange(customers);
                customersCore.ForEach(customer => {
                    if (customer.phone.Contains(tb_search.Text))
                        customers.Add(customer);
                });
                displayCustomers();
            }
            // Stopping here makes each burst of typing filter once rather than every second.
            _tmrDelaySearch.Stop();
        }

        private void tb_search_name_TextChanged(object sender, EventArgs e)
        {
            if (_tmrNameDelaySearch != null)
                _tmrNameDelaySearch.Stop();
            if (_tmrNameDelaySearch == null)
            {
                _tmrNameDelaySearch = new Timer();
                _tmrNameDelaySearch.Tick += new EventHandler(_tmrDelayNameSearch_Tick);
                _tmrNameDelaySearch.Interval = DelayedNameTextChangedTimeout;
            }
            _tmrNameDelaySearch.Start();
        }

        private void _tmrDelayNameSearch_Tick(object sender, EventArgs e)
        {
            // Same as the phone filter, but matches on name; because search is shared, a name
            // equal to the last phone filter text is skipped.
            if (search != tb_search_name.Text && tb_search_name.Text.Trim().Length != 0)
            {
                search = tb_search_name.Text;
                customers.Clear();
                if (tb_search_name.Text == "")
                    customersCore.AddRange(customers);
                customersCore.ForEach(customer => {
                    if (customer.name.Contains(tb_search_name.Text))
                        customers.Add(customer);
                });
                displayCustomers();
            }
            _tmrNameDelaySearch.Stop();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container before the base form cleans up.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, loads their localized text and layout from the form's resources,
        /// and wires the event handlers; the order of Columns.AddRange fixes the cell indices 0 to
        /// 9 used elsewhere, and the grid allows single full-row selection only, with no user-added
        /// or user-deleted rows.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CustomersScreen));
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            gv_customers = new DataGridView();
            id = new DataGridViewTextBoxColumn();
            name = new DataGridViewTextBoxColumn();
            phone = new DataGridViewTextBoxColumn();
            shipping = new DataGridViewTextBoxColumn();
            area = new DataGridViewTextBoxColumn();
            street = new DataGridViewTextBoxColumn();
            building = new DataGridViewTextBoxColumn();
            floor = new DataGridViewTextBoxColumn();
            flat = new DataGridViewTextBoxColumn();
            notes = new DataGridViewTextBoxColumn();
            label1 = new Label();
            tb_name = new TextBox();
            btn_add = new Button();
            label2 = new Label();
            btn_update = new Button();
            btn_delete = new Button();
            label3 = new Label();
            tb_phone = new TextBox();
            label4 = new Label();
            tb_building = new TextBox();
            label5 = new Label();
            label6 = new Label();
            label7 = new Label();
            tb_special_sign = new TextBox();
            label8 = new Label();
            tb_area = new TextBox();
            lbl_phone_search = new Label();
            tb_search = new TextBox();
            btn_search = new Button();
            btn_submit = new Button();
            label10 = new Label();
            tb_shipping = new TextBox();
            label11 = new Label();
            tb_street = new TextBox();
            tb_floor = new ComboBox();
            tb_flat = new ComboBox();
            tb_search_name = new TextBox();
            lbl_name_search = new Label();
            ((ISupportInitialize)gv_customers).BeginInit();
            this.SuspendLayout();
            // 
            // gv_customers
            // 
            resources.ApplyResources(gv_customers, "gv_customers");
            gv_customers.AllowUserToAddRows = false;
            gv_customers.AllowUserToDeleteRows = false;
            gv_customers.BackgroundColor = Color.White;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("Microsoft Sans Serif", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            gv_customers.ColumnHeadersDefaultCellStyle = headerStyle;
            gv_customers.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gv_customers.Columns.AddRange(new DataGridViewColumn[] { id, name, phone, shipping, area, street, building, floor, flat, notes });
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            cellStyle.BackColor = SystemColors.Window;
            cellStyle.Font = new Font("Segoe UI", 10.2F);
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.SelectionBackColor = Color.FromArgb(255, 90, 0);
            cellStyle.SelectionForeColor = SystemColors.HighlightText;
            cellStyle.WrapMode = DataGridViewTriState.False;
            gv_customers.DefaultCellStyle = cellStyle;
            gv_customers.MultiSelect = false;
            gv_customers.Name = "gv_customers";
            gv_customers.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font("Segoe UI", 10.2F);
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            gv_customers.RowHeadersDefaultCellStyle = rowHeaderStyle;
            gv_customers.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            gv_customers.RowTemplate.Height = 24;
            gv_customers.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gv_customers.CellMouseClick += new DataGridViewCellMouseEventHandler(gv_customers_CellMouseClick);
            // 
            // id
            // 
            resources.ApplyResources(id, "id");
            id.Name = "id";
            // 
            // name
            // 
            resources.ApplyResources(name, "name");
            name.Name = "name";
            // 
            // phone
            // 
            resources.ApplyResources(phone, "phone");
            phone.Name = "phone";
            // 
            // shipping
            // 
            resources.ApplyResources(shipping, "shipping");
            shipping.Name = "shipping";
            // 
            // area
            // 
            resources.ApplyResources(area, "area");
            area.Name = "area";
            // 
            // street
            // 
            resources.ApplyResources(street, "street");
            street.Name = "street";
            // 
            // building
            // 
            resources.ApplyResources(building, "building");
            building.Name = "building";
            // 
            // floor
            // 
            resources.ApplyResources(floor, "floor");
            floor.Name = "floor";
            // 
            // flat
            // 
            resources.ApplyResources(flat, "flat");
            flat.Name = "flat";
            // 
            // notes
            // 
            resources.ApplyResources(notes, "notes");
            notes.Name = "notes";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // tb_name
            // 
            resources.ApplyResources(tb_name, "tb_name");
            tb_name.Name = "tb_name";
            // 
            // btn_add
            // 
            resources.ApplyResources(btn_add, "btn_add");
            btn_add.BackColor = Color.FromArgb(41, 128, 185);
            btn_add.FlatAppearance.BorderSize = 0;
            btn_add.ForeColor = Color.White;
            btn_add.Name = "btn_add";
            btn_add.UseVisualStyleBackColor = false;
            btn_add.Click += new EventHandler(btn_add_Click);
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.ForeColor = Color.FromArgb(41, 128, 185);
            label2.Name = "label2";
            // 
            // btn_update
            // 
            resources.ApplyResources(btn_update, "btn_update");
            btn_update.BackColor = Color.FromArgb(41, 128, 185);
            btn_update.FlatAppearance.BorderSize = 0;
            btn_update.ForeColor = Color.White;
            btn_update.Name = "btn_update";
            btn_update.UseVisualStyleBackColor = false;
            btn_update.Click += new EventHandler(btn_update_Click);
            // 
            // btn_delete
            // 
            resources.ApplyResources(btn_delete, "btn_delete");
            btn_delete.BackColor = Color.FromArgb(41, 128, 185);
            btn_delete.FlatAppearance.BorderSize = 0;
            btn_delete.ForeColor = Color.White;
            btn_delete.Name = "btn_delete";
            btn_delete.UseVisualStyleBackColor = false;
            btn_delete.Click += new EventHandler(btn_delete_Click);
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // tb_phone
            // 
            resources.ApplyResources(tb_phone, "tb_phone");
            tb_phone.Name = "tb_phone";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // tb_building
            // 
            resources.ApplyResources(tb_building, "tb_building");
            tb_building.Name = "tb_building";
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            // 
            // tb_special_sign
            // 
            resources.ApplyResources(tb_special_sign, "tb_special_sign");
            tb_special_sign.Name = "tb_special_sign";
            // 
            // label8
            // 
            resources.ApplyResources(label8, "label8");
            label8.Name = "label8";
            // 
            // tb_area
            // 
            resources.ApplyResources(tb_area, "tb_area");
            tb_area.Name = "tb_area";
            // 
            // lbl_phone_search
            // 
            resources.ApplyResources(lbl_phone_search, "lbl_phone_search");
            lbl_phone_search.Name = "lbl_phone_search";
            // 
            // tb_search
            // 
            resources.ApplyResources(tb_search, "tb_search");
            tb_search.Name = "tb_search";
            tb_search.TextChanged += new EventHandler(tb_search_TextChanged);
            tb_search.KeyPress += new KeyPressEventHandler(tb_search_KeyPress);
            // 
            // btn_search
            // 
            resources.ApplyResources(btn_search, "btn_search");
            btn_search.BackColor = Color.FromArgb(41, 128, 185);
            btn_search.FlatAppearance.BorderSize = 0;
            btn_search.ForeColor = Color.White;
            btn_search.Name = "btn_search";
            btn_search.UseVisualStyleBackColor = false;
            btn_search.Click += new EventHandler(btn_search_Click);
            // 
            // btn_submit
            // 
            resources.ApplyResources(btn_submit, "btn_submit");
            btn_submit.BackColor = Color.FromArgb(41, 128, 185);
            btn_submit.FlatAppearance.BorderSize = 0;
            btn_submit.ForeColor = Color.White;
            btn_submit.Name = "btn_submit";
            btn_submit.UseVisualStyleBackColor = false;
            btn_submit.Click += new EventHandler(btn_submit_Click);
            // 
            // label10
            // 
            resources.ApplyResources(label10, "label10");
            label10.Name = "label10";
            // 
            // tb_shipping
            // 
            resources.ApplyResources(tb_shipping, "tb_shipping");
            tb_shipping.Name = "tb_shipping";
            // 
            // label11
            // 
            resources.ApplyResources(label11, "label11");
            label11.Name = "label11";
            // 
            // tb_street
            // 
            resources.ApplyResources(tb_street, "tb_street");
            tb_street.Name = "tb_street";
            // 
            // tb_floor
            // 
            resources.ApplyResources(tb_floor, "tb_floor");
            tb_floor.AllowDrop = true;
            tb_floor.FormattingEnabled = true;
            tb_floor.Name = "tb_floor";
            // 
            // tb_flat
            // 
            resources.ApplyResources(tb_flat, "tb_flat");
            tb_flat.AllowDrop = true;
            tb_flat.FormattingEnabled = true;
            tb_flat.Name = "tb_flat";
            // 
            // tb_search_name
            // 
            resources.ApplyResources(tb_search_name, "tb_search_name");
            tb_search_name.Name = "tb_search_name";
            tb_search_name.TextChanged += new EventHandler(tb_search_name_TextChanged);
            // 
            // lbl_name_search
            // 
            resources.ApplyResources(lbl_name_search, "lbl_name_search");
            lbl_name_search.Name = "lbl_name_search";
            // 
            // CustomersScreen
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(lbl_name_search);
            this.Controls.Add(tb_search_name);
            this.Controls.Add(tb_flat);
            this.Controls.Add(tb_floor);
            this.Controls.Add(tb_street);
            this.Controls.Add(label11);
            this.Controls.Add(tb_shipping);
            this.Controls.Add(label10);
            this.Controls.Add(btn_submit);
            this.Controls.Add(btn_search);
            this.Controls.Add(tb_search);
            this.Controls.Add(lbl_phone_search);
            this.Controls.Add(tb_area);
            this.Controls.Add(label8);
            this.Controls.Add(tb_special_sign);
            this.Controls.Add(label7);
            this.Controls.Add(label6);
            this.Controls.Add(label5);
            this.Controls.Add(tb_building);
            this.Controls.Add(label4);
            this.Controls.Add(tb_phone);
            this.Controls.Add(label3);
            this.Controls.Add(btn_delete);
            this.Controls.Add(btn_update);
            this.Controls.Add(label2);
            this.Controls.Add(btn_add);
            this.Controls.Add(tb_name);
            this.Controls.Add(label1);
            this.Controls.Add(gv_customers);
            this.Name = "CustomersScreen";
            this.ShowIcon = false;
            ((ISupportInitialize)gv_customers).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
