/*
 * The base builds the grid and buttons and calls the subclass's rows, valid, add, update, delete
 * and fill. A grid click stores rowIndex and calls fill. Add, update and delete call the subclass
 * and, on success, rebuild the grid through loadItems, which also clears the selection.
 */
using PosFastFood.Base;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PosFastFood.Screens.admin
{
    /// <summary>
    /// The shape of the admin lists: a grid of records (their id first), the fields of one,
    /// and add, update and delete.
    /// </summary>
    public abstract class AdminListScreen : Form
    {
        protected HelperForm helperForm = new HelperForm();
        protected DataGridView gv_items;
        /// <summary>
        /// -1 means no row is selected. loadItems resets it, so update and delete refuse until a
        /// row is clicked again.
        /// </summary>
        protected int rowIndex = -1;
        /// <summary>
        /// Next free y for a field. Each call to field moves it down 34, so fields stack in the
        /// order they are created.
        /// </summary>
        private int fieldTop = 10;

        protected AdminListScreen(string title, params string[] headers)
        {
            SuspendLayout();
            gv_items = FormBuilder.grid(this, "gv_items", 10, 10, 480, 440, headers);
            gv_items.CellMouseClick += new DataGridViewCellMouseEventHandler(gv_items_CellMouseClick);
            FormBuilder.button(this, "btn_add", "اضافة", 500, 300, btn_add_Click, 72);
            FormBuilder.button(this, "btn_update", "تعديل", 579, 300, btn_update_Click, 72);
            FormBuilder.button(this, "btn_delete", "حذف", 658, 300, btn_delete_Click, 72);
            ClientSize = new Size(840, 460);
            StartPosition = FormStartPosition.CenterScreen;
            Text = title;
            ResumeLayout(false);
            // Clears the selection again once the form loads, so no row looks selected while
            // rowIndex is still -1.
            Load += (sender, e) => gv_items.ClearSelection();
        }

        /// <summary>
        /// Puts the label at x 740 and the box at x 500 on the same row but does not add the box.
        /// Subclasses add it to Controls themselves.
        /// </summary>
        protected T field<T>(T box, string text) where T : Control
        {
            FormBuilder.label(this, text, 740, fieldTop, 90);
            box.Location = new Point(500, fieldTop);
            box.Size = new Size(230, 24);
            fieldTop += 34;
            return box;
        }

        protected void loadItems()
        {
            gv_items.Rows.Clear();
            rows().ForEach(row => gv_items.Rows.Add(row));
            gv_items.ClearSelection();
            rowIndex = -1;
        }

        protected int selectedId()
        {
            // Requires rowIndex to point at a row whose first cell holds an integer.
            return int.Parse(gv_items.Rows[rowIndex].Cells[0].Value.ToString());
        }

        protected abstract List<object[]> rows();
        protected abstract bool valid();
        protected abstract bool add();
        protected abstract bool update(int id);
        protected abstract bool delete(int id);
        protected abstract void fill();

        private void gv_items_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header clicks have RowIndex -1 and change nothing.
            if (e.RowIndex >= 0)
            {
                rowIndex = e.RowIndex;
                fill();
            }
        }

        private void btn_add_Click(object sender, EventArgs e)
        {
            // && runs add only after valid passes.
            if (valid() && add())
            {
                helperForm.successMessageSaved();
                loadItems();
            }
        }

        private void btn_update_Click(object sender, EventArgs e)
        {
            if (rowIndex == -1)
            {
                helperForm.showMessage("من فضلك قم باختيار ");
                return;
            }
            // The id is read before update runs, and the grid reloads only if update reports
            // success.
            if (valid() && update(selectedId()))
            {
                helperForm.showMessage("تم التعديل بنجاح");
                loadItems();
            }
        }

        private void btn_delete_Click(object sender, EventArgs e)
        {
            if (rowIndex == -1)
            {
                helperForm.showMessage("من فضلك قم باختيار ");
                return;
            }
            if (delete(selectedId()))
            {
                helperForm.deleteMessageSuccessfully();
                loadItems();
            }
        }
    }
}
