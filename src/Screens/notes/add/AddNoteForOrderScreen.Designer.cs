using System.Drawing;
using System.Windows.Forms;
namespace PosFastFood.Screens.notes.@add
{
    partial class AddNoteForOrderScreen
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
            tb_note = new TextBox();
            btn_add_note = new Button();
            SuspendLayout();
            // 
            // tb_note
            // 
            tb_note.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tb_note.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point);
            tb_note.Location = new Point(12, 12);
            tb_note.Multiline = true;
            tb_note.Name = "tb_note";
            tb_note.RightToLeft = RightToLeft.Yes;
            tb_note.Size = new Size(458, 182);
            tb_note.TabIndex = 0;
            tb_note.TextAlign = HorizontalAlignment.Right;
            // 
            // btn_add_note
            // 
            btn_add_note.BackColor = Color.FromArgb(41, 128, 185);
            btn_add_note.Cursor = Cursors.Hand;
            btn_add_note.Dock = DockStyle.Bottom;
            btn_add_note.FlatAppearance.BorderSize = 0;
            btn_add_note.FlatStyle = FlatStyle.Flat;
            btn_add_note.Font = new Font("Segoe UI", 16.2F, FontStyle.Regular, GraphicsUnit.Point);
            btn_add_note.ForeColor = Color.White;
            btn_add_note.ImageAlign = ContentAlignment.MiddleRight;
            btn_add_note.Location = new Point(0, 200);
            btn_add_note.Name = "btn_add_note";
            btn_add_note.Size = new Size(482, 53);
            btn_add_note.TabIndex = 8;
            btn_add_note.Text = "أضف";
            btn_add_note.UseVisualStyleBackColor = false;
            btn_add_note.Click += btn_add_note_Click;
            // 
            // AddNoteForOrderScreen
            // 
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(482, 253);
            Controls.Add(btn_add_note);
            Controls.Add(tb_note);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AddNoteForOrderScreen";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "أضافات";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private TextBox tb_note;
        private Button btn_add_note;
    }
}
