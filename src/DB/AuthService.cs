/*
 * Runs the user, shift, log and settings SQL against MySQL through DBConnection and copies the
 * results into the static UserSession state. Each method builds one SQL string, often an insert or
 * update followed by a select of the affected row. It passes that string to
 * DBConnection.executeCommand, reads only the rows it needs from the returned reader, and calls
 * DBConnection.closeConnection on every exit path. Text values go through escape before they are
 * placed inside quoted literals, while integers are formatted directly. UserSession.shiftId links
 * the methods: openShift and the settings readers set it, and updateShift and updateSettings write
 * it back to the settings table.
 */
using MySql.Data.MySqlClient;
using PosFastFood.DB.User;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PosFastFood.DB
{
    internal class AuthService
    {
        /// <summary>
        /// Turns null into an empty string and otherwise escapes the value with MySqlHelper so it
        /// can sit inside a single-quoted SQL literal.
        /// </summary>
        private static string escape(string value)
        {
            return value == null ? "" : MySqlHelper.EscapeString(value);
        }
        /// <summary>
        /// Records a log row for the user and keeps its generated id in UserSession.logId; if no
        /// row comes back, logId keeps its previous value.
        /// </summary>
        public void createLog(int userId)
        {
            // The select runs in the same batch as the insert because LAST_INSERT_ID is per
            // connection, so it returns the row just inserted. The insert yields no result set, so
            // the reader starts on the select's rows.
            var reader = DBConnection.executeCommand($"insert into logs (user_id) values ('{userId.ToString()}'); SELECT * FROM logs WHERE id = LAST_INSERT_ID() ");
            if (reader != null && reader.Read())
            {
                UserSession.logId = reader.GetInt32("id");
            }
            DBConnection.closeConnection();
        }
        /// <summary>
        /// Starts a shift row for the user and stores its id in UserSession.shiftId, which
        /// updateShift and updateSettings later persist into settings.
        /// </summary>
        public void openShift(int userId)
        {
            var reader = DBConnection.executeCommand($"insert into shifts (user_id) values ('{userId.ToString()}'); SELECT * FROM shifts WHERE id = LAST_INSERT_ID() ");
            if (reader != null && reader.Read())
            {
                UserSession.shiftId = reader.GetInt32("id");
            }
            DBConnection.closeConnection();
        }

        /// <summary>
        /// Matches on password alone, with no user name: any active admin row whose password equals
        /// the input makes this true.
        /// </summary>
        public bool checkAdmin(string password)
        {
            var reader = DBConnection.executeCommand($"select * from users where password = '{escape(password)}' and type = '{UserType.ADMIN}' and active = 1 limit 1 ");
            if (reader != null && reader.Read())
            {
                DBConnection.closeConnection();
                return true;
            }
            DBConnection.closeConnection();
            return false;
        }
        /// <summary>
        /// Same check as checkAdmin, but a supervisor password is also accepted.
        /// </summary>
        public bool checkAdminOrSupervisor(string password)
        {
            var reader = DBConnection.executeCommand($"select * from users where password = '{escape(password)}' and ( type = '{UserType.ADMIN}' or type = '{UserType.SUPERVISOR}' ) and active = 1 limit 1 ");
            if (reader != null && reader.Read())
            {
                DBConnection.closeConnection();
                return true;
            }
            DBConnection.closeConnection();
            return false;
        }
        /// <summary>
        /// Writes the current UserSession.shiftId into every settings row, since the update has no
        /// WHERE clause; call it after openShift has set the id.
        /// </summary>
        public void updateShift()
        {
            var reader = DBConnection.executeCommand($"update settings set `shift_id` = '{UserSession.shiftId.ToString()}' ");
            if (reader != null && reader.Read())
            {
                UserSession.shiftId = reader.GetInt32("id");
            }
            DBConnection.closeConnection();
        }
        /// <summary>
        /// Ends a shift by stamping finished_at and clearing settings.shift_id in one batch, so a
        /// later retrieveSettings sees no open shift.
        /// </summary>
        public bool closeShift(int shiftId)
        {
            // Local time in the yyyy-MM-dd HH:mm:ss form that MySQL accepts as a DATETIME literal,
            // for example 14:05:09 in the 24-hour part.
            string finishedAt = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string query = $"Update shifts set `finished_at` = '{finishedAt}' where id = '{shiftId.ToString()}'; update settings set shift_id = null; ";
            Console.WriteLine(query);
            // True only means executeCommand returned a reader; it does not check how many rows
            // either statement changed.
            if (DBConnection.executeCommand(query) != null)
            {
                DBConnection.closeConnection();
                return true;
            }
            DBConnection.closeConnection();
            return false;
        }
        /// <summary>
        /// Loads the first settings row into the individual UserSession fields; tax is read here as
        /// an integer, while printerSettings reads it as a double.
        /// </summary>
        public void retrieveSettings()
        {
            var reader = DBConnection.executeCommand($"select * from settings LIMIT 1 ");
            if (reader != null && reader.Read())
            {
                UserSession.logo = reader.GetString("image");
                UserSession.shopName = reader.GetString("name");
                UserSession.phone1 = reader.GetString("phone1");
                UserSession.phone2 = reader.GetString("phone2");
                UserSession.service_type = reader.GetInt32("service_type");
                UserSession.footerText = reader.GetString("footer_text");
                UserSession.qrcode = reader.GetString("qrcode");
                UserSession.tax = reader.GetInt32("tax");
                UserSession.allow_store = reader.GetInt32("store");
                UserSession.allow_barcode = reader.GetInt32("barcode");
                UserSession.allow_wholesale_price = reader.GetInt32("wholesale");
                UserSession.allow_expire_date = reader.GetInt32("expire_date");
                // closeShift stores NULL in shift_id and GetInt32 cannot read NULL, so the column
                // is tested first; when it is NULL, shiftId keeps its previous value.
                if (!reader.IsDBNull(reader.GetOrdinal("shift_id")))
                {
                    UserSession.shiftId = reader.GetInt32("shift_id");
                }
            }
            DBConnection.closeConnection();
        }
        /// <summary>
        /// Loads settings through UserSession.updateSettings, adding the printer name, service and
        /// message that retrieveSettings skips. The query has no LIMIT, but only the first row is
        /// read.
        /// </summary>
        public void printerSettings()
        {
            var reader = DBConnection.executeCommand($"select * from settings");
            if (reader != null)
            {
                if (reader.Read())
                {
                    UserSession.updateSettings(
                        reader.GetString("name"),
                        reader.GetString("image"),
                        reader.GetString("phone1"),
                        reader.GetString("phone2"),
                        reader.GetString("printer_name"),
                        reader.GetDouble("service"),
                        reader.GetDouble("tax"),
                        reader.GetString("message"),
                        reader.GetInt32("store"),
                        reader.GetInt32("barcode"),
                        reader.GetInt32("wholesale"),
                        reader.GetInt32("expire_date"),
                        reader.GetInt32("service_type")
                        );
                    UserSession.footerText = reader.GetString("footer_text");
                    UserSession.qrcode = reader.GetString("qrcode");
                    if (!reader.IsDBNull(reader.GetOrdinal("shift_id")))
                    {
                        UserSession.shiftId = reader.GetInt32("shift_id");
                    }
                }
            }
            DBConnection.closeConnection();
        }
        /// <summary>
        /// Rewrites the settings row and reloads it into UserSession in a single batch of up to
        /// three statements. Returns true only if the final select produced a row.
        /// </summary>
        public bool updateSettings(
            string shopName,
            string phone1,
            string phone2,
            string printerName,
            string services,
            string taxes,
            string footerText,
            int allowStore,
            int wholePrice,
            int allowBarcode,
            int expireDate,
            string imageLocation,
            string imageQrCodeLocation,
            int service_type = 1, bool deleteBefore = true
            )
        {
            var query = "";
            // With deleteBefore true the table is emptied first, so exactly one settings row
            // remains. With false a further row is appended, and the unordered select at the end
            // may return an older row instead of the new one.
            if (deleteBefore)
            {
                query = "DELETE  FROM settings; ";
            }
            // shift_id is taken from UserSession.shiftId so an open shift survives the rewrite;
            // the column order store, wholesale, barcode matches the arguments allowStore,
            // wholePrice, allowBarcode.
            query += $"insert into settings(name,shift_id,phone1,phone2,printer_name,service,tax,footer_text,store,wholesale,barcode,expire_date,image,qrcode,service_type) values ('{escape(shopName)}' , '{UserSession.shiftId.ToString()}' , '{escape(phone1)}' , '{escape(phone2)}' , '{escape(printerName)}','{escape(services)}','{escape(taxes)}','{escape(footerText)}','{allowStore.ToString()}' , '{wholePrice.ToString()}','{allowBarcode.ToString()}','{expireDate.ToString()}','{escape(imageLocation)}','{escape(imageQrCodeLocation)}','{service_type.ToString()}'); select * from settings limit 1; ";
            var reader = DBConnection.executeCommand(query);
            if (reader != null && reader.Read())
            {
                UserSession.updateSettings(
                        reader.GetString("name"),
                        reader.GetString("image"),
                        reader.GetString("phone1"),
                        reader.GetString("phone2"),
                        reader.GetString("printer_name"),
                        reader.GetDouble("service"),
                        reader.GetDouble("tax"),
                        reader.GetString("message"),
                        reader.GetInt32("store"),
                        reader.GetInt32("barcode"),
                        reader.GetInt32("wholesale"),
                        reader.GetInt32("expire_date"),
                        reader.GetInt32("service_type")
                        );
                UserSession.footerText = reader.GetString("footer_text");
                UserSession.qrcode = reader.GetString("qrcode");
                // Guarded for the same reason as in retrieveSettings: a NULL shift_id would make
                // GetInt32 fail.
                if (!reader.IsDBNull(reader.GetOrdinal("shift_id")))
                {
                    UserSession.shiftId = reader.GetInt32("shift_id");
                }
                DBConnection.closeConnection();
                return true;
            }
            DBConnection.closeConnection();
            return false;
        }
        /// <summary>
        /// Signs a user in by setting UserSession from the first row whose name and password
        /// exactly match the input, returning false if none does.
        /// </summary>
        public bool login(string username, string password)
        {
            var reader = DBConnection.executeCommand($"select * from users where name = '{escape(username)}' and password = '{escape(password)}' and active = 1;");
            if (reader != null)
            {
                while (reader.Read())
                {
                    // The C# comparison is ordinal and case-sensitive, so a row that MySQL matched
                    // under a looser collation (for example a different letter case) is still
                    // rejected unless it matches exactly.
                    if (username == reader.GetString("name") && password == reader.GetString("password"))
                    {
                        UserSession.setUser(reader.GetInt32("id"), reader.GetString("name"), reader.GetString("type"));
                        DBConnection.closeConnection();
                        return true;
                    }
                }
            }
            DBConnection.closeConnection();
            return false;
        }
        /// <summary>
        /// Inserts a user and, only when nobody is logged in yet, signs in as that new user.
        /// Returns true if the inserted row could be read back.
        /// </summary>
        public bool register(string username, string password, string type)
        {
            var reader = DBConnection.executeCommand($"insert into users (name,password,type) values ('{escape(username)}','{escape(password)}','{escape(type)}'); SELECT * from Users where id = LAST_INSERT_ID()");
            if (reader != null)
            {
                if (reader.Read())
                {
                    if (!UserSession.isLoggin())
                    {
                        UserSession.setUser(reader.GetInt32("id"), reader.GetString("name"), reader.GetString("type"));
                    }
                    DBConnection.closeConnection();
                    return true;
                }
            }
            DBConnection.closeConnection();
            return false;
        }
        /// <summary>
        /// Like register but never touches the session, returning the new user with its type read
        /// as an integer. On failure the returned UserModel has no database values set, so callers
        /// should not trust its id.
        /// </summary>
        public UserModel addUser(string username, string password, string type)
        {
            UserModel user = new UserModel();
            var reader = DBConnection.executeCommand($"insert into users (name,password,type) values ('{escape(username)}','{escape(password)}','{escape(type)}'); SELECT * from Users where id = LAST_INSERT_ID()");
            if (reader != null && reader.Read())
            {
                user.id = reader.GetInt32("id");
                user.password = reader.GetString("password");
                user.name = reader.GetString("name");
                user.type = reader.GetInt32("type");
                user.typeName = UserType.getType(reader.GetInt32("type"));
                DBConnection.closeConnection();
                return user;
            }
            DBConnection.closeConnection();
            return user;
        }
        /// <summary>
        /// count(name) includes deactivated users and skips NULL names. It returns -1 only when
        /// executeCommand gives no reader or no row.
        /// </summary>
        public int usersCount()
        {
            var reader = DBConnection.executeCommand("SELECT count(name) as users from users");
            if (reader != null)
            {
                while (reader.Read())
                {
                    int users = reader.GetInt32("users");
                    DBConnection.closeConnection();
                    return users;
                }
            }
            DBConnection.closeConnection();
            return -1;
        }
        /// <summary>
        /// Highest id in the table, deactivated users included, or -1 when the table is empty or
        /// the query fails.
        /// </summary>
        public int getLastUserId()
        {
            var reader = DBConnection.executeCommand($"select * from users order by id desc limit 1 ");
            if (reader != null && reader.Read())
            {
                int id = reader.GetInt32("id");
                DBConnection.closeConnection();
                return id;
            }
            DBConnection.closeConnection();
            return -1;
        }
        /// <summary>
        /// A type of 0 or less returns all active users; a positive type adds a filter, for example
        /// type 2 appends and type = '2'. On failure the result is an empty list, the same as when
        /// no users exist.
        /// </summary>
        public List<UserModel> getUsers(int type = 0)
        {
            List<UserModel> users = new List<UserModel>();
            var query = $"select * from users where active = 1";
            if (type > 0)
            {
                query += $" and type = '{type.ToString()}' ";
            }
            Console.WriteLine("=>>" + query);
            var reader = DBConnection.executeCommand(query);
            if (reader != null)
            {
                while (reader.Read())
                {
                    users.Add(new UserModel(reader.GetInt32("id"), reader.GetString("name"), reader.GetString("password"), reader.GetInt32("type")));
                }
                DBConnection.closeConnection();
                return users;
            }
            DBConnection.closeConnection();
            return users;
        }
        /// <summary>
        /// Overwrites name, password and type together; true only means a reader came back, not
        /// that the id existed.
        /// </summary>
        public bool updateUser(int id, string name, string password, string type)
        {
            if (DBConnection.executeCommand($"Update users set `name` = '{escape(name)}' , `password` = '{escape(password)}' , `type` = '{escape(type)}' where id = '{id.ToString()}'; ") != null)
            {
                DBConnection.closeConnection();
                return true;
            }
            DBConnection.closeConnection();
            return false;
        }
        /// <summary>
        /// Soft delete: the row stays but active = 0 hides it from login, checkAdmin and getUsers,
        /// while usersCount and getLastUserId still include it.
        /// </summary>
        public bool deleteUser(int id)
        {
            if (DBConnection.executeCommand($"Update users set active = 0 where id = '{id.ToString()}'; ") != null)
            {
                DBConnection.closeConnection();
                return true;
            }
            DBConnection.closeConnection();
            return false;
        }
    }
}
