/*
 * Lists the login users in the admin list and edits one through a name box, a password box and a
 * type combo. The base screen drives the flow: rows() reloads users for the grid, fill() copies
 * the row at rowIndex into the inputs, and valid() gates add and update, which pass the inputs to
 * AuthService. Types are stored as numbers from 1 while the combo counts from 0, so the screen
 * adds 1 when saving and subtracts 1 when filling.
 */
using PosFastFood.DB;
using PosFastFood.DB.User;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PosFastFood.Screens.admin
{
    /// <summary>
    /// The users who log in: admins, cashiers, table users, delivery persons and supervisors.
    /// </summary>
    public class UsersScreen : AdminListScreen
    {
        AuthService authService = new AuthService();
        /// <summary>
        /// Replaced on each rows() call; fill() reads it at rowIndex, so it must be the list the
        /// grid rows came from.
        /// </summary>
        List<UserModel> users = new List<UserModel>();
        private TextBox tb_name;
        private TextBox tb_password;
        private ComboBox cb_type;

        public UsersScreen() : base("المستخدمين", "#", "الاسم", "النوع")
        {
            tb_name = field(new TextBox(), "الاسم");
            tb_password = field(new TextBox(), "كلمة المرور");
            cb_type = field(new ComboBox(), "النوع");
            cb_type.DropDownStyle = ComboBoxStyle.DropDownList;
            // the types are numbered from 1, as in Constants.USER_TYPE_*
            for (int type = 1; UserType.getType(type) != ""; type++)
            {
                // Names are added until getType returns an empty string, so combo item i holds
                // type i + 1.
                cb_type.Items.Add(UserType.getType(type));
            }
            Controls.AddRange(new Control[] { tb_name, tb_password, cb_type });
            loadItems();
        }

        protected override List<object[]> rows()
        {
            users = authService.getUsers();
            return users.ConvertAll(user => new object[] { user.id, user.name, user.typeName });
        }

        protected override bool valid()
        {
            return helperForm.validData(new List<TextBox> { tb_name, tb_password }) && helperForm.validData(new List<ComboBox> { cb_type });
        }

        protected override bool add()
        {
            // A type 3 user sits at combo index 2 and is sent as 3; add succeeds only when the
            // returned user's id is above 0.
            return authService.addUser(tb_name.Text, tb_password.Text, (cb_type.SelectedIndex + 1).ToString()).id > 0;
        }

        protected override bool update(int id)
        {
            return authService.updateUser(id, tb_name.Text, tb_password.Text, (cb_type.SelectedIndex + 1).ToString());
        }

        protected override bool delete(int id)
        {
            return authService.deleteUser(id);
        }

        protected override void fill()
        {
            tb_name.Text = users[rowIndex].name;
            tb_password.Text = users[rowIndex].password;
            // Type 1 maps back to index 0, the reverse of the + 1 in add and update.
            cb_type.SelectedIndex = users[rowIndex].type - 1;
        }
    }
}
