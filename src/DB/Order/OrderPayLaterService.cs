/*
 * Reads and records pay-later orders: one summary per customer with open pay-later orders, the
 * open orders of one customer with what has been collected on each, the total collected during the
 * current shift, and new collection rows. Order objects serve as carriers, with customer details
 * in order.customer and amounts in total and collected. Each query runs through
 * DBConnection.executeCommand, and the connection is closed before returning. A null reader gives
 * an empty list, 0 or false.
 */
using MySql.Data.MySqlClient;

using PosFastFood.Base;
using PosFastFood.DB.User;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;
using System.Linq;
using System.Text;

namespace PosFastFood.DB.Order
{
    class OrderPayLaterService
    {
        /// <summary>
        /// Only orders that are both of pay-later type and in pay-later status are counted.
        /// </summary>
        public List<Order> getPayLaterOrders()
        {

            List<Order> list = new List<Order>();
            // The value aliased total is COUNT(orders.total). So each Order's total holds how many
            // open pay-later orders the customer has, for example 3, not the sum of their amounts.
            string query = "select count(" +
                "orders.total) as total , orders.customer_id as customer_id, customers.name as customer_name, customers.phone as customer_phone , customers.area as customer_area , customers.street as customer_street , customers.building as customer_building , customers.floor as customer_floor , customers.flat as customer_flat , customers.special_sign as customer_special_sign from orders " +
                "INNER JOIN customers where orders.order_type = '" + Constants.ORDER_TYPE_PAY_LATER.ToString() + "' and orders.order_status = '" + Constants.ORDER_STATUS_PAY_LATER.ToString() + "' and orders.customer_id = customers.id ";

            // The grouping by customer_id makes each customer appear once, whatever their number
            // of open pay-later orders; the customer with the newest of them comes first.
            query += " group by customer_id order by MAX(orders.created_at) desc";

            Console.WriteLine("=>>>>" + query);
            MySqlDataReader rdr = DBConnection.executeCommand(query);
            if (rdr != null)
            {

                while (rdr.Read())
                {
                    // Only customer fields and total are set here; user_id and log_id come from
                    // the session.
                    Order order = new Order();

                    order.customer.id = rdr.GetInt32("customer_id");
                    order.total = rdr.GetDouble("total");
                    order.customer.name = rdr.GetString("customer_name");
                    order.customer.phone = rdr.GetString("customer_phone");
                    order.customer.area = rdr.GetString("customer_area");
                    order.customer.street = rdr.GetString("customer_street");
                    order.customer.building = rdr.GetString("customer_building");
                    order.customer.floor = rdr.GetString("customer_floor");
                    order.customer.flat = rdr.GetString("customer_flat");
                    order.customer.special_sign = rdr.GetString("customer_special_sign");
                    list.Add(order);

                }
                DBConnection.closeConnection();
                return list;

            }
            DBConnection.closeConnection();
            return list;

        }

        /// <summary>
        /// The LEFT JOIN keeps orders with no collection yet, and IFNULL turns their sum into 0.
        /// Grouping by orders.id adds up all collections per order. So an order of 100 with
        /// collections of 30 and 20 reads back with collected 50.
        /// </summary>
        public List<Order> getPayLaterOrders(int customer_id)
        {

            List<Order> list = new List<Order>();

            string query = "select orders.id , orders.total as total , orders.created_at , IFNULL(SUM(pay_later_invoice_collect.cost),0) as collect" +
                " from orders LEFT JOIN pay_later_invoice_collect on orders.id = pay_later_invoice_collect.order_id " +
                "where orders.order_type = '" + Constants.ORDER_TYPE_PAY_LATER.ToString() + "' and orders.order_status = '" + Constants.ORDER_STATUS_PAY_LATER.ToString() + "' and orders.customer_id = '" + customer_id.ToString() + "' group by orders.id ";

            Console.WriteLine("payLater>" + query);

            MySqlDataReader rdr = DBConnection.executeCommand(query);
            if (rdr != null)
            {

                while (rdr.Read())
                {
                    Order order = new Order();

                    order.id = rdr.GetInt32("id");
                    order.total = rdr.GetDouble("total");
                    order.collected = rdr.GetDouble("collect");
                    order.date = UtilsHelper.ToReadableFormat(rdr.GetDateTime("created_at"));
                    list.Add(order);

                }
                DBConnection.closeConnection();
                return list;

            }
            DBConnection.closeConnection();
            return list;

        }

        /// <summary>
        /// IFNULL makes the sum 0 when the shift has no collections, so one row comes back and the
        /// loop returns on it.
        /// </summary>
        public double getCollectedOrdersPerShift()
        {
            double cost = 0;
            string query = "select IFNULL(SUM(cost),0) as cost" +
                " from pay_later_invoice_collect " +
                "where shift_id = '" + UserSession.shiftId + "' ";

            Console.WriteLine("payLater>" + query);

            MySqlDataReader rdr = DBConnection.executeCommand(query);
            if (rdr != null)
            {

                while (rdr.Read())
                {

                    cost = rdr.GetDouble("cost");
                    DBConnection.closeConnection();
                    return cost;

                }

            }
            DBConnection.closeConnection();
            return cost;

        }

        /// <summary>
        /// Records one payment against the order under the current shift; the order's status is not
        /// changed here. The amount is written with the invariant culture, so 12.5 is sent as 12.5
        /// whatever the machine's locale. True only means the insert command ran.
        /// </summary>
        public Boolean collect(int order_id, double collect)
        {
            if (DBConnection.executeCommand("insert into " +
                    "pay_later_invoice_collect" +
                    " (order_id,cost,shift_id) values" +
                    " ('" + order_id.ToString() + "','" + collect.ToString(CultureInfo.InvariantCulture) + "' , '" + UserSession.shiftId.ToString() + "'); ") != null)
            {
                DBConnection.closeConnection();
                return true;
            }

            DBConnection.closeConnection();
            return false;
        }

    }
}
