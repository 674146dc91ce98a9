using PosFastFood.Screens.notes.add;
using System;
using System.Windows.Forms;

namespace PosFastFood.Screens.reportsShift
{
    public class ShiftSummaryScreen : Form
    {
        public void showProfit() { }
    }
}
