/*
 * Exercises the login path from an emptied database. The first login registers the admin and opens
 * a shift, and later logins reuse that shift. The screen returned depends on the settings' service
 * type and the user's type. Deleted users and empty fields are turned away with one message box
 * each.
 */
using PosFastFood.Base;
using PosFastFood.DB;
using PosFastFood.DB.User;
using PosFastFood.Screens;
using PosFastFood.Screens.pos;
using PosFastFood.Screens.pos.barcode;
using PosFastFood.Screens.pos.tables;
using Xunit;

namespace PosFastFood.Tests
{
    public class StartTests
    {
        public StartTests()
        {
            Db.Reset();
        }

        [Fact]
        public void FirstLoginRegistersTheAdminAndOpensAShiftThenALaterLoginKeepsIt()
        {
            Assert.IsType<PosScreen>(Db.Login("admin", "1234"));
            Assert.Equal("1", Db.Scalar("select type from users where name = 'admin' and password = '1234'"));
            string shift = Db.Scalar("select shift_id from settings");
            Assert.Equal(UserSession.shiftId.ToString(), shift);

            // The session is cleared so the next logins act as after a restart; the failed login
            // returns null and adds no user.
            UserSession.id = 0;
            UserSession.shiftId = 0;
            var messages = Ui.Shown(() => Assert.Null(Db.Login("admin", "wrong")));
            Assert.Equal(new[] { "اسم المستخدم او كلمة المرور غير صحيحة" }, messages);
            Assert.Equal("1", Db.Scalar("select count(*) from users"));

            Assert.IsType<PosScreen>(Db.Login("admin", "1234"));
            Assert.Equal(shift, UserSession.shiftId.ToString());
            Assert.Equal("1", Db.Scalar("select count(*) from shifts"));
            // There is one log per successful login, two in all, while the shift stays the single
            // one.
            Assert.Equal("2", Db.Scalar("select count(*) from logs"));
        }

        [Fact]
        public void TheMainScreenFollowsTheShopTypeAndTheUserType()
        {
            Db.Login();
            Db.Exec("update settings set service_type = 2; insert into users (name, password, type) values ('t', '1', " + Constants.USER_TYPE_TABLE + ")");
            // With service type 2 the admin gets the barcode screen, while a user of the table
            // type gets the table list.
            Assert.IsType<PosBarCodeScreen>(Db.Login());
            Assert.IsType<PosTableListScreen>(Db.Login("t", "1"));
        }

        [Fact]
        public void ADeletedUserNeitherLogsInNorPassesAnAdminCheck()
        {
            Db.Login();
            Db.Exec("insert into users (name, password, type) values ('old', '55', 1)");
            var auth = new AuthService();
            Assert.True(auth.checkAdmin("55"));
            // The inserted user is id 2 because the admin registered by the first login is id 1.
            Assert.True(auth.deleteUser(2));
            Assert.False(auth.checkAdmin("55"));
            var messages = Ui.Shown(() => Assert.Null(Db.Login("old", "55")));
            Assert.Equal(new[] { "اسم المستخدم او كلمة المرور غير صحيحة" }, messages);
        }

        [Fact]
        public void AnEmptyNameOrPasswordIsRefused()
        {
            var messages = Ui.Shown(() => Assert.Null(new LoginScreen().login("admin", "")));
            Assert.Equal(new[] { "من فضلك قم بملا البيانات" }, messages);
            // The empty password is refused before any first-login registration, so the users
            // table stays empty.
            Assert.Equal("0", Db.Scalar("select count(*) from users"));
        }
    }
}
