/*
 * Gates admin-only actions behind a supervisor or admin password. The owner page passed in decides
 * both the title and what a match does. After checkAdminOrSupervisor accepts the text, the dialog
 * hides itself and then either calls back into the owner or opens a follow-up screen modally,
 * chosen by the owner's dialog_passowrd_type. It then closes and disposes itself. A mismatch shows
 * an error and leaves the dialog open for another try.
 */
using System;
using System.Windows.Forms;
using PosFastFood.DB;
using PosFastFood.Screens.workers;
using PosFastFood.Screens.pos.tables;
using Firebase.Database;
using Firebase.Database.Query;
using PosFastFood.Base;
using PosFastFood.Screens.pos;
using System.Net.NetworkInformation;
using ZXing;
using ZXing.QrCode.Internal;
using ZXing.Common;
using System.Data.SqlClient;
using System.IO.Ports;
using System.Drawing.Printing;
using MySql.Data.MySqlClient;
using System.Drawing.Text;
using System.Diagnostics.Eventing.Reader;
using PosFastFood.Screens.pos.barcode;
using PosFastFood.Screens.products;
using PosFastFood.Screens.orders;
using PosFastFood.Screens.reportProductStore;
using PosFastFood.Screens.reportsShift;
using PosFastFood.Screens.suppliers;

namespace PosFastFood.Screens.dialog
{
    public partial class DialogPassword : Form
    {
        private Form page;
        AuthService authService = new AuthService();
        /// <summary>
        /// The language is set before InitializeComponent, and page must be stored before init,
        /// which reads it to choose the title.
        /// </summary>
        public DialogPassword(Form page)
        {
            PosFastFood.helper.language.LanguageHelper.SetLanguage(this);
            InitializeComponent();
            this.page = page;
            init();
        }

        private void init()
        {
            // Only orders and table-details owners get this title, which asks for a supervisor or
            // admin password; other owners keep the title from the resources.
            if (page is OrdersScreen || page is PosTableDetailsScreen)
            {
                this.lbl_title.Text = "من فضلك ادخل كلمة المرور لمشرف او للادمن";
            }
        }

        private void btn_save_Click(object sender, EventArgs e)
        {
   
            // The typed text is checked exactly as entered; only a match reaches any of the owner
            // actions below.
            if (authService.checkAdminOrSupervisor(this.tb_password.Text))
            {
                // The dialog is hidden before any follow-up screen opens, so it is no longer shown
                // while that screen runs modally, and closed after it (a modal screen opened from a
                // closed dialog ends at once under Mono).
                Hide();
                // Table details, orders and shift summary owners are only called back to unlock a
                // feature, and no new screen is opened for them.
                if (page is PosTableDetailsScreen)
                {
                    (page as PosTableDetailsScreen).allowAdmin();
                }
                else if(page is PosBarCodeScreen)
                {
                    // For a barcode owner, wholesale price, workers and suppliers each open their
                    // own screen; any other type value falls through to the shift summary.
                    if ((page as PosBarCodeScreen).dialog_passowrd_type == Constants.WHOLE_SALE_PRICE)
                    {
                        ReportProductStore reportProductStore = new ReportProductStore();
                        reportProductStore.ShowDialog();
                        reportProductStore.Dispose();
                    }
                    else if ((page as PosBarCodeScreen).dialog_passowrd_type == Constants.WORKERS)
                    {
                        openWorkerScreen();

                    }else if ((page as PosBarCodeScreen).dialog_passowrd_type == Constants.SUPPLIERS)
                    {
                        openSuppliersScreen();

                    }
                    else
                    {
                        openShiftSummaryScreen();
                    }
                   
                }
                else if (page is PosScreen)
                {
                    // For PosScreen and PosTableListScreen, only the shift summary and workers
                    // types open a screen; any other type opens nothing, and the dialog still
                    // closes.
                    if ((page as PosScreen).dialog_passowrd_type == Constants.SHIFT_SUMMARY)
                    {
                        openShiftSummaryScreen();
                    }
                    else if ((page as PosScreen).dialog_passowrd_type == Constants.WORKERS)
                    { 
                        openWorkerScreen();

                    }
                }
                else if (page is PosTableListScreen)
                {
                    if ((page as PosTableListScreen).dialog_passowrd_type == Constants.SHIFT_SUMMARY)
                    {
                        openShiftSummaryScreen();
                    }
                    else if ((page as PosTableListScreen).dialog_passowrd_type == Constants.WORKERS)
                    {
                        openWorkerScreen();

                    }

                }
                else if (page is OrdersScreen)
                {
                    (page as OrdersScreen).setUpdateOrderPermission();
                }else if (page is ShiftSummaryScreen)
                {
                    (page as ShiftSummaryScreen).showProfit();
                }
                // This is reached only after any follow-up screen has been closed, because each
                // opener blocks in ShowDialog.
                Close();
                this.Dispose();
                return;
            }
            else
            {
                // On a mismatch the dialog stays open with the typed text still in the box.
                MessageBox.Show("كلمة المرور غير مطابقة");
            }
        }

        /// <summary>
        /// Each opener blocks in ShowDialog until the opened screen closes, then disposes it.
        /// </summary>
        private void openWorkerScreen()
        {
            WorkersScreen workersScreen = new WorkersScreen();
            workersScreen.ShowDialog();
            workersScreen.Dispose();
        }
        private void openShiftSummaryScreen()
        {
            ShiftSummaryScreen shiftSummary = new ShiftSummaryScreen();
            shiftSummary.ShowDialog();
            shiftSummary.Dispose();
        }

        private void openSuppliersScreen()
        {
            SuppliersScreen suppliersScreen = new SuppliersScreen();
            suppliersScreen.ShowDialog();
            suppliersScreen.Dispose();
        }

        private void tb_password_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the password box runs the same path as pressing save.
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                this.btn_save.PerformClick();
            }
        }
    }
}
