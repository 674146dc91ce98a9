using PosFastFood.Screens.notes.add;
using System;
using System.Windows.Forms;

namespace PosFastFood.Screens.orders
{
    public class OrdersScreen : Form
    {
        public void setUpdateOrderPermission() { }
    }
}
