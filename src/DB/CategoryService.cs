/*
 * Reads and changes product categories in MySQL through DBConnection, following the same pattern
 * as the user queries. Each method runs one SQL batch, builds Model.Category objects from the
 * reader and closes the connection before returning. Deletion is soft, setting active to 0, and
 * only active categories are listed.
 */
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PosFastFood.DB
{
    internal class CategoryService
    {
        private static string escape(string value)
        {
            return value == null ? "" : MySqlHelper.EscapeString(value);
        }
        /// <summary>
        /// Returns active categories in the order the server returns them; a failed query yields an
        /// empty list.
        /// </summary>
        public List<Model.Category> getCategories()
        {
            List<Model.Category> categories = new List<Model.Category>();
            var reader = DBConnection.executeCommand("select * from categories where active = 1");
            if (reader != null)
            {
                while (reader.Read())
                {
                    categories.Add(new Model.Category(reader.GetInt32("id"), reader.GetString("name")));
                }
                DBConnection.closeConnection();
                return categories;
            }
            DBConnection.closeConnection();
            return categories;
        }
        /// <summary>
        /// Inserts the category and reads it back in the same batch through LAST_INSERT_ID. On
        /// failure it returns a Category with id -1 and an empty name, which callers must check
        /// for.
        /// </summary>
        public Model.Category addCategory(string name)
        {
            var reader = DBConnection.executeCommand($"insert into categories (name) values ('{escape(name)}'); select * from categories where id = LAST_INSERT_ID()");
            if (reader != null && reader.Read())
            {
                Model.Category category = new Model.Category(reader.GetInt32("id"), reader.GetString("name"));
                DBConnection.closeConnection();
                return category;
            }
            DBConnection.closeConnection();
            return new Model.Category(-1, "");
        }
        /// <summary>
        /// The select after the update returns the row even if it is inactive. An unknown id or a
        /// failed query gives the same id -1 result as addCategory.
        /// </summary>
        public Model.Category updateCategory(int id, string name)
        {
            var reader = DBConnection.executeCommand($"Update categories set `name` = '{escape(name)}' where id = '{id.ToString()}'; select * from categories where id = '{id.ToString()}' ");
            if (reader != null)
            {
                while (reader.Read())
                {
                    Model.Category category = new Model.Category(reader.GetInt32("id"), reader.GetString("name"));
                    DBConnection.closeConnection();
                    return category;
                }
            }
            DBConnection.closeConnection();
            return new Model.Category(-1, "");
        }
        /// <summary>
        /// True only means executeCommand returned a reader; a missing id still returns true.
        /// </summary>
        public bool deleteCategory(int id)
        {
            if (DBConnection.executeCommand($"Update categories set active = 0 where id = '{id.ToString()}'; ") != null)
            {
                DBConnection.closeConnection();
                return true;
            }
            DBConnection.closeConnection();
            return false;
        }
    }
}
