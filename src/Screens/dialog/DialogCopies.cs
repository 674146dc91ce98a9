/*
 * Asks how many barcode copies to print for a product and hands that count back to the owner. Only
 * an AddProductScreen owner is acted on. A whole number is passed to its setBarcodeCopies and the
 * dialog closes and disposes itself. Any other text shows the not-a-number error and keeps the
 * dialog open.
 */
using Firebase.Database;
using Firebase.Database.Query;
using PosFastFood.Base;
using PosFastFood.DB;
using PosFastFood.Screens.pos;
using System;
using System.IO.Ports;
using System.Windows.Forms;
using ZXing;
using ZXing.QrCode.Internal;
using ZXing.Common;
using System.Drawing.Printing;

using DeviceId;
using System.Management;
using ZXing.QrCode;
using MySql.Data.MySqlClient;
using PosFastFood.Screens.products;

namespace PosFastFood.Screens.dialog
{
    public partial class DialogCopies : Form
    {
        private Form form;
        public DialogCopies(Form form)
        {
            this.form = form;
            PosFastFood.helper.language.LanguageHelper.SetLanguage(this);
            InitializeComponent();
        }

        HelperForm helperForm = new HelperForm();

        private void btn_save_Click(object sender, EventArgs e)
        {
            if (form is AddProductScreen)
            {
                int n;
                // TryParse accepts any whole number in int range, so "0" or "-2" pass this check,
                // while "2.5", "abc" or an empty box go to the error branch.
                bool isNumeric = int.TryParse(tb_copies.Text, out n);
                if (isNumeric)
                {
                    ((AddProductScreen)form).setBarcodeCopies(int.Parse(this.tb_copies.Text));
                    Close();
                    this.Dispose();
                }
                else
                {
                    helperForm.erorrMessageNotNumber();
                }
              
            }
        }

        private void tb_copies_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the copies box runs the same path as pressing save.
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                this.btn_save.PerformClick();
            }
        }
    }
}
