/*
 * Records a payment amount in one of two modes chosen by the constructor used. Built for a
 * PayLaterDetailsScreen, it collects part of an unpaid order. The amount must keep the running
 * total within the invoice value, is saved through collect, and on success the owner updates its
 * collected figure. Built for a PosScreen, the amount goes to setDeposit with no limit check.
 */
using PosFastFood.Base;
using PosFastFood.DB;
using PosFastFood.DB.Order;
using PosFastFood.Screens.payLater;
using PosFastFood.Screens.pos;
using System;
using System.Windows.Forms;

namespace PosFastFood.Screens.dialog
{
    public partial class DialogPayLaterCollect : Form
    {
        private Form form;
        private int order_id;
        private double collected;
        private double maxCollect;
        OrderService orderService = new OrderService();
        OrderPayLaterService payLaterService = new OrderPayLaterService();
        HelperForm helperForm = new HelperForm();

        public DialogPayLaterCollect(PayLaterDetailsScreen form, int order_id, double collected, double maxCollect)
        {
            PosFastFood.helper.language.LanguageHelper.SetLanguage(this); InitializeComponent();
            this.form = form;
            this.order_id = order_id;
            this.collected = collected;
            this.maxCollect = maxCollect;
            // Focus starts in the amount box so the cashier can type right away.
            this.ActiveControl = tb_collect;
        }

        /// <summary>
        /// This constructor leaves order_id, collected and maxCollect at zero and does not set the
        /// language; those fields are read only on the PayLaterDetailsScreen path.
        /// </summary>
        public DialogPayLaterCollect(PosScreen form)
        {
            InitializeComponent();
            this.form = form;
        }

        private void btn_confirm_Click(object sender, EventArgs e)
        {
            if (helperForm.validNumber(this.tb_collect.Text))
            {
                double price = double.Parse(this.tb_collect.Text);
                if (form is PayLaterDetailsScreen)
                {
                    // With maxCollect 500 and collected 300, an amount of 200 is accepted, while
                    // 250 is rejected, as is 0.
                    if (price + collected > maxCollect || price == 0)
                    {
                        helperForm.showMessage("يجب ان يكون المبلغ المحصل اقل من او يساوى قيمة الفاتوره");
                        return;

                    }

                    // When collect returns false, the dialog stays open and no message is shown
                    // here.
                    if (payLaterService.collect(order_id, price))
                    {
                        (form as PayLaterDetailsScreen).updateCollected(price);
                        Close();
                    }
                }
                else if (form is PosScreen)
                {
                    (form as PosScreen).setDeposit(price);
                    Close();
                }
            }
        }
    }
}
