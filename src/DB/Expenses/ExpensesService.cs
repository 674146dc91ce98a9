/*
 * Reads and writes the expenses table for the shift in User.UserSession.shiftId. Each method
 * builds one SQL string, runs it through DBConnection.executeCommand, turns the reader into
 * ExpensesModel objects or a total, and calls DBConnection.closeConnection on every path before
 * returning. Text goes through escape before being quoted; numbers use the invariant culture.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace PosFastFood.DB.Expenses
{
    class ExpensesService
    {
        /// <summary>
        /// Null becomes an empty string; other text goes through MySqlHelper.EscapeString so its
        /// quotes are escaped before it is wrapped in single quotes.
        /// </summary>
        private static string escape(string value)
        {
            return value == null ? "" : MySqlHelper.EscapeString(value);
        }
        /// <summary>
        /// Inserts one expense for the current shift and selects the row LAST_INSERT_ID points to
        /// in the same command, so the returned model carries the new id; created_at is not read
        /// back and stays empty.
        /// </summary>
        public ExpensesModel addExpenses(string description, double cost , int type)
        {
            ExpensesModel e = new ExpensesModel();
            // The invariant culture keeps '.' as the decimal separator, e.g. 12.5 is sent as 12.5
            // even where the machine culture writes 12,5.
            MySqlDataReader r = DBConnection.executeCommand("insert into expenses (" +
                "description," +
                "cost," +
                "type," +
                "shift_id) values " +
                "('" + escape(description) + "'," +
                "'" + cost.ToString(CultureInfo.InvariantCulture) + "'," +
                "'" + type.ToString() + "' , " +
                "'" + User.UserSession.shiftId.ToString() + 
                "'); SELECT * from expenses where id = LAST_INSERT_ID()");
            // If the command or the read-back fails, the default model with id -1 is returned.
            if (r != null && r.Read())
            {
                e.id = r.GetInt32("id");
                e.description = r.GetString("description");
                e.cost = r.GetDouble("cost");
                e.type = r.GetInt32("type");
                DBConnection.closeConnection();
                return e;
            }
            DBConnection.closeConnection();
            return e;
        }
        /// <summary>
        /// COALESCE turns the NULL sum of a shift with no expenses into 0, so GetDouble always has
        /// a number to read; 0 is also returned when no reader comes back.
        /// </summary>
        public double getTotalExpenses()
        {
            String cmd = " select COALESCE(sum(cost), 0) AS cost from expenses where shift_id = '" + User.UserSession.shiftId + "' ";
            Console.WriteLine(">>>" +cmd );
            MySqlDataReader r = DBConnection.executeCommand(cmd);
            if (r != null && r.Read())
            {
                double cost = r.GetDouble("cost");
                DBConnection.closeConnection();
                return cost;
            }
            DBConnection.closeConnection();
            return 0;

        }
        
        /// <summary>
        /// Lists every expense of the given shift, in whatever order the database returns them.
        /// </summary>
        public List<ExpensesModel> getExpenses(int shift_id)
        {
            List<ExpensesModel> expenses = new List<ExpensesModel>();
            MySqlDataReader r = DBConnection.executeCommand("select * from expenses where shift_id = '"+shift_id.ToString()+"' ");
            if (r != null)
            {
                while (r.Read())
                {
                    ExpensesModel e = new ExpensesModel(r.GetInt32("id"),
                        r.GetString("description"),
                        r.GetDouble("cost"),
                        r.GetInt32("type"));
                    e.created_at = r.GetString("created_at");
                    // created_at is reparsed and rewritten as yyyy-MM-dd, dropping the time of
                    // day; DateTime.Parse throws on text it cannot read.
                    DateTime date = DateTime.Parse(e.created_at);
                    e.created_at = date.ToString("yyyy-MM-dd");

                    expenses.Add(e);
                }
                DBConnection.closeConnection();
                return expenses;
            }
            DBConnection.closeConnection();
            return expenses;
        }
        /// <summary>
        /// Lists expenses across all shifts, newest id first; an empty from or to means no bound on
        /// that side. With both set, both inclusive bounds apply; with only from, only the lower
        /// bound; with neither, every expense is returned.
        /// </summary>
        public List<ExpensesModel> getExpenses( string from, string to)
        {
            List<ExpensesModel> expenses = new List<ExpensesModel>();
            String cmd = "select * from expenses ";
            if(from != "" && to != "")
            {
                cmd += "where expenses.created_at >= '"+escape(from)+"' and expenses.created_at <= '" + escape(to) + "' ";
            }else if(from != "")
            {
                cmd += "where expenses.created_at >= '" + escape(from) + "'" ;
            }else if(to != "")
            {
                cmd += "where expenses.created_at <= '" + escape(to) + "'";

            }
            cmd += " order by id desc";
            Console.WriteLine(">>>" + cmd);
            MySqlDataReader r = DBConnection.executeCommand(cmd);
            if (r != null)
            {
                while (r.Read())
                {
                    ExpensesModel e = new ExpensesModel(r.GetInt32("id"),
                        r.GetString("description"),
                        r.GetDouble("cost"),
                        r.GetInt32("type"));
                    e.created_at = r.GetString("created_at");
                    DateTime date = DateTime.Parse(e.created_at);
                    e.created_at = date.ToString("yyyy-MM-dd");

                    expenses.Add(e);
                }
                DBConnection.closeConnection();
                return expenses;
            }
            DBConnection.closeConnection();
            return expenses;
        }
        /// <summary>
        /// Removes the row outright, unlike notes, suppliers and workers, which are only marked
        /// inactive; true means a reader came back, whether or not a row matched.
        /// </summary>
        public bool deleteExpenses(int id)
        {
            MySqlDataReader r = DBConnection.executeCommand("DELETE FROM expenses where id = '" + id.ToString() + "'; ");
            if (r != null)
            {
                DBConnection.closeConnection();
                return true;
            }
            DBConnection.closeConnection();
            return false;
        }
    }
}
