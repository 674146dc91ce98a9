/*
 * Manages one list screen for two kinds of records drawn from the same note service, choosing
 * between them by the page type. Only pageType calls loadNotes, so it must be called after
 * construction for the grid to be filled. It hides the price inputs for plain notes and shows
 * notes as rows with a price of 0 and additions as rows with a price above 0. Clicking a row
 * copies its name and price into the text boxes and remembers its index, which update and delete
 * then use to read the id from the first cell. On success, save, update and delete change the grid
 * rows directly instead of reloading.
 */
using PosFastFood.Base;
using PosFastFood.DB.Notes;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace PosFastFood.Screens.notes
{
    public partial class NotesScreen : Form
    {
        /// <summary>
        /// Replaced wholesale by the service result on each load; the Clear before that only
        /// empties the previous list.
        /// </summary>
        List<Notes> notes = new List<Notes>();
        HelperForm helperForm = new HelperForm();
        List<TextBox> textBoxes = new List<TextBox>();
        Noteservice noteservice = new Noteservice();
        NotesType notesType;
        /// <summary>
        /// Index of the grid row last clicked, or -1 when none is chosen; update and delete refuse
        /// to act at -1, and resetData returns it there.
        /// </summary>
        int rowIndex = -1;
        public NotesScreen()
        {
            InitializeComponent();
            // Clears the grid's selection once the form has loaded, so no row looks chosen while
            // rowIndex is still -1.
            Load += AfterEverythingElseLoaded;
        }
        private void AfterEverythingElseLoaded(object sender, EventArgs e)
        {
            gv_notes.ClearSelection();
        }
        internal void pageType(NotesType notesType)
        {
            // Stored before loadNotes runs, because the row filter there and checkValidation both
            // read it.
            this.notesType = notesType;
            if (NotesType.NOTES == notesType)
            {
                tb_price.Visible = false;
                lbl_price.Visible = false;
                // Only NOTES hides the price fields; for ADDITION they keep the visibility set in
                // the designer.
                Text = "الملاحظات";
            }
            loadNotes();
        }
        private void loadNotes()
        {
            notes.Clear();
            gv_notes.Rows.Clear();
            notes = noteservice.getNotes();
            foreach (Notes note in notes)
            {
                // The same list feeds both page types, so the price decides where a record
                // appears: a price of 0 shows only on the NOTES page, a price of 5 only on the
                // ADDITION page, and a negative price on neither.
                if (NotesType.NOTES == notesType && note.price == 0)
                {
                    gv_notes.Rows.Add(
                        note.id,
                        note.name,
                        note.price
                        );
                }
                else if (NotesType.ADDITION == notesType && note.price > 0)
                {
                    gv_notes.Rows.Add(
                        note.id,
                        note.name,
                        note.price
                        );
                }
            }
        }

        public Boolean checkValidation()
        {
            // Rebuilt on each call so that the price box is checked only on the ADDITION page.
            textBoxes.Clear();
            textBoxes.Add(tb_name);
            if (notesType.Equals(NotesType.ADDITION))
            {
                textBoxes.Add(tb_price);
            }
            if (helperForm.validData(textBoxes))
            {
                if (notesType.Equals(NotesType.ADDITION))
                {
                    int price;
                    // If parsing fails, price stays 0, so unreadable or fractional text is rejected
                    // the same way as a zero or negative price, which the lists would not show.
                    int.TryParse(tb_price.Text, out price);
                    if (price <= 0)
                    {
                        MessageBox.Show("من فضلك قم بادخال سعر صحيح");
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
        private void btn_submit_Click(object sender, EventArgs e)
        {
            if (checkValidation())
            {
                // Both texts are passed as typed; an id above 0 on the returned record is what
                // counts as a successful save.
                Notes note = noteservice.addNotes(tb_name.Text, tb_price.Text);
                if (note.id > 0)
                {
                    helperForm.showMessage("تم الحفظ بنجاح");
                    // The new row is appended from the values the service returned, without going
                    // through the page-type filter in loadNotes.
                    gv_notes.Rows.Add(
                         note.id,
                         note.name,
                         note.price
                         );
                    resetData();
                }
            }
        }
        private void gv_notes_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicks on the column header give a row index of -1 and are ignored.
            if (e.RowIndex >= 0)
            {
                rowIndex = e.RowIndex;
                // Cells follow the column order id, name, price set in the designer, so index 1 is
                // the name and 2 the price.
                tb_name.Text = gv_notes.Rows[e.RowIndex].Cells[1].Value.ToString();
                tb_price.Text = gv_notes.Rows[e.RowIndex].Cells[2].Value.ToString();
            }
        }
        private void btn_update_Click(object sender, EventArgs e)
        {
            if (rowIndex == -1)
            {
                helperForm.showMessage("من فضلك قم باختيار ");
                return;
            }
            if (checkValidation())
            {
                // The record is identified by the id in the first cell of the remembered row, not
                // by anything in the text boxes.
                Boolean success = noteservice.updateNotes(
                    int.Parse(gv_notes.Rows[rowIndex].Cells[0].Value.ToString()),
                    tb_name.Text, tb_price.Text);
                if (success)
                {
                    // The grid is patched in place with the edited texts; rowIndex is kept, so the
                    // same row can be edited again.
                    gv_notes.Rows[rowIndex].Cells[1].Value = tb_name.Text;
                    gv_notes.Rows[rowIndex].Cells[2].Value = tb_price.Text;
                    helperForm.showMessage("تم التعديل بنجاح");
                }

            }
        }
        private void btn_delete_Click(object sender, EventArgs e)
        {
            if (rowIndex == -1)
            {
                helperForm.showMessage("من فضلك قم باختيار ");
                return;
            }
            // Delete does not run checkValidation, so it acts on the selected row even if the text
            // boxes were edited or emptied.
            Boolean success = noteservice.deleteNotes(
                int.Parse(gv_notes.Rows[rowIndex].Cells[0].Value.ToString())
                );
            if (success)
            {
                gv_notes.Rows.RemoveAt(rowIndex);
                // Resetting after removal matters, since the removed index would otherwise point
                // at whichever row moved into its place.
                resetData();
                helperForm.showMessage("تم الحذف بنجاح");
                gv_notes.ClearSelection();
            }
        }

        /// <summary>
        /// Puts the form back in the no-selection state that update and delete check for.
        /// </summary>
        private void resetData()
        {
            tb_name.Text = "";
            tb_price.Text = "";
            rowIndex = -1;
        }

    }
}
