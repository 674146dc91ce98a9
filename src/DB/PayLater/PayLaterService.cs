using MySql.Data.MySqlClient;
using PosFastFood.DB.Order;

namespace PosFastFood.DB.PayLater
{
    class PayLaterService
    {
        /// <summary>
        /// Records a later payment for an order.
        /// </summary>
        public bool addPayLaterInvocie(int order_id , double cost)
        {
            MySqlDataReader r = DBConnection.executeCommand("insert into pay_later_invoice_collect (order_id,cost) values ('"+order_id.ToString()+"','" + cost.ToString() + "'); ");
            // An insert alone returns no rows, so Read can only succeed if executeCommand yields
            // rows.
            if (r.Read())
            {
                DBConnection.closeConnection();
                return true;
            }
             DBConnection.closeConnection();
            return false;

        }

    }
}
