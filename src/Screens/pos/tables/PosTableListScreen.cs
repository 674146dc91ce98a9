/*
 * Lists the tables from the service with their status text. Through the name box the user adds,
 * renames and deletes tables, and the chosen one opens in the details screen. The chosen row is an
 * index into the tables list and is reset to -1 on every reload. The shift and workers buttons go
 * through the password dialog, with a type stored on the public field first.
 */
using PosFastFood.Base;
using PosFastFood.DB.Table;
using PosFastFood.Screens.dialog;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PosFastFood.Screens.pos.tables
{
    /// <summary>
    /// The tables with their state: added, renamed, deleted and opened.
    /// </summary>
    public class PosTableListScreen : Form
    {
        public string dialog_passowrd_type = "";

        TableService tableService = new TableService();
        HelperForm helperForm = new HelperForm();
        List<TableData> tables = new List<TableData>();
        int rowIndex = -1;

        private DataGridView gv_tables;
        private TextBox tb_name;

        public PosTableListScreen()
        {
            InitializeComponent();
            Load += (sender, e) => gv_tables.ClearSelection();
            loadTables();
        }

        private void loadTables()
        {
            gv_tables.Rows.Clear();
            tables = tableService.getTables();
            tables.ForEach(table => gv_tables.Rows.Add(table.id, table.name, Constants.getTableStatusText(table.status)));
            gv_tables.ClearSelection();
            rowIndex = -1;
        }

        private void gv_tables_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                rowIndex = e.RowIndex;
                // Clicking a row copies its name into the box, ready for a rename.
                tb_name.Text = tables[rowIndex].name;
            }
        }

        private bool tableSelected()
        {
            // Only -1 is checked; loadTables resets the index whenever the list may have changed.
            if (rowIndex == -1)
            {
                helperForm.showMessage("من فضلك قم باختيار الطاولة");
                return false;
            }
            return true;
        }

        private void btn_add_Click(object sender, EventArgs e)
        {
            // The add counts as done only when the returned table has an id above 0; otherwise the
            // name stays in the box.
            if (helperForm.validData(new List<TextBox> { tb_name }) && tableService.addTable(tb_name.Text).id > 0)
            {
                tb_name.Text = "";
                loadTables();
            }
        }

        private void btn_update_Click(object sender, EventArgs e)
        {
            if (tableSelected() && helperForm.validData(new List<TextBox> { tb_name }))
            {
                if (tableService.updateTable(tables[rowIndex].id, tb_name.Text).id > 0)
                {
                    loadTables();
                }
            }
        }

        private void btn_delete_Click(object sender, EventArgs e)
        {
            if (tableSelected() && tableService.deleteTable(tables[rowIndex].id))
            {
                tb_name.Text = "";
                loadTables();
            }
        }

        private void btn_open_Click(object sender, EventArgs e)
        {
            if (tableSelected())
            {
                // The details screen is modal; the reload afterwards shows status changes made
                // there, such as busy or open.
                new PosTableDetailsScreen(tables[rowIndex]).ShowDialog();
                loadTables();
            }
        }

        private void btn_shift_Click(object sender, EventArgs e)
        {
            dialog_passowrd_type = Constants.SHIFT_SUMMARY;
            new DialogPassword(this).ShowDialog();
            // a closed shift went back to the login: this screen goes too
            if (!DB.User.UserSession.isLoggin())
            {
                Close();
            }
        }

        private void btn_workers_Click(object sender, EventArgs e)
        {
            // Unlike the shift button, no session check follows, so this screen stays open.
            dialog_passowrd_type = Constants.WORKERS;
            new DialogPassword(this).ShowDialog();
        }

        /// <summary>
        /// Fixed layout; a double click on a row runs the open button, acting on the row the
        /// preceding click chose.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            gv_tables = FormBuilder.grid(this, "gv_tables", 10, 10, 500, 500, "#", "الطاولة", "الحالة");
            gv_tables.CellMouseClick += new DataGridViewCellMouseEventHandler(gv_tables_CellMouseClick);
            gv_tables.CellDoubleClick += (sender, e) => btn_open_Click(sender, e);
            FormBuilder.label(this, "الاسم", 760, 14, 80);
            tb_name = FormBuilder.textBox(this, "tb_name", 520, 10, 230);
            FormBuilder.button(this, "btn_add", "اضافة", 520, 48, btn_add_Click, 72);
            FormBuilder.button(this, "btn_update", "تعديل", 599, 48, btn_update_Click, 72);
            FormBuilder.button(this, "btn_delete", "حذف", 678, 48, btn_delete_Click, 72);
            FormBuilder.button(this, "btn_open", "فتح الطاولة", 520, 100, btn_open_Click, 230);
            FormBuilder.button(this, "btn_shift", "الوردية", 520, 430, btn_shift_Click, 230);
            FormBuilder.button(this, "btn_workers", "العمال", 520, 474, btn_workers_Click, 230);
            ClientSize = new Size(850, 520);
            Name = "PosTableListScreen";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "الطاولات";
            ResumeLayout(false);
        }
    }
}
