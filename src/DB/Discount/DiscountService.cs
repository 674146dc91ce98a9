/*
 * Reads, adds, updates and deactivates rows of the discounts table, turning reader rows into
 * Discount objects. Each method builds one SQL string, runs it through
 * DBConnection.executeCommand, reads what comes back and calls DBConnection.closeConnection on
 * every return path. A null reader counts as failure: the list comes back empty, add and update
 * give a Discount with id -1, and delete gives false.
 */
using MySql.Data.MySqlClient;

using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Text;

namespace PosFastFood.DB.Discount
{
    class DiscountService
    {

        /// <summary>
        /// Only rows with active = 1 are listed, so a discount deactivated by deleteDiscount no
        /// longer appears. The list is empty both when no row matches and when the command fails.
        /// </summary>
        public List<Discount> getDiscounts()
        {

            List<Discount> items = new List<Discount>();
            String query = "select * from discounts where active = 1";
            MySqlDataReader rdr = DBConnection.executeCommand(query);
            if (rdr != null)
            {

                while (rdr.Read())
                {
                    items.Add(new Discount(
                    rdr.GetInt32("id"),
                    rdr.GetString("name"),
                    rdr.GetInt32("amount")));
                }

                DBConnection.closeConnection();
                return items;

            }

            DBConnection.closeConnection();
            return items;
        }

        /// <summary>
        /// Inserts the discount, then reads back the row it inserted. amount arrives as text and MySQL
        /// converts it.
        /// </summary>
        public Discount addDiscount(String name, String amount)
        {

            // Both values are escaped and quoted, and a null argument is sent as an empty string.
            // The insert and the select run as one command, so LAST_INSERT_ID() refers to this
            // insert.
            String query = "insert into discounts (name,amount) values" +
                " ('" + MySqlHelper.EscapeString(name ?? "") + "' , '" + MySqlHelper.EscapeString(amount ?? "") + "'); select * from discounts where id = LAST_INSERT_ID()";

            MySqlDataReader rdr = DBConnection.executeCommand(query);
            // When the command fails or no row is read, the result is a Discount with id -1.
            if (rdr != null && rdr.Read())
            {
                Discount item = new Discount(
                   rdr.GetInt32("id"),
                   rdr.GetString("name"),
                   rdr.GetInt32("amount"));
                DBConnection.closeConnection();
                return item;
            }

            DBConnection.closeConnection();
            return new Discount(-1, "", 0);
        }

        /// <summary>
        /// The update and the read-back run as one command. The loop returns on its first row, so
        /// at most one row is read. The result has id -1 when the command fails or no discount has
        /// this id.
        /// </summary>
        public Discount updateDiscount(int id, String name, String amount)
        {
            String query = "Update discounts " +
                " set `name` = '" + MySqlHelper.EscapeString(name ?? "") + "', `amount` = '" + MySqlHelper.EscapeString(amount ?? "") + "' where id = '" + id + "'; select * from discounts where id = '" + id + "' ";
            MySqlDataReader rdr = DBConnection.executeCommand(query);
            if (rdr != null)
            {

                while (rdr.Read())
                {
                    Discount item = new Discount(
                        rdr.GetInt32("id"),
                        rdr.GetString("name"),
                        rdr.GetInt32("amount"));
                    DBConnection.closeConnection();
                    return item;
                }

            }

            DBConnection.closeConnection();
            return new Discount(-1, "", 0);
        }

        /// <summary>
        /// Sets active to 0 instead of deleting the row, which hides it from getDiscounts. True
        /// only tells that the command ran, even when no row has this id.
        /// </summary>
        public Boolean deleteDiscount(int id)
        {
            if (DBConnection.executeCommand("Update discounts set active = 0 where id = '" + id + "'; ") != null)
            {
                DBConnection.closeConnection();
                return true;
            }

            DBConnection.closeConnection();
            return false;
        }

    }
}
