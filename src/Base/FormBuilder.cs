/*
 * Creates WinForms controls with one shared look and adds each to the given parent before
 * returning it, so callers can keep the reference for events and values. Location and size come
 * from the arguments. Grids are read-only and select one whole row at a time. Buttons get a blue
 * fill, white text and the given click handler. Combo boxes accept only their listed items.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PosFastFood.Base
{
    /// <summary>
    /// Builds the controls of the screens that lay themselves out in code, in one look: grids,
    /// buttons, labels and input boxes, each added to its parent.
    /// </summary>
    static class FormBuilder
    {
        /// <summary>
        /// Each header string is both the column name and its caption, and columns appear in
        /// argument order.
        /// </summary>
        public static DataGridView grid(Control parent, string name, int x, int y, int width, int height, params string[] headers)
        {
            DataGridView grid = new DataGridView();
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            // Fill shares the grid's width among the columns, so the width argument, not the
            // header text, sets column sizes.
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.BackgroundColor = Color.White;
            grid.Location = new Point(x, y);
            grid.MultiSelect = false;
            grid.Name = name;
            grid.ReadOnly = true;
            grid.RowHeadersVisible = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.Size = new Size(width, height);
            foreach (string header in headers)
            {
                grid.Columns.Add(header, header);
            }
            parent.Controls.Add(grid);
            return grid;
        }

        /// <summary>
        /// Height is fixed at 36 and width defaults to 130. AdminListScreen passes 72 so that its
        /// three buttons fit in one row.
        /// </summary>
        public static Button button(Control parent, string name, string text, int x, int y, EventHandler click, int width = 130)
        {
            Button button = new Button();
            button.BackColor = Color.FromArgb(41, 128, 185);
            button.ForeColor = Color.White;
            button.Location = new Point(x, y);
            button.Name = name;
            button.Size = new Size(width, 36);
            button.Text = text;
            // Left on, visual styles would draw the system look and ignore the custom BackColor.
            button.UseVisualStyleBackColor = false;
            button.Click += click;
            parent.Controls.Add(button);
            return button;
        }

        public static Label label(Control parent, string text, int x, int y, int width = 100)
        {
            Label label = new Label();
            label.Location = new Point(x, y);
            label.Size = new Size(width, 22);
            label.Text = text;
            parent.Controls.Add(label);
            return label;
        }

        public static TextBox textBox(Control parent, string name, int x, int y, int width = 155)
        {
            TextBox textBox = new TextBox();
            textBox.Location = new Point(x, y);
            textBox.Name = name;
            textBox.Size = new Size(width, 24);
            parent.Controls.Add(textBox);
            return textBox;
        }

        public static ComboBox comboBox(Control parent, string name, int x, int y, int width = 155)
        {
            ComboBox comboBox = new ComboBox();
            // DropDownList blocks typing, so the value is always one of the items or nothing.
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.Location = new Point(x, y);
            comboBox.Name = name;
            comboBox.Size = new Size(width, 24);
            parent.Controls.Add(comboBox);
            return comboBox;
        }
    }
}
