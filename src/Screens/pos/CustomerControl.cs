/*
 * A WinForms user control that shows one customer's name, phone and address parts in six labels.
 * Setting Customer copies that record's fields into the labels, and the labels keep that text
 * until another record is assigned.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PosFastFood.DB.customer;

namespace PosFastFood.Screens.pos
{
    public class CustomerControl : UserControl
    {
        [Category("customer")]
        public Customer Customer
        {
            get => _customer;
            set
            {
                _customer = value;
                // A null value is stored, but the labels keep their previous text: the
                // placeholders or the last customer's details.
                if (value == null) return;
                lbl_customer_name.Text = value.name;
                lbl_phone.Text = value.phone;
                lbl_street.Text = value.street;
                lbl_building.Text = value.building;
                lbl_floor.Text = value.floor;
                lbl_flat.Text = value.flat;
            }
        }

        private Customer _customer;

        private IContainer components;
        private Label lbl_customer_name;
        private Label lbl_street;
        private Label lbl_phone;
        private Label lbl_building;
        private Label lbl_floor;
        private Label lbl_flat;

        public CustomerControl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the six labels, with layout suspended so it is computed once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            lbl_customer_name = new Label();
            lbl_street = new Label();
            lbl_phone = new Label();
            lbl_building = new Label();
            lbl_floor = new Label();
            lbl_flat = new Label();
            SuspendLayout();

            lbl_customer_name.Anchor = AnchorStyles.Top;
            lbl_customer_name.AutoSize = true;
            lbl_customer_name.Location = new Point(251, 9);
            lbl_customer_name.Name = "lbl_customer_name";
            lbl_customer_name.Size = new Size(62, 16);
            lbl_customer_name.TabIndex = 0;
            lbl_customer_name.Text = "lbl_name";

            lbl_street.Anchor = AnchorStyles.Top;
            lbl_street.AutoSize = true;
            lbl_street.Location = new Point(252, 31);
            lbl_street.Name = "lbl_street";
            lbl_street.Size = new Size(61, 16);
            lbl_street.TabIndex = 2;
            lbl_street.Text = "lbl_street";

            lbl_phone.AutoSize = true;
            lbl_phone.Location = new Point(10, 8);
            lbl_phone.Name = "lbl_phone";
            lbl_phone.Size = new Size(66, 16);
            lbl_phone.TabIndex = 3;
            lbl_phone.Text = "lbl_phone";

            lbl_building.Anchor = AnchorStyles.Top;
            lbl_building.AutoSize = true;
            lbl_building.Location = new Point(239, 53);
            lbl_building.Name = "lbl_building";
            lbl_building.Size = new Size(75, 16);
            lbl_building.TabIndex = 4;
            lbl_building.Text = "lbl_building";

            lbl_floor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lbl_floor.AutoSize = true;
            lbl_floor.Location = new Point(122, 53);
            lbl_floor.Name = "lbl_floor";
            lbl_floor.Size = new Size(54, 16);
            lbl_floor.TabIndex = 5;
            lbl_floor.Text = "lbl_floor";

            lbl_flat.AutoSize = true;
            lbl_flat.Location = new Point(10, 53);
            lbl_flat.Name = "lbl_flat";
            lbl_flat.Size = new Size(45, 16);
            lbl_flat.TabIndex = 6;
            lbl_flat.Text = "lbl_flat";

            AutoScaleMode = AutoScaleMode.Inherit;
            Controls.Add(lbl_flat);
            Controls.Add(lbl_floor);
            Controls.Add(lbl_building);
            Controls.Add(lbl_phone);
            Controls.Add(lbl_street);
            Controls.Add(lbl_customer_name);
            Name = "CustomerControl";
            Size = new Size(323, 79);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
