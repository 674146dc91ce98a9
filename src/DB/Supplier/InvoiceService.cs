/*
 * Manages supplier invoices: listing a supplier's active invoices, adding, editing and
 * deactivating them. Each method builds one SQL string, runs it through
 * DBConnection.executeCommand, maps rows to InvoiceModel and closes the connection before
 * returning. Failures return an InvoiceModel from its empty constructor, whose id is -1, so
 * callers can check the id.
 */
using MySql.Data.MySqlClient;
using PosFastFood.DB.Suppliers.Invoice;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PosFastFood.DB.Supplier
{
    class InvoiceService
    {
        private static string escape(string value)
        {
            return value == null ? "" : MySqlHelper.EscapeString(value);
        }
        /// <summary>
        /// Only invoices with active = 1 are listed; deleteInvoice clears that flag, which also
        /// drops the invoice from the supplier debit summed in SupplierService.
        /// </summary>
        public List<InvoiceModel> getInvoices(int supplier_id)
        {
            List<InvoiceModel> invoices = new List<InvoiceModel>();
            MySqlDataReader r = DBConnection.executeCommand("select * from invoices where active = 1 and supplier_id = '"+supplier_id.ToString()+"' ");
            if (r != null)
            {
                while (r.Read())
                {
                    invoices.Add(new InvoiceModel(r.GetInt32("id"), r.GetString("description"),  r.GetDouble("cost")));
                }
                DBConnection.closeConnection();
                return invoices;
            }
            DBConnection.closeConnection();
            return invoices;
        }
        /// <summary>
        /// Cost arrives as text and is escaped rather than parsed, leaving the conversion to the
        /// database; the row is tagged with the current shift and read back through LAST_INSERT_ID.
        /// </summary>
        public InvoiceModel addInvoice(string desc , string cost , int supplier_id)
        {
            
            MySqlDataReader r = DBConnection.executeCommand("insert into invoices (description,cost,supplier_id,shift_id) values ('"+ escape(desc) + "','" + escape(cost) + "','"+supplier_id.ToString()+"' , '" + User.UserSession.shiftId + "'); select * from invoices where id = LAST_INSERT_ID()" );
            if (r != null && r.Read())
            {
                InvoiceModel invoice = new InvoiceModel(r.GetInt32("id"), r.GetString("description"), r.GetDouble("cost"));
                DBConnection.closeConnection();
                return invoice;
            }
            DBConnection.closeConnection();
            return new InvoiceModel() ;
        }
        /// <summary>
        /// Updates then selects the same id in one command; the loop returns on its first row, and
        /// when no row matches it falls through to the empty model.
        /// </summary>
        public InvoiceModel updateInvoice(int id, string description, string cost)
        {
            MySqlDataReader r = DBConnection.executeCommand("Update invoices set `description` = '"+escape(description)+ "' , `cost` = '" + escape(cost) + "'  where id = '" + id.ToString() + "'; select * from invoices where id = '" + id.ToString() + "' ");
            if(r != null)
            {
                while (r.Read())
                {
                    InvoiceModel invoice = new InvoiceModel(r.GetInt32("id"), r.GetString("description"), r.GetDouble("cost"));
                    DBConnection.closeConnection();
                    return invoice;
                }
                
            }
            DBConnection.closeConnection();
            return new InvoiceModel() ;
        }
        public bool deleteInvoice(int id)
        {
            MySqlDataReader r = DBConnection.executeCommand("Update invoices set active = 0 where id = '" + id.ToString() + "'; ");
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
