using PosFastFood.Screens.notes.add;
using System;
using System.Windows.Forms;

namespace PosFastFood.Screens.suppliers
{
    public class SuppliersScreen : Form
    {

    }
}
