/*
 * Stores and looks up customers with their address fields. addCustomer and updateCustomer write a
 * row and read it back in one command, search lists active customers optionally by phone,
 * getCustomer loads one by id, and deleteCustomer only clears active. Every method closes the
 * shared connection before returning and hands back an empty Customer or list when nothing is
 * read.
 */
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PosFastFood.DB.customer
{
    class CustomerService
    {
        /// <summary>
        /// Null input becomes an empty string, so optional address fields can be passed as null;
        /// other text is escaped by MySqlHelper.EscapeString.
        /// </summary>
        private static string escape(string value)
        {
            return value == null ? "" : MySqlHelper.EscapeString(value);
        }
        /// <summary>
        /// Inserts the customer under the logged-in user and reads back the row it inserted.
        /// </summary>
        public Customer addCustomer(string name, string phone, string shipping, string area, string street, string building, string floor, string flat, string special_sign)
        {
            // shipping is sent as escaped text but read back with GetInt32, so the column holds a
            // number; user_id is taken from User.UserSession.id.
            MySqlDataReader r = DBConnection.executeCommand("insert into customers (" +
                "name," +
                "phone," +
                "shipping," +
                "area," +
                "street," +
                "building," +
                "floor," +
                "flat," +
                "special_sign," +
                "user_id) values " +
                "('" + escape(name) + "'," +
                "'" + escape(phone) + "'," +
                "'" + escape(shipping) + "'," +
                "'" + escape(area) + "'," +
                "'" + escape(street) + "'," +
                "'" + escape(building) + "'," +
                "'" + escape(floor) + "'," +
                "'" + escape(flat) + "'," +
                "'" + escape(special_sign) + "'," +
                "'" + User.UserSession.id.ToString() + "'); select * from customers where id = LAST_INSERT_ID()");
            if (r != null && r.Read())
            {
                Customer customer = new Customer(r.GetInt32("id"),
                    r.GetString("name"),
                    r.GetString("phone"),
                    r.GetInt32("shipping"),r.GetString("area"),
                    r.GetString("street"), r.GetString("building"), 
                    r.GetString("floor"), r.GetString("flat"), r.GetString("special_sign"));
                DBConnection.closeConnection();
                return customer;
            }
            DBConnection.closeConnection();
            return new Customer();
        }
        /// <summary>
        /// Rewrites every field, so a caller must pass current values for the fields it keeps; the
        /// select after the update returns the stored row, or an empty Customer when the id has no
        /// row.
        /// </summary>
        public Customer updateCustomer(int id,   string name, string phone, string shipping, string area, string street, string building, string floor, string flat, string special_sign)
        {
            MySqlDataReader r = DBConnection.executeCommand("Update customers set " +
                "`name` = '" + escape(name) + "' , " +
                "`phone` = '" + escape(phone) + "'," +
                "`shipping` = '" + escape(shipping) + "' , " +
                "`area` = '" + escape(area) + "' , " +
                "`street` = '" + escape(street) + "' , " +
                "`building` = '" + escape(building) + "' , " +
                "`floor`='" + escape(floor) + "' , " +
                "`flat`='" + escape(flat) + "' , " +
                "`special_sign` = '" + escape(special_sign) + "'  where id = '" + id.ToString() + "'; select * from customers where id = '" + id.ToString() + "'");
            if (r != null && r.Read())
            {
                Customer customer = new Customer(r.GetInt32("id"),
                    r.GetString("name"),
                    r.GetString("phone"),
                    r.GetInt32("shipping"), r.GetString("area"),
                    r.GetString("street"), r.GetString("building"),
                    r.GetString("floor"), r.GetString("flat"), r.GetString("special_sign"));
                DBConnection.closeConnection();
                return customer;
            }
            DBConnection.closeConnection();
            return new Customer();
        }
        /// <summary>
        /// Only active customers are listed, so deleted customers never show; a phone narrows them
        /// to that phone.
        /// </summary>
        public List<Customer> search(string phone = "" )
        {
            List<Customer> customers = new List<Customer>();
            string cmd = "select * from customers where active = 1";
            // An empty phone returns every active customer; otherwise only exact matches are kept,
            // so a shorter prefix of a stored phone finds nothing.
            if(phone != "")
            {
                cmd += " and phone='" + escape(phone) + "' ";
            }
            MySqlDataReader r = DBConnection.executeCommand(cmd);
            if (r != null)
            {
                while (r.Read())
                {
                    Customer customer = new Customer(r.GetInt32("id"),
                        r.GetString("name"),
                        r.GetString("phone"),
                        r.GetInt32("shipping"),r.GetString("area"),
                        r.GetString("street"), r.GetString("building"), 
                        r.GetString("floor"), r.GetString("flat"), r.GetString("special_sign"));
                    customers.Add(customer);
                }
                DBConnection.closeConnection();
                return customers;
            }
            DBConnection.closeConnection();
            return customers;
        }
        /// <summary>
        /// Only clears active; the row and id stay, so getCustomer can still load the customer
        /// while search no longer lists it.
        /// </summary>
        public bool deleteCustomer(int id)
        {
            MySqlDataReader r = DBConnection.executeCommand("Update customers set active = 0 where id = '" + id.ToString() + "'; ");
            if (r != null)
            {
                DBConnection.closeConnection();
                return true;
            }
            DBConnection.closeConnection();
            return false;
        }
        /// <summary>
        /// Unlike search, ignores active, so deactivated customers still load. A null customer_id
        /// is concatenated as an empty string into the id comparison; when no row is read a blank
        /// Customer is returned.
        /// </summary>
        public Customer getCustomer( int? customer_id)
        {
            MySqlDataReader r = DBConnection.executeCommand(" select * from customers where id = '" + customer_id + "' limit 1");
            if (r != null && r.Read())
            {
                Customer customer = new Customer(r.GetInt32("id"),
                    r.GetString("name"),
                    r.GetString("phone"),
                    r.GetInt32("shipping"),r.GetString("area"),
                    r.GetString("street"), r.GetString("building"), 
                    r.GetString("floor"), r.GetString("flat"), r.GetString("special_sign"));
                DBConnection.closeConnection();
                return customer;
            }
            DBConnection.closeConnection();
            return new Customer();
        }
    }
}
