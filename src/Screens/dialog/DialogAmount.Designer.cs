namespace PosFastFood.Screens.dialog
{
    partial class DialogAmount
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogAmount));
            this.lbl_title = new System.Windows.Forms.Label();
            this.btn_confirm = new System.Windows.Forms.Button();
            this.tb_delivered = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbl_cost = new System.Windows.Forms.Label();
            this.lbl_delivered = new System.Windows.Forms.Label();
            this.lbl_change = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl_title
            // 
            resources.ApplyResources(this.lbl_title, "lbl_title");
            this.lbl_title.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl_title.ForeColor = System.Drawing.Color.FromArgb(41, 128, 185);
            this.lbl_title.Name = "lbl_title";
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
            // tb_delivered
            // 
            resources.ApplyResources(this.tb_delivered, "tb_delivered");
            this.tb_delivered.Name = "tb_delivered";
            this.tb_delivered.TextChanged += new System.EventHandler(this.tb_delivered_TextChanged);
            this.tb_delivered.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tb_delivered_KeyDown);
            this.tb_delivered.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_delivered_KeyPress);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(41, 128, 185);
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label2.ForeColor = System.Drawing.Color.FromArgb(41, 128, 185);
            this.label2.Name = "label2";
            // 
            // lbl_cost
            // 
            resources.ApplyResources(this.lbl_cost, "lbl_cost");
            this.lbl_cost.Name = "lbl_cost";
            // 
            // lbl_delivered
            // 
            resources.ApplyResources(this.lbl_delivered, "lbl_delivered");
            this.lbl_delivered.Name = "lbl_delivered";
            // 
            // lbl_change
            // 
            resources.ApplyResources(this.lbl_change, "lbl_change");
            this.lbl_change.Name = "lbl_change";
            // 
            // DialogAmount
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl_change);
            this.Controls.Add(this.lbl_delivered);
            this.Controls.Add(this.lbl_cost);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbl_title);
            this.Controls.Add(this.btn_confirm);
            this.Controls.Add(this.tb_delivered);
            this.Name = "DialogAmount";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbl_title;
        private System.Windows.Forms.Button btn_confirm;
        private System.Windows.Forms.TextBox tb_delivered;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbl_cost;
        private System.Windows.Forms.Label lbl_delivered;
        private System.Windows.Forms.Label lbl_change;
    }
}
