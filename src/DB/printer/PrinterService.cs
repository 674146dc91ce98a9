/*
 * Reads and replaces the printers table through DBConnection. getPrinters lists every row, and
 * updatePrinters swaps the whole table for the given list in one batch.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PosFastFood.DB.printer
{
    class PrinterService
    {
        /// <summary>
        /// Null becomes an empty string; other names are escaped to sit inside single-quoted SQL
        /// literals.
        /// </summary>
        private static string escape(string value)
        {
            return value == null ? "" : MySqlHelper.EscapeString(value);
        }

        public List<Printer> getPrinters()
        {
            List<Printer> printers = new List<Printer>();
            MySqlDataReader mySqlDataReader = DBConnection.executeCommand("select * from printers");
            if(mySqlDataReader != null)
            {
                while(mySqlDataReader.Read())
                {
                    printers.Add(new Printer(mySqlDataReader.GetInt32("id"), mySqlDataReader.GetString("name"), mySqlDataReader.GetInt32("type")));
                }
                DBConnection.closeConnection();
                return printers;
            }
            DBConnection.closeConnection();
            return printers;
        }

        public bool updatePrinters(List<Printer> printers)
        {
            // The save deletes every row, then inserts the list, so the list must hold every
            // printer; an empty list leaves the table empty. Ids and the two flags are not
            // written.
            String cmd = "delete from printers; ";

            if (printers.Count > 0)
            {
                cmd += "Insert into printers (`name`,`type`) VALUES  ('" + escape(printers[0].name) + "' , '" + printers[0].type + "' ) ";
            }
            foreach (Printer s in printers.Skip(1))
            {
                cmd += ", ('" + escape(s.name) + "' , '"+ s.type +"' ) ";
            }
            if (DBConnection.executeCommand(cmd) != null)
            {
                DBConnection.closeConnection();
                return true;
            }
            DBConnection.closeConnection();
            return false;
        }
    }
}
