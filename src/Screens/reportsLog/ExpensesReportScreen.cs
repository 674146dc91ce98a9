/*
 * Lists expenses for either a date range or one shift, with their summed cost shown above the
 * grid. Callers choose the filter through setDate or currentShift. The form's Activated event then
 * runs showReport, which queries ExpensesService, fills the grid and rebuilds the total each time
 * the window is activated.
 */
using PosFastFood.DB;
using PosFastFood.DB.Expenses;
using PosFastFood.DB.Model;
using PosFastFood.DB.User;
using PosFastFood.Base;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PosFastFood.Screens.reportsLog
{
    public class ExpensesReportScreen : Form
    {
        ExpensesService expensesService = new ExpensesService();
        private string from = "";
        private string to = "";
        /// <summary>
        /// -1 means no shift was chosen, so showReport queries by the from and to strings instead.
        /// </summary>
        private int shift_id = -1;
        double total_expenses = 0;

        private System.ComponentModel.IContainer components = null;
        private DataGridView gv_expenses;
        private DataGridViewTextBoxColumn id;
        private DataGridViewTextBoxColumn description;
        private DataGridViewTextBoxColumn cost;
        private DataGridViewTextBoxColumn date;
        private Label lbl_total_expenses;

        public ExpensesReportScreen()
        {
            InitializeComponent();
            Load += AfterEverythingElseLoaded;
        }

        public void setDate(string from, string to)
        {
            this.from = from;
            this.to = to;
        }

        /// <summary>
        /// Passing -1 switches back to the date-range query.
        /// </summary>
        public void currentShift(int shift_id)
        {
            this.shift_id = shift_id;
        }
        private void AfterEverythingElseLoaded(object sender, EventArgs e)
        {
            gv_expenses.ClearSelection();
        }

        public void showReport()
        {
            // Reset first because showReport runs on every activation and would otherwise add to
            // the previous total.
            this.total_expenses = 0;
            gv_expenses.Rows.Clear();
            List<ExpensesModel> expensesModels = new List<ExpensesModel>();
            if (shift_id == -1)
            {
                expensesModels = expensesService.getExpenses(this.from, this.to);
            }
            else
            {
                expensesModels = expensesService.getExpenses(shift_id);
            }
            foreach (ExpensesModel expensesModel in expensesModels)
            {
                // Example: costs of 12.5 and 7.5 give a label of 20 followed by the currency.
                this.total_expenses = this.total_expenses + expensesModel.cost;
                gv_expenses.Rows.Add(expensesModel.id
                    , expensesModel.description
                    , expensesModel.cost
                    , expensesModel.created_at);
            }
            lbl_total_expenses.Text = this.total_expenses.ToString() + " " + Constants.CURRENCY;
        }

        /// <summary>
        /// Bound to Activated, so the report is queried again whenever the window is activated and
        /// picks up filters set after construction.
        /// </summary>
        private void ExpensesReportScreen_Activated(object sender, EventArgs e)
        {
            showReport();
        }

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
            DataGridViewCellStyle alternatingRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeadersStyle = new DataGridViewCellStyle();
            this.gv_expenses = new DataGridView();
            this.id = new DataGridViewTextBoxColumn();
            this.description = new DataGridViewTextBoxColumn();
            this.cost = new DataGridViewTextBoxColumn();
            this.date = new DataGridViewTextBoxColumn();
            this.lbl_total_expenses = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.gv_expenses)).BeginInit();
            this.SuspendLayout();
            // 
            // gv_expenses
            // 
            this.gv_expenses.AllowUserToAddRows = false;
            this.gv_expenses.AllowUserToDeleteRows = false;
            this.gv_expenses.AllowUserToResizeColumns = false;
            this.gv_expenses.AllowUserToResizeRows = false;
            alternatingRowsStyle.BackColor = SystemColors.Control;
            alternatingRowsStyle.WrapMode = DataGridViewTriState.True;
            this.gv_expenses.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            this.gv_expenses.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.gv_expenses.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.gv_expenses.BackgroundColor = SystemColors.Control;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeadersStyle.BackColor = SystemColors.Highlight;
            columnHeadersStyle.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            columnHeadersStyle.ForeColor = Color.White;
            columnHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.gv_expenses.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.gv_expenses.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gv_expenses.Columns.AddRange(new DataGridViewColumn[] {
            this.id,
            this.description,
            this.cost,
            this.date});
            this.gv_expenses.EnableHeadersVisualStyles = false;
            this.gv_expenses.GridColor = Color.CornflowerBlue;
            this.gv_expenses.Location = new Point(0, 45);
            this.gv_expenses.MultiSelect = false;
            this.gv_expenses.Name = "gv_expenses";
            this.gv_expenses.ReadOnly = true;
            this.gv_expenses.RightToLeft = RightToLeft.Yes;
            rowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeadersStyle.BackColor = Color.CornflowerBlue;
            rowHeadersStyle.Font = new Font("Segoe UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            rowHeadersStyle.ForeColor = Color.CornflowerBlue;
            rowHeadersStyle.SelectionBackColor = SystemColors.HighlightText;
            rowHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.gv_expenses.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.gv_expenses.RowHeadersVisible = false;
            this.gv_expenses.RowHeadersWidth = 51;
            this.gv_expenses.RowTemplate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.gv_expenses.RowTemplate.DefaultCellStyle.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.gv_expenses.RowTemplate.Height = 24;
            this.gv_expenses.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gv_expenses.Size = new Size(800, 405);
            this.gv_expenses.TabIndex = 9;
            // 
            // id
            // 
            this.id.HeaderText = "#";
            this.id.MinimumWidth = 6;
            this.id.Name = "id";
            this.id.ReadOnly = true;
            // 
            // description
            // 
            this.description.HeaderText = "تفاصيل";
            this.description.MinimumWidth = 6;
            this.description.Name = "description";
            this.description.ReadOnly = true;
            // 
            // cost
            // 
            this.cost.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.cost.FillWeight = 151.1335F;
            this.cost.HeaderText = "التكلفة";
            this.cost.MinimumWidth = 6;
            this.cost.Name = "cost";
            this.cost.ReadOnly = true;
            // 
            // date
            // 
            this.date.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.date.FillWeight = 64.17113F;
            this.date.HeaderText = "التاريخ";
            this.date.MinimumWidth = 6;
            this.date.Name = "date";
            this.date.ReadOnly = true;
            // 
            // lbl_total_expenses
            // 
            this.lbl_total_expenses.AutoSize = true;
            this.lbl_total_expenses.Dock = DockStyle.Top;
            this.lbl_total_expenses.Font = new Font("Microsoft Sans Serif", 13.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lbl_total_expenses.Location = new Point(0, 0);
            this.lbl_total_expenses.Name = "lbl_total_expenses";
            this.lbl_total_expenses.Size = new Size(76, 29);
            this.lbl_total_expenses.TabIndex = 10;
            this.lbl_total_expenses.Text = "الاجمالى";
            this.lbl_total_expenses.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // ExpensesReportScreen
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 450);
            this.Controls.Add(this.lbl_total_expenses);
            this.Controls.Add(this.gv_expenses);
            this.Name = "ExpensesReportScreen";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "تقارير المصروفات";
            this.WindowState = FormWindowState.Maximized;
            this.Activated += new EventHandler(this.ExpensesReportScreen_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.gv_expenses)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
