/*
 * Lists and records payments on supplier invoices. A payment is stored in invoice_payment and
 * subtracted from the invoice's own cost in the same command, so invoices.cost holds what is still
 * owed. Each method closes the shared connection before returning.
 */
using MySql.Data.MySqlClient;
using PosFastFood.DB.User;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PosFastFood.DB.Suppliers.InvoicePayment
{
    public class InvoicePaymentService
    {
        private static string escape(string value)
        {
            return value == null ? "" : MySqlHelper.EscapeString(value);
        }
        /// <summary>
        /// Returns every payment for the invoice with only id, cost and created_at filled.
        /// </summary>
        public List<InvoicePaymentModel> getInvoicesPayment(int invoice_id)
        {
            List<InvoicePaymentModel> invoicePayment = new List<InvoicePaymentModel>();
            MySqlDataReader r = DBConnection.executeCommand("select * from invoice_payment where invoice_id = '"+invoice_id.ToString()+"' ");
            if (r != null)
            {
                while (r.Read())
                {
                    invoicePayment.Add(new InvoicePaymentModel(r.GetInt32("id") , r.GetDouble("cost") , r.GetString("created_at")));
                }
                DBConnection.closeConnection();
                return invoicePayment;
            }
            DBConnection.closeConnection();
            return invoicePayment;
        }
        /// <summary>
        /// Example: an invoice with cost 100 that receives "30" is left at 70. The final select
        /// uses LAST_INSERT_ID, which MySQL does not change on the update, so it reads back the
        /// payment row; failure returns an empty model with id -1.
        /// </summary>
        public InvoicePaymentModel addInvoicePayment(string  cost , int invoice_id , int supplier_id)
        {
            string cmd = "insert into invoice_payment" +
                " (cost,invoice_id,supplier_id,shift_id)" +
                " values ('" + escape(cost) + "','" + invoice_id.ToString() + "','" + supplier_id.ToString() + "' , '" + UserSession.shiftId + "');" +
                " update invoices set `cost` = cost - '" + escape(cost) + "'" +
                " where id = '" + invoice_id.ToString() + "';" +
                " select * from invoice_payment where id = LAST_INSERT_ID()";
            Console.WriteLine("invoicePayment>" + cmd);
            MySqlDataReader r = DBConnection.executeCommand(cmd);
            if (r != null && r.Read())
            {
                InvoicePaymentModel invoice = new InvoicePaymentModel(r.GetInt32("id"), r.GetDouble("cost"), r.GetString("created_at"));
                DBConnection.closeConnection();
                return invoice;
            }
            DBConnection.closeConnection();
            return new InvoicePaymentModel();
        }
    }
}
