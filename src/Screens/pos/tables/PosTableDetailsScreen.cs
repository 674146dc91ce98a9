using PosFastFood.Screens.notes.add;
using System;
using System.Windows.Forms;

namespace PosFastFood.Screens.pos.tables
{
    public class PosTableDetailsScreen : Form
    {
        public static PosTableDetailsScreen instance;
        public void allowAdmin() { }
        public void formResultSetOrderNote(AddNoteForOrderScreen addNoteForOrderScreen) { }
    }
}
