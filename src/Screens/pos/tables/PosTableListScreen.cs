using PosFastFood.Screens.notes.add;
using System;
using System.Windows.Forms;

namespace PosFastFood.Screens.pos.tables
{
    public class PosTableListScreen : Form
    {
        public string dialog_passowrd_type = "";
    }
}
