using PosFastFood.Screens.notes.add;
using System;
using System.Windows.Forms;

namespace PosFastFood.Screens.products
{
    public class AddProductScreen : Form
    {
        public void setBarcodeCopies(int copies) { }
    }
}
