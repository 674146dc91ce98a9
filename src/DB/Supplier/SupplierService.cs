/*
 * Manages suppliers: listing active ones with their outstanding debit, adding, updating and
 * deactivating them. Each call runs one SQL string through DBConnection.executeCommand, maps rows
 * to SupplierModel and closes the connection on every path. Debit sums the costs of the supplier's
 * active invoices, and since InvoicePaymentService subtracts each payment from invoices.cost, it
 * shrinks as payments are made.
 */
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PosFastFood.DB.Supplier
{
    class SupplierService
    {
        /// <summary>
        /// Null becomes an empty string; other text goes through MySqlHelper.EscapeString before
        /// being quoted in the SQL.
        /// </summary>
        private static string escape(string value)
        {
            return value == null ? "" : MySqlHelper.EscapeString(value);
        }
        public List<SupplierModel> getSuppliers()
        {
            List<SupplierModel> suppliers = new List<SupplierModel>();
            // Left join keeps suppliers without invoices; SUM then yields NULL, handled below. Only
            // active invoices are joined, so a deleted invoice no longer counts.
            MySqlDataReader r = DBConnection.executeCommand("select suppliers.* , SUM(invoices.cost) as debit from suppliers left join invoices on suppliers.id = invoices.supplier_id and invoices.active = 1 where suppliers.active = 1 group by suppliers.id");
            if (r != null)
            {
                while (r.Read())
                {
                    SupplierModel supplier = new SupplierModel(r.GetInt32("id"), r.GetString("name"), r.GetString("phone"), r.GetString("type"));
                    // debit is read only when not NULL, leaving the model's 0 otherwise, since
                    // GetDouble on a NULL column throws.
                    if (!r.IsDBNull(r.GetOrdinal("debit")))
                    {
                        supplier.debit = r.GetDouble("debit");
                    }

                    suppliers.Add(supplier);
                }
                DBConnection.closeConnection();
                return suppliers;
            }
            DBConnection.closeConnection();
            return suppliers;
        }
        /// <summary>
        /// Inserts and reads back the new row in one command; a failure returns SupplierModel()
        /// with id -1.
        /// </summary>
        public SupplierModel addSupplier(string name , string phone , string type)
        {
            
            MySqlDataReader r = DBConnection.executeCommand("insert into suppliers (name,phone,type) values ('"+ escape(name) + "','"+escape(phone)+ "','"+escape(type)+ "'); select * from suppliers where id = LAST_INSERT_ID()" );
            if (r != null && r.Read())
            {
                SupplierModel supplier = new SupplierModel(r.GetInt32("id"), r.GetString("name"), r.GetString("phone"), r.GetString("type"));
                DBConnection.closeConnection();
                return supplier;
            }
            DBConnection.closeConnection();
            return new SupplierModel() ;
        }
        /// <summary>
        /// The loop returns on the first selected row; an id with no row falls through to an empty
        /// model with id -1, so a caller can tell an unknown id apart.
        /// </summary>
        public SupplierModel updateSupplier(int id, string name, string phone , string type)
        {
            MySqlDataReader r = DBConnection.executeCommand("Update suppliers set `name` = '"+escape(name)+"' , `phone` = '"+escape(phone)+ "' , `type` = '"+ escape(type)+ "'  where id = '" + id.ToString() + "'; select * from suppliers where id = '"+id.ToString()+"' ");
            if(r != null)
            {
                while (r.Read())
                {
                    SupplierModel supplier = new SupplierModel(r.GetInt32("id"), r.GetString("name"), r.GetString("phone"), r.GetString("type"));
                    DBConnection.closeConnection();
                    return supplier;
                }
                
            }
            DBConnection.closeConnection();
            return new SupplierModel() ;
        }
        /// <summary>
        /// Only clears active, so getSuppliers stops listing the supplier while its invoices stay
        /// in place.
        /// </summary>
        public bool deleteSupplier(int id)
        {
            MySqlDataReader r = DBConnection.executeCommand("Update suppliers set active = 0 where id = '" + id.ToString() + "'; ");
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
