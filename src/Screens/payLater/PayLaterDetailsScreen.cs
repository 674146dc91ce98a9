using PosFastFood.Screens.notes.add;
using System;
using System.Windows.Forms;

namespace PosFastFood.Screens.payLater
{
    public class PayLaterDetailsScreen : Form
    {
        public void updateCollected(double collected) { }
    }
}
