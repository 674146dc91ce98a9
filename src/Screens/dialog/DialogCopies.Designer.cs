namespace PosFastFood.Screens.dialog
{
    partial class DialogCopies
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogCopies));
            this.tb_copies = new System.Windows.Forms.TextBox();
            this.btn_save = new System.Windows.Forms.Button();
            this.lbl_show_customers = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tb_copies
            // 
            resources.ApplyResources(this.tb_copies, "tb_copies");
            this.tb_copies.Name = "tb_copies";
            this.tb_copies.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_copies_KeyPress);
            // 
            // btn_save
            // 
            resources.ApplyResources(this.btn_save, "btn_save");
            this.btn_save.BackColor = System.Drawing.Color.FromArgb(41, 128, 185);
            this.btn_save.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_save.ForeColor = System.Drawing.Color.White;
            this.btn_save.Name = "btn_save";
            this.btn_save.UseVisualStyleBackColor = false;
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            // 
            // lbl_show_customers
            // 
            resources.ApplyResources(this.lbl_show_customers, "lbl_show_customers");
            this.lbl_show_customers.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl_show_customers.ForeColor = System.Drawing.Color.FromArgb(41, 128, 185);
            this.lbl_show_customers.Name = "lbl_show_customers";
            // 
            // DialogCopies
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl_show_customers);
            this.Controls.Add(this.btn_save);
            this.Controls.Add(this.tb_copies);
            this.MaximizeBox = false;
            this.Name = "DialogCopies";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox tb_copies;
        private System.Windows.Forms.Button btn_save;
        private System.Windows.Forms.Label lbl_show_customers;
    }
}
