using PosFastFood.Screens.notes.add;
using System;
using System.Windows.Forms;

namespace PosFastFood.Screens.pos.barcode
{
    public class PosBarCodeScreen : Form
    {
        public static PosBarCodeScreen instance;
        public string dialog_passowrd_type = "";
        public void formResultSetCustomer(CustomersScreen customersScreen) { }
        public void setFastShipping(int shipping) { }
        public void createOrderAfterConfirm(object sender, EventArgs e) { }
    }
}
