/*
 * Shows a cash-payment dialog. The order total passed in is displayed as the cost, the typed
 * amount is echoed as delivered, and the change (delivered minus cost) is recomputed on every
 * edit. Confirming, by button or Enter, acts only when the owner is a PosBarCodeScreen, which then
 * creates the order. For any other owner the click does nothing.
 */
using Firebase.Database;
using Firebase.Database.Query;
using PosFastFood.Base;
using PosFastFood.DB;
using PosFastFood.Screens.payLater;
using PosFastFood.Screens.pos;
using PosFastFood.Screens.pos.barcode;
using PosFastFood.Screens.products;
using PosFastFood.Screens.workers;
using System;
using System.Windows.Forms;

namespace PosFastFood.Screens.dialog
{
    public partial class DialogAmount : Form
    {
        private Form form;
        HelperForm helperForm = new HelperForm();
        /// <summary>
        /// totalOrder defaults to 130 when the caller omits it; the language is applied before
        /// InitializeComponent builds the controls.
        /// </summary>
        public DialogAmount(Form form, double totalOrder = 130)
        {
            this.form = form;
            helper.language.LanguageHelper.SetLanguage(this);
            InitializeComponent();
            // The cost is kept only as label text, and tb_delivered_TextChanged parses it back
            // with double.Parse to compute the change.
            this.lbl_cost.Text = totalOrder.ToString();
        }

        private void tb_delivered_KeyPress(object sender, KeyPressEventArgs e)
        {


            // Enter in the amount box runs the same path as pressing the confirm button.
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                this.btn_confirm.PerformClick();
            }
        }

        private void btn_confirm_Click(object sender, EventArgs e)
        {
            if (form is PosBarCodeScreen)
            {
                // The dialog is hidden while the owner creates the order and closed after it (a
                // message shown from a closed dialog ends at once under Mono).
                Hide();
                (form as PosBarCodeScreen).createOrderAfterConfirm(sender, e);
                Close();
                this.Dispose();
            }

        }

        private void tb_delivered_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void tb_delivered_TextChanged(object sender, EventArgs e)
        {
            // When the helper rejects the text, including an empty box, both labels fall back to
            // "0" and the block below is skipped.
            if (!helperForm.validNumberWithoutMessage(tb_delivered.Text))
            {
                this.lbl_delivered.Text = "0";
                this.lbl_change.Text = "0";
            }

            string delivered = this.tb_delivered.Text;
            if (helperForm.validNumberWithoutMessage(delivered))
            {
                this.lbl_delivered.Text = delivered;
                // With cost 130, delivered 150 gives 20 and delivered 100 gives -30, because the
                // difference is shown as computed.
                double change = double.Parse(this.lbl_delivered.Text) - double.Parse(this.lbl_cost.Text);
                this.lbl_change.Text = change.ToString();
            }
        }

      
    }
}
