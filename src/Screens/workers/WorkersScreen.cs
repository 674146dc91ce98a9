/*
 * Lists workers in a grid, edits the chosen one through the text fields, and shows that worker's
 * loans and discounts in a second grid with their summed cost. The list workers and the rows of
 * gv_workers stay index for index: adds append to both, updates replace both at rowIndex, and
 * deletes remove from both. Because of this, a grid row number can index the list. rowIndex is set
 * only by a click on a data row, and every button checks it before touching a worker.
 */
using PosFastFood.Base;
using PosFastFood.DB.Worker;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PosFastFood.Screens.workers
{
    /// <summary>
    /// Workers added, updated and deleted; a chosen worker's open loans and discounts, added and
    /// collected.
    /// </summary>
    public class WorkersScreen : Form
    {
        WorkerService workerService = new WorkerService();
        HelperForm helperForm = new HelperForm();
        List<WorkerModel> workers = new List<WorkerModel>();
        /// <summary>
        /// -1 means no worker is chosen; update, delete, add loan and collect stop with a message
        /// while it holds.
        /// </summary>
        int rowIndex = -1;

        private DataGridView gv_workers;
        private DataGridView gv_loans;
        private TextBox tb_name;
        private TextBox tb_phone;
        private TextBox tb_job;
        private TextBox tb_salary;
        private TextBox tb_loan_description;
        private TextBox tb_loan_cost;
        private ComboBox cb_loan_type;
        private Label lbl_loans_total;

        public WorkersScreen()
        {
            InitializeComponent();
            // Clearing the selection on Load keeps the grid from showing a chosen row while
            // rowIndex is still -1.
            Load += (sender, e) => gv_workers.ClearSelection();
            workers = workerService.getWorkers();
            workers.ForEach(worker => gv_workers.Rows.Add(worker.id, worker.name, worker.phone, worker.job, worker.salary));
        }

        /// <summary>
        /// Name and salary must pass validData, and the salary must be a number; phone and job are
        /// not checked and may be empty. When validData refuses, nothing more is shown here.
        /// Callers run double.Parse on tb_salary only after a true result.
        /// </summary>
        private bool checkValidation()
        {
            if (!helperForm.validData(new List<TextBox> { tb_name, tb_salary }))
            {
                return false;
            }
            if (!helperForm.validNumberWithoutMessage(tb_salary.Text))
            {
                helperForm.erorrMessageNotNumber();
                return false;
            }
            return true;
        }

        private void btn_add_Click(object sender, EventArgs e)
        {
            if (checkValidation())
            {
                WorkerModel worker = workerService.addWorker(tb_name.Text, tb_phone.Text, tb_job.Text, double.Parse(tb_salary.Text));
                // An id of 0 or less means nothing was saved; the list, grid and fields then stay
                // as they were, with no message from here.
                if (worker.id > 0)
                {
                    workers.Add(worker);
                    gv_workers.Rows.Add(worker.id, worker.name, worker.phone, worker.job, worker.salary);
                    helperForm.successMessageSaved();
                    resetData();
                }
            }
        }

        private void btn_update_Click(object sender, EventArgs e)
        {
            if (rowIndex == -1)
            {
                helperForm.showMessage("من فضلك قم باختيار العامل");
                return;
            }
            if (checkValidation())
            {
                WorkerModel worker = workerService.updateWorker(workers[rowIndex].id, tb_name.Text, tb_phone.Text, tb_job.Text, double.Parse(tb_salary.Text));
                if (worker.id > 0)
                {
                    // Unlike add, the fields and rowIndex are kept, so the same worker can be
                    // edited again.
                    workers[rowIndex] = worker;
                    gv_workers.Rows[rowIndex].SetValues(worker.id, worker.name, worker.phone, worker.job, worker.salary);
                    helperForm.showMessage("تم التعديل بنجاح");
                }
            }
        }

        private void btn_delete_Click(object sender, EventArgs e)
        {
            if (rowIndex == -1)
            {
                helperForm.showMessage("من فضلك قم باختيار العامل");
                return;
            }
            // One click deletes, with no confirmation; resetData then drops rowIndex to -1, since
            // that index now points at another worker or past the end.
            if (workerService.deleteWorker(workers[rowIndex].id))
            {
                workers.RemoveAt(rowIndex);
                gv_workers.Rows.RemoveAt(rowIndex);
                resetData();
                helperForm.deleteMessageSuccessfully();
            }
        }

        private void gv_workers_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A click on the column header gives RowIndex -1 and is ignored.
            if (e.RowIndex >= 0)
            {
                rowIndex = e.RowIndex;
                WorkerModel worker = workers[rowIndex];
                tb_name.Text = worker.name;
                tb_phone.Text = worker.phone;
                tb_job.Text = worker.job;
                tb_salary.Text = worker.salary.ToString();
                loadLoans();
            }
        }

        /// <summary>
        /// Needs a valid rowIndex. The grid is rebuilt from the service each time, and the total
        /// adds every row's cost whatever its type: a loan of 100 and a discount of 50 show 150.
        /// </summary>
        private void loadLoans()
        {
            gv_loans.Rows.Clear();
            double total = 0;
            foreach (WorkerLoan loan in workerService.getWorkerLoans(workers[rowIndex].id))
            {
                gv_loans.Rows.Add(loan.id, loan.description, Constants.getWorkerLoan(loan.type), loan.cost, loan.date);
                total += loan.cost;
            }
            lbl_loans_total.Text = total.ToString();
        }

        private void btn_add_loan_Click(object sender, EventArgs e)
        {
            if (rowIndex == -1)
            {
                helperForm.showMessage("من فضلك قم باختيار العامل");
                return;
            }
            if (!helperForm.validData(new List<TextBox> { tb_loan_cost }))
            {
                return;
            }
            if (!helperForm.validNumberWithoutMessage(tb_loan_cost.Text))
            {
                helperForm.erorrMessageNotNumber();
                return;
            }
            // the first choice is a loan (LOAN_TYPE), the second a discount
            int type = cb_loan_type.SelectedIndex == 1 ? Constants.LOAN_TYPE + 1 : Constants.LOAN_TYPE;
            WorkerLoan loan = workerService.addLoan(workers[rowIndex].id, tb_loan_description.Text, double.Parse(tb_loan_cost.Text), type);
            if (loan.id > 0)
            {
                // Only the description and cost are cleared; the type keeps its choice, and the
                // reload shows the new row and total.
                tb_loan_description.Text = "";
                tb_loan_cost.Text = "";
                loadLoans();
            }
        }

        private void btn_collect_Click(object sender, EventArgs e)
        {
            if (rowIndex == -1)
            {
                helperForm.showMessage("من فضلك قم باختيار العامل");
                return;
            }
            // On success the loans are read again, so the grid and total show what the service
            // leaves after collecting.
            if (workerService.collectLoans(workers[rowIndex].id))
            {
                loadLoans();
            }
        }

        /// <summary>
        /// The loan description, cost and type are left as typed.
        /// </summary>
        private void resetData()
        {
            tb_name.Text = "";
            tb_phone.Text = "";
            tb_job.Text = "";
            tb_salary.Text = "";
            rowIndex = -1;
            gv_workers.ClearSelection();
            gv_loans.Rows.Clear();
            lbl_loans_total.Text = "0";
        }

        /// <summary>
        /// Puts the label at x 880, right of its text box at x 640, and returns the box.
        /// </summary>
        private TextBox field(string name, string text, int y)
        {
            FormBuilder.label(this, text, 880, y);
            return FormBuilder.textBox(this, name, 640, y, 230);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            gv_workers = FormBuilder.grid(this, "gv_workers", 10, 10, 620, 300, "#", "الاسم", "التليفون", "الوظيفة", "المرتب");
            gv_workers.CellMouseClick += new DataGridViewCellMouseEventHandler(gv_workers_CellMouseClick);
            gv_loans = FormBuilder.grid(this, "gv_loans", 10, 320, 620, 280, "#", "البيان", "النوع", "المبلغ", "التاريخ");

            tb_name = field("tb_name", "الاسم", 10);
            tb_phone = field("tb_phone", "التليفون", 44);
            tb_job = field("tb_job", "الوظيفة", 78);
            tb_salary = field("tb_salary", "المرتب", 112);
            FormBuilder.button(this, "btn_add", "اضافة", 640, 150, btn_add_Click, 72);
            FormBuilder.button(this, "btn_update", "تعديل", 719, 150, btn_update_Click, 72);
            FormBuilder.button(this, "btn_delete", "حذف", 798, 150, btn_delete_Click, 72);

            tb_loan_description = field("tb_loan_description", "البيان", 330);
            tb_loan_cost = field("tb_loan_cost", "المبلغ", 364);
            FormBuilder.label(this, "النوع", 880, 398);
            cb_loan_type = FormBuilder.comboBox(this, "cb_loan_type", 640, 398, 230);
            cb_loan_type.Items.AddRange(new object[] { Constants.getWorkerLoan(Constants.LOAN_TYPE), Constants.getWorkerLoan(Constants.LOAN_TYPE + 1) });
            cb_loan_type.SelectedIndex = 0;
            FormBuilder.button(this, "btn_add_loan", "اضافة", 640, 436, btn_add_loan_Click, 110);
            FormBuilder.button(this, "btn_collect", "تحصيل الكل", 760, 436, btn_collect_Click, 110);
            FormBuilder.label(this, "الاجمالى", 880, 484);
            lbl_loans_total = FormBuilder.label(this, "0", 640, 484, 230);
            lbl_loans_total.Font = new Font("Segoe UI", 11F, FontStyle.Bold);

            ClientSize = new Size(990, 610);
            Name = "WorkersScreen";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "العمال";
            ResumeLayout(false);
        }
    }
}
