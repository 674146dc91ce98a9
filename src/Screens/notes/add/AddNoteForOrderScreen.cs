/*
 * Edits a free-text order note and returns it to the screen that opened it. The opener's type,
 * given to the constructor, picks which screen's static instance gets the callback, and the text
 * is stored in the public notes field first because the callback reads it from this form.
 */
using PosFastFood.Screens.pos;
using PosFastFood.Screens.pos.tables;
using System;
using System.Windows.Forms;
namespace PosFastFood.Screens.notes.add
{
    public partial class AddNoteForOrderScreen : Form
    {
        public Form form;
        public string notes = "";
        public AddNoteForOrderScreen(Form form)
        {
            InitializeComponent();
            this.form = form;
        }
        public void setNote(string text)
        {
            tb_note.Text = text;
        }
        private void btn_add_note_Click(object sender, EventArgs e)
        {
            // For any other opener type the click does nothing and the form stays open.
            if (form is PosScreen)
            {
                notes = tb_note.Text;
                PosScreen.instance.formResultSetOrderNote(this);
                Close();
                Dispose();
            }
            else if (form is PosTableDetailsScreen)
            {
                notes = tb_note.Text;
                PosTableDetailsScreen.instance.formResultSetOrderNote(this);
                Close();
                Dispose();
            }
        }

    }
}
