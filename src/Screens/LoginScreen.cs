/*
 * Collects a name and a password; pressing Enter in the password box clicks the login button.
 * login depends on AuthService to fill UserSession, because each later step reads its id, shiftId,
 * type and service_type. The screen is chosen in a fixed order: table users first, then service
 * type 1, and the barcode screen otherwise.
 */
using PosFastFood.Base;
using PosFastFood.DB;
using PosFastFood.DB.User;
using PosFastFood.Screens.pos;
using PosFastFood.Screens.pos.barcode;
using PosFastFood.Screens.pos.tables;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PosFastFood.Screens
{
    /// <summary>
    /// The start. With no users yet, the name and password typed register the first admin;
    /// otherwise they log in. Then the log and the shift are opened and the main screen shown.
    /// </summary>
    public class LoginScreen : Form
    {
        private Label lbl_title;
        private Label lbl_name;
        private TextBox tb_name;
        private Label lbl_password;
        private TextBox tb_password;
        private Button btn_login;
        HelperForm helperForm = new HelperForm();
        AuthService authService = new AuthService();

        public LoginScreen()
        {
            InitializeComponent();
            ActiveControl = tb_name;
        }

        private void btn_login_Click(object sender, EventArgs e)
        {
            // Only the name is trimmed, so spaces in a password count.
            Form screen = login(tb_name.Text.Trim(), tb_password.Text);
            if (screen != null)
            {
                helperForm.openForm(this, screen, true);
            }
        }

        /// <summary>
        /// Gives the main screen of the user, or null when the name or password is refused.
        /// </summary>
        internal Form login(string name, string password)
        {
            // Empty input stops before any database call. A password made only of spaces is not
            // empty and goes on.
            if (name == "" || password == "")
            {
                helperForm.noDataMessage();
                return null;
            }
            bool logged;
            if (authService.usersCount() == 0)
            {
                logged = authService.register(name, password, Constants.USER_TYPE_ADMIN.ToString());
            }
            else
            {
                logged = authService.login(name, password);
            }
            if (!logged)
            {
                helperForm.showMessage("اسم المستخدم او كلمة المرور غير صحيحة");
                return null;
            }
            authService.createLog(UserSession.id);
            authService.printerSettings();
            // A shiftId of 0 means no shift was loaded, so one is opened for this user and then
            // updateShift runs.
            if (UserSession.shiftId == 0)
            {
                authService.openShift(UserSession.id);
                authService.updateShift();
            }
            // Table users get the table list whatever the service type is.
            if (UserSession.type == Constants.USER_TYPE_TABLE)
            {
                return new PosTableListScreen();
            }
            if (UserSession.service_type == 1)
            {
                return new PosScreen();
            }
            return new PosBarCodeScreen();
        }

        private void tb_password_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Keys.Return converts to the carriage return character that KeyPress reports for
            // Enter.
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                btn_login.PerformClick();
            }
        }

        private void InitializeComponent()
        {
            lbl_title = new Label();
            lbl_name = new Label();
            tb_name = new TextBox();
            lbl_password = new Label();
            tb_password = new TextBox();
            btn_login = new Button();
            SuspendLayout();

            lbl_title.Font = new Font("Segoe UI", 14F, FontStyle.Bold);
            lbl_title.Location = new Point(20, 15);
            lbl_title.Name = "lbl_title";
            lbl_title.Size = new Size(340, 35);
            lbl_title.Text = "تسجيل الدخول";
            lbl_title.TextAlign = ContentAlignment.MiddleCenter;

            lbl_name.Location = new Point(260, 65);
            lbl_name.Name = "lbl_name";
            lbl_name.Size = new Size(100, 22);
            lbl_name.Text = "اسم المستخدم";

            tb_name.Location = new Point(20, 90);
            tb_name.Name = "tb_name";
            tb_name.Size = new Size(340, 22);

            lbl_password.Location = new Point(260, 125);
            lbl_password.Name = "lbl_password";
            lbl_password.Size = new Size(100, 22);
            lbl_password.Text = "كلمة المرور";

            tb_password.Location = new Point(20, 150);
            tb_password.Name = "tb_password";
            tb_password.PasswordChar = '*';
            tb_password.Size = new Size(340, 22);
            tb_password.KeyPress += new KeyPressEventHandler(tb_password_KeyPress);

            btn_login.BackColor = Color.FromArgb(41, 128, 185);
            btn_login.ForeColor = Color.White;
            btn_login.Location = new Point(120, 195);
            btn_login.Name = "btn_login";
            btn_login.Size = new Size(140, 40);
            btn_login.Text = "دخول";
            btn_login.UseVisualStyleBackColor = false;
            btn_login.Click += new EventHandler(btn_login_Click);

            ClientSize = new Size(380, 255);
            Controls.Add(lbl_title);
            Controls.Add(lbl_name);
            Controls.Add(tb_name);
            Controls.Add(lbl_password);
            Controls.Add(tb_password);
            Controls.Add(btn_login);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Name = "LoginScreen";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "PosFastFood";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
