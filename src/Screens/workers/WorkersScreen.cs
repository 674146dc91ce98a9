using PosFastFood.Screens.notes.add;
using System;
using System.Windows.Forms;

namespace PosFastFood.Screens.workers
{
    public class WorkersScreen : Form
    {

    }
}
