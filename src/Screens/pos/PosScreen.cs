using PosFastFood.Screens.notes.add;
using System;
using System.Windows.Forms;

namespace PosFastFood.Screens.pos
{
    public class PosScreen : Form
    {
        public static PosScreen instance;
        public string dialog_passowrd_type = "";
        public void formResultSetCustomer(CustomersScreen customersScreen) { }
        public void setFastShipping(int shipping) { }
        public void setDeposit(double deposit) { }
        public void formResultSetOrderNote(AddNoteForOrderScreen addNoteForOrderScreen) { }
    }
}
