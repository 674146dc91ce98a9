/*
 * Manages the notes table: listing active notes, adding, updating and deactivating them. Each
 * method sends one SQL string through DBConnection.executeCommand, reads any rows into Notes
 * objects and calls DBConnection.closeConnection before returning. Deleting only sets active to 0,
 * which getNotes then filters out.
 */
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PosFastFood.DB.Notes
{
    class Noteservice
    {
        private static string escape(string value)
        {
            return value == null ? "" : MySqlHelper.EscapeString(value);
        }
        public List<Notes> getNotes()
        {
            List<Notes> notes = new List<Notes>();
            MySqlDataReader c = DBConnection.executeCommand("select * from notes where active = 1");
            if (c != null)
            {
                while (c.Read())
                {
                    notes.Add(new Notes(c.GetInt32("id") , c.GetString("name") , c.GetInt32("price")));
                }
                DBConnection.closeConnection();
                return notes;
            }
            DBConnection.closeConnection();
            return notes;
        }
        /// <summary>
        /// Price arrives as text; empty or unparsable text becomes 0 because int.TryParse leaves
        /// notePrice at 0 on failure, e.g. "12" gives 12 and "12.5" gives 0. A failed insert
        /// returns a Notes with id -1.
        /// </summary>
        public Notes addNotes(string name , string price = "")
        {
            int notePrice = 0;
            if(price != "" )
            {
                int.TryParse(price , out notePrice);
            }

            // Insert and read-back run as one command so the returned note carries its new id.
            MySqlDataReader r = DBConnection.executeCommand("insert into notes (name,price) values ('"+escape(name)+"' , '"+notePrice.ToString()+"'); select * from notes where id = LAST_INSERT_ID(); ");
            if (r != null && r.Read())
            {
                Notes note = new Notes(r.GetInt32("id") , r.GetString("name") , r.GetInt32("price"));
                DBConnection.closeConnection();
                return note;
            }
            DBConnection.closeConnection();
            return new Notes(-1, "" , 0);
        }
        /// <summary>
        /// Parses price the same way as addNotes, so clearing the price stores 0; true means a
        /// reader came back, not that a row changed.
        /// </summary>
        public bool updateNotes(int id , string name , string price)
        {
            int notePrice = 0;
            if (price != "")
            {
                int.TryParse(price, out notePrice);
            }
            MySqlDataReader r = DBConnection.executeCommand("Update notes set `name` = '" + escape(name) + "' , `price` = '" + notePrice.ToString() + "' where id = '" + id.ToString() + "';");
            if (r != null)
            {
                DBConnection.closeConnection();
                return true;
            }
            DBConnection.closeConnection();
            return false;
        }
        public bool deleteNotes(int id)
        {
            MySqlDataReader r = DBConnection.executeCommand("Update notes set active = 0 where id = '" + id.ToString() + "'; ");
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
