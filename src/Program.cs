/*
 * Starts the WinForms message loop with visual styles on and LoginScreen as the main form; the
 * loop ends when that form closes.
 */
using PosFastFood.Screens;
using System;
using System.Windows.Forms;

namespace PosFastFood
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new LoginScreen());
        }
    }
}
