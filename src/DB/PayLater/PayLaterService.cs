/*
 * Records money collected for a pay-later order by inserting the order id and cost into
 * pay_later_invoice_collect.
 */
using MySql.Data.MySqlClient;
using PosFastFood.DB.Order;
using System.Globalization;

namespace PosFastFood.DB.PayLater
{
    class PayLaterService
    {
        /// <summary>
        /// Cost is formatted with the invariant culture so the SQL gets '.' as decimal separator
        /// whatever the machine culture.
        /// </summary>
        public bool addPayLaterInvocie(int order_id , double cost)
        {
            MySqlDataReader r = DBConnection.executeCommand("insert into pay_later_invoice_collect (order_id,cost) values ('"+order_id.ToString()+"','" + cost.ToString(CultureInfo.InvariantCulture) + "'); ");
            // An insert alone returns no rows; a reader means the row was written.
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
