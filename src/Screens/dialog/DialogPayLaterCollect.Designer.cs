namespace PosFastFood.Screens.dialog
{
    partial class DialogPayLaterCollect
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogPayLaterCollect));
            this.lbl_show_customers = new System.Windows.Forms.Label();
            this.btn_confirm = new System.Windows.Forms.Button();
            this.tb_collect = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lbl_show_customers
            // 
            resources.ApplyResources(this.lbl_show_customers, "lbl_show_customers");
            this.lbl_show_customers.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl_show_customers.ForeColor = System.Drawing.Color.FromArgb(41, 128, 185);
            this.lbl_show_customers.Name = "lbl_show_customers";
            // 
            // btn_confirm
            // 
            resources.ApplyResources(this.btn_confirm, "btn_confirm");
            this.btn_confirm.BackColor = System.Drawing.Color.FromArgb(41, 128, 185);
            this.btn_confirm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_confirm.ForeColor = System.Drawing.Color.White;
            this.btn_confirm.Name = "btn_confirm";
            this.btn_confirm.UseVisualStyleBackColor = false;
            this.btn_confirm.Click += new System.EventHandler(this.btn_confirm_Click);
            // 
            // tb_collect
            // 
            resources.ApplyResources(this.tb_collect, "tb_collect");
            this.tb_collect.Name = "tb_collect";
            // 
            // DialogPayLaterCollect
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl_show_customers);
            this.Controls.Add(this.btn_confirm);
            this.Controls.Add(this.tb_collect);
            this.Name = "DialogPayLaterCollect";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbl_show_customers;
        private System.Windows.Forms.Button btn_confirm;
        private System.Windows.Forms.TextBox tb_collect;
    }
}
