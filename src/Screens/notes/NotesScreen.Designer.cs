using System.Drawing;
using System.Windows.Forms;
namespace PosFastFood.Screens.notes
{
    partial class NotesScreen
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            label1 = new Label();
            label2 = new Label();
            tb_name = new TextBox();
            btn_submit = new Button();
            pnl_actions = new Panel();
            btn_update = new Button();
            btn_delete = new Button();
            lbl_price = new Label();
            tb_price = new TextBox();
            gv_notes = new DataGridView();
            price = new DataGridViewTextBoxColumn();
            name = new DataGridViewTextBoxColumn();
            id = new DataGridViewTextBoxColumn();
            pnl_actions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gv_notes).BeginInit();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label1.AutoSize = true;
            label1.Location = new Point(346, 55);
            label1.Name = "label1";
            label1.Size = new Size(31, 16);
            label1.TabIndex = 0;
            label1.Text = "الاسم";
            // 
            // label2
            // 
            label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label2.AutoSize = true;
            label2.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point);
            label2.ForeColor = Color.FromArgb(41, 128, 185);
            label2.Location = new Point(175, 9);
            label2.Name = "label2";
            label2.Size = new Size(150, 28);
            label2.TabIndex = 26;
            label2.Text = "أضافة أو التعديل";
            // 
            // tb_name
            // 
            tb_name.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tb_name.Location = new Point(18, 86);
            tb_name.Name = "tb_name";
            tb_name.Size = new Size(359, 22);
            tb_name.TabIndex = 27;
            // 
            // btn_submit
            // 
            btn_submit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            btn_submit.BackColor = Color.FromArgb(41, 128, 185);
            btn_submit.FlatStyle = FlatStyle.Flat;
            btn_submit.Font = new Font("Segoe UI", 10.2F);
            btn_submit.ForeColor = Color.White;
            btn_submit.Location = new Point(266, 200);
            btn_submit.Name = "btn_submit";
            btn_submit.Size = new Size(108, 39);
            btn_submit.TabIndex = 28;
            btn_submit.Text = "حفظ";
            btn_submit.UseVisualStyleBackColor = false;
            btn_submit.Click += btn_submit_Click;
            // 
            // pnl_actions
            // 
            pnl_actions.Controls.Add(btn_delete);
            pnl_actions.Controls.Add(btn_update);
            pnl_actions.Controls.Add(tb_price);
            pnl_actions.Controls.Add(lbl_price);
            pnl_actions.Controls.Add(btn_submit);
            pnl_actions.Controls.Add(tb_name);
            pnl_actions.Controls.Add(label2);
            pnl_actions.Controls.Add(label1);
            pnl_actions.Dock = DockStyle.Right;
            pnl_actions.ForeColor = SystemColors.ControlText;
            pnl_actions.Location = new Point(593, 0);
            pnl_actions.Name = "pnl_actions";
            pnl_actions.Size = new Size(389, 953);
            pnl_actions.TabIndex = 2;
            // 
            // btn_update
            // 
            btn_update.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            btn_update.BackColor = Color.FromArgb(41, 128, 185);
            btn_update.FlatStyle = FlatStyle.Flat;
            btn_update.Font = new Font("Segoe UI", 10.2F);
            btn_update.ForeColor = Color.White;
            btn_update.Location = new Point(142, 200);
            btn_update.Name = "btn_update";
            btn_update.Size = new Size(110, 39);
            btn_update.TabIndex = 31;
            btn_update.Text = "تعديل";
            btn_update.UseVisualStyleBackColor = false;
            btn_update.Click += btn_update_Click;
            // 
            // btn_delete
            // 
            btn_delete.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            btn_delete.BackColor = Color.FromArgb(41, 128, 185);
            btn_delete.FlatStyle = FlatStyle.Flat;
            btn_delete.Font = new Font("Segoe UI", 10.2F);
            btn_delete.ForeColor = Color.White;
            btn_delete.Location = new Point(18, 200);
            btn_delete.Name = "btn_delete";
            btn_delete.Size = new Size(108, 39);
            btn_delete.TabIndex = 32;
            btn_delete.Text = "حذف";
            btn_delete.UseVisualStyleBackColor = false;
            btn_delete.Click += btn_delete_Click;
            // 
            // lbl_price
            // 
            lbl_price.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lbl_price.AutoSize = true;
            lbl_price.Location = new Point(343, 124);
            lbl_price.Name = "lbl_price";
            lbl_price.Size = new Size(34, 16);
            lbl_price.TabIndex = 29;
            lbl_price.Text = "السعر";
            // 
            // tb_price
            // 
            tb_price.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tb_price.Location = new Point(15, 147);
            tb_price.Name = "tb_price";
            tb_price.Size = new Size(359, 22);
            tb_price.TabIndex = 30;
            // 
            // gv_notes
            // 
            gv_notes.AllowUserToAddRows = false;
            gv_notes.AllowUserToDeleteRows = false;
            gv_notes.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            gv_notes.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            gv_notes.BackgroundColor = Color.White;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Regular, GraphicsUnit.Point);
            dataGridViewCellStyle2.ForeColor = Color.White;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            gv_notes.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            gv_notes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gv_notes.Columns.AddRange(new DataGridViewColumn[] { id, name, price });
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = SystemColors.Window;
            dataGridViewCellStyle3.Font = new Font("Times New Roman", 7.8F, FontStyle.Regular, GraphicsUnit.Point);
            dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            gv_notes.DefaultCellStyle = dataGridViewCellStyle3;
            gv_notes.Dock = DockStyle.Fill;
            gv_notes.EnableHeadersVisualStyles = false;
            gv_notes.GridColor = Color.CornflowerBlue;
            gv_notes.Location = new Point(0, 0);
            gv_notes.MultiSelect = false;
            gv_notes.Name = "gv_notes";
            gv_notes.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = Color.CornflowerBlue;
            dataGridViewCellStyle4.Font = new Font("Segoe UI", 13.8F, FontStyle.Bold, GraphicsUnit.Point);
            dataGridViewCellStyle4.ForeColor = Color.CornflowerBlue;
            dataGridViewCellStyle4.SelectionBackColor = SystemColors.HighlightText;
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            gv_notes.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            gv_notes.RowHeadersVisible = false;
            gv_notes.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dataGridViewCellStyle5.Font = new Font("Segoe UI", 13.8F, FontStyle.Bold, GraphicsUnit.Point);
            gv_notes.RowsDefaultCellStyle = dataGridViewCellStyle5;
            gv_notes.RowTemplate.DefaultCellStyle.Font = new Font("Segoe UI", 13.8F, FontStyle.Bold, GraphicsUnit.Point);
            gv_notes.RowTemplate.Height = 24;
            gv_notes.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gv_notes.ShowEditingIcon = false;
            gv_notes.Size = new Size(593, 953);
            gv_notes.TabIndex = 11;
            gv_notes.TabStop = false;
            gv_notes.CellMouseClick += gv_notes_CellMouseClick;
            // 
            // price
            // 
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.Font = new Font("Segoe UI", 13.8F, FontStyle.Bold, GraphicsUnit.Point);
            price.DefaultCellStyle = dataGridViewCellStyle6;
            price.HeaderText = "السعر";
            price.MinimumWidth = 6;
            price.Name = "price";
            price.ReadOnly = true;
            price.Width = 125;
            // 
            // name
            // 
            name.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.Font = new Font("Segoe UI", 13.8F, FontStyle.Bold, GraphicsUnit.Point);
            name.DefaultCellStyle = dataGridViewCellStyle7;
            name.HeaderText = "الاسم";
            name.MinimumWidth = 6;
            name.Name = "name";
            name.ReadOnly = true;
            // 
            // id
            // 
            dataGridViewCellStyle8.Font = new Font("Segoe UI", 13.8F, FontStyle.Bold, GraphicsUnit.Point);
            id.DefaultCellStyle = dataGridViewCellStyle8;
            id.HeaderText = "الرقم";
            id.MinimumWidth = 6;
            id.Name = "id";
            id.ReadOnly = true;
            id.Width = 80;
            // 
            // NotesScreen
            // 
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(982, 953);
            Controls.Add(gv_notes);
            Controls.Add(pnl_actions);
            Name = "NotesScreen";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "الاضافات";
            pnl_actions.ResumeLayout(false);
            pnl_actions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)gv_notes).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private Label label1;
        private Label label2;
        private TextBox tb_name;
        private Button btn_submit;
        private Panel pnl_actions;
        private Button btn_delete;
        private Button btn_update;
        private TextBox tb_price;
        private Label lbl_price;
        private DataGridViewTextBoxColumn price;
        private DataGridViewTextBoxColumn name;
        private DataGridViewTextBoxColumn id;
        private DataGridView gv_notes;
    }
}
