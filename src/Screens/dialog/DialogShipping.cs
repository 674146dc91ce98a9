/*
 * Edits the fast-shipping amount for a POS screen. The owner must call setShipping before showing
 * the dialog, since it stores the owner and fills the box with the current value. Save parses a
 * whole number and hands it to the owner's setFastShipping.
 */
using PosFastFood.Base;
using PosFastFood.Screens.pos;
using PosFastFood.Screens.pos.barcode;
using System;
using System.Windows.Forms;

namespace PosFastFood.Screens.dialog
{
    public partial class DialogShipping : Form
    {
        private Form pos;
        public int shipping;
        public DialogShipping()
        {
            InitializeComponent();
        }

        public void setShipping(Form pos, int shipping)
        {
            this.pos = pos;
            this.tb_shipping.Text = shipping.ToString();

        }

        private void btn_save_Click(object sender, EventArgs e)
        {
            int n;
            bool isNumeric = int.TryParse(tb_shipping.Text, out n);

            // Owners other than PosScreen or PosBarCodeScreen, including none when setShipping was
            // never called, receive nothing, yet the dialog still closes.
            if (isNumeric)
            {
                if (this.pos is PosScreen)
                {
                    (this.pos as PosScreen).setFastShipping(n);
                }
                else if (this.pos is PosBarCodeScreen)
                {
                    (this.pos as PosBarCodeScreen).setFastShipping(n);
                }
                Close();
                this.Dispose();
            }
            else
            {
                // Text such as "12.5" or an empty box lands here, and the dialog stays open for
                // another entry.
                MessageBox.Show("من فضلك قم بادخال رقم صحيح");
            }
        }

        private void tb_shipping_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the shipping box runs the same path as pressing save.
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                this.btn_save.PerformClick();
            }
        }
    }
}
