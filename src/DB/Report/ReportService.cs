/*
 * Builds report data by running MySQL queries and mapping the rows into LogReport, Cart, Order,
 * ShiftModel, DeliveryOrder and SystemCount objects. Every method follows one pattern: it builds
 * an SQL string, passes it to the static DBConnection.executeCommand, and treats a null reader as
 * no data. It then reads the rows and calls DBConnection.closeConnection on both exit paths. The
 * class has no fields, so nothing is kept between calls. Results start from default objects or
 * empty lists, so when a query gives no reader the caller gets zeros or an empty list. Most shift
 * reports count only orders whose status equals Constants.ORDER_STATUS_FINISH.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PosFastFood.DB.Order;
using MySql.Data.MySqlClient;
using PosFastFood.Base;
using PosFastFood.DB.User;

namespace PosFastFood.DB.report
{
    /// <summary>
    /// One row of getLogs: a log id, its user id and name, the log's creation time as text, and the
    /// sub_total, shipping and total summed over the log's orders.
    /// </summary>
    class LogReport
    {
        public int logId;
        public int userId;
        public String name = "";
        public String created_at = "";
        public double sub_total = 0;
        public double shipping = 0;
        public double total = 0;

        public LogReport(int logId, int userId, string name, string created_at ,  double sub_total, double shipping, double total)
        {
            this.logId = logId;
            this.userId = userId;
            this.name = name;
            this.created_at = created_at; 
            this.sub_total = sub_total;
            this.shipping = shipping;
            this.total = total;
        }
    }

    class ReportService
    {
        /// <summary>
        /// Null becomes an empty string. Other text goes through MySqlHelper.EscapeString so it can
        /// sit inside the single-quoted literals built in this class; here it is applied only to
        /// the date and time strings.
        /// </summary>
        private static string escape(string value)
        {
            return value == null ? "" : MySqlHelper.EscapeString(value);
        }

        public List<LogReport> getLogs()
        {
            List<LogReport> logs = new List<LogReport>();
            // The inner joins drop logs with no orders and logs whose user row is missing. There
            // is no status filter, so the sums cover all of a log's orders. Only the newest 1000
            // logs by id are returned.
            MySqlDataReader mySqlDataReader = DBConnection.executeCommand("SELECT logs.id as log_id, logs.user_id as user_id,logs.created_at,users.name ,SUM(orders.sub_total) as sub_total,SUM(orders.shipping) as shipping,SUM(orders.total) as total from logs join orders on orders.log_id=logs.id JOIN users on users.id = logs.user_id GROUP By logs.user_id,logs.id,users.name ORDER BY log_id DESC limit 1000");
            if (mySqlDataReader != null)
            {
                while (mySqlDataReader.Read())
                {
                    logs.Add(new LogReport(mySqlDataReader.GetInt32("log_id"), mySqlDataReader.GetInt32("user_id"), mySqlDataReader.GetString("name"), mySqlDataReader.GetString("created_at"), mySqlDataReader.GetDouble("sub_total"), mySqlDataReader.GetDouble("shipping"), mySqlDataReader.GetDouble("total")));
                }                             
                DBConnection.closeConnection();
                return logs;
            }
            DBConnection.closeConnection();
            return logs;
        }

        public List<Cart> getShift(int shift_id)
        {
            List<Cart> products = new List<Cart>();
            // One line per product for the finished orders (status 3) of the shift. Profit is
            // sales minus wholesale cost, for example 3 sold at 10 with a cost of 6 gives 30 - 18
            // = 12. Each order's discount is shared out over its lines, so it counts once.
            string query = "SELECT orders.shift_id,order_products.product_id , order_products.notes , products.name , SUM(order_products.qty) as qty,SUM(orders.discount / (SELECT COUNT(*) FROM order_products line WHERE line.order_id = orders.id)) as discount ,SUM(order_products.product_price * order_products.qty) as product_price , SUM(order_products.product_price * order_products.qty) - SUM(order_products.product_wholesale_price * order_products.qty) as product_profit " +
                "FROM orders join order_products ON orders.id = order_products.order_id "+
                "JOIN products on order_products.product_id = products.id "+
                "WHERE shift_id ='"+ shift_id +"' AND orders.order_status = " + Constants.ORDER_STATUS_FINISH + "  GROUP by orders.shift_id,order_products.product_id";
            Console.WriteLine(query);
            MySqlDataReader mySqlDataReader = DBConnection.executeCommand(query);
            if(mySqlDataReader != null)
            {
                while (mySqlDataReader.Read())
                {
                    // The arguments go to Cart as product id, name, summed line price, discount
                    // share, summed qty, notes and profit. getLogDetails and getOrderProducts pass
                    // 0 for profit instead.
                    products.Add(new Cart(mySqlDataReader.GetInt32("product_id"), mySqlDataReader.GetString("name"), mySqlDataReader.GetDouble("product_price"), mySqlDataReader.GetDouble("discount"), mySqlDataReader.GetInt32("qty"), mySqlDataReader.GetString("notes"), mySqlDataReader.GetDouble("product_profit") ));
                }
                DBConnection.closeConnection();
                return products;
            }
            DBConnection.closeConnection();
            return products;
        }

        /// <summary>
        /// The returned Order only carries the shift's sums and counts. Any field whose column is
        /// NULL keeps the value the new Order started with.
        /// </summary>
        public PosFastFood.DB.Order.Order getShiftServiceTax(int shift_id)
        {
            PosFastFood.DB.Order.Order order = new PosFastFood.DB.Order.Order();
            // Order-type counts use SUM over boolean expressions, each adding 1 per matching row.
            // Loans are taken from the same shift as the orders. Every
            // aggregate is NULL when there are no finished orders, hence the IsDBNull checks
            // below.
            string cmd = "SELECT SUM(orders.tax) as tax,SUM(order_type = " + Constants.ORDER_TYPE_TABLE + "  AND order_status = " + Constants.ORDER_STATUS_FINISH + ") as tables_count , SUM(order_type = " + Constants.ORDER_TYPE_TAKE_AWAY + ") as takeway_count, SUM(order_type = " + Constants.ORDER_TYPE_DELIVERY + " AND order_status = " + Constants.ORDER_STATUS_FINISH + ") as delivery_count ,SUM(orders.service) as service, SUM(orders.shipping) as shipping, SUM(orders.discount) as discount , (SELECT SUM(worker_loans.cost) as loans FROM worker_loans WHERE shift_id = '"+ shift_id + "' and type = '"+Constants.LOAN_TYPE+"' and worker_loans.collected = 0) as loans FROM orders where shift_id = '"+ shift_id + "' and orders.order_status = '"+ Constants.ORDER_STATUS_FINISH+"'  ";
            Console.WriteLine(cmd);
            MySqlDataReader mySqlDataReader = DBConnection.executeCommand(cmd);
            if (mySqlDataReader != null)
            {
                // Because the query has aggregates and no GROUP BY, it yields exactly one row even
                // when nothing matches. The loans subquery does not depend on the orders filter,
                // so loans can hold a value while the order sums are NULL.
                if(mySqlDataReader.Read())
                {
                    if(!mySqlDataReader.IsDBNull(mySqlDataReader.GetOrdinal("tax")))
                        order.tax = mySqlDataReader.GetDouble("tax");

                    if (!mySqlDataReader.IsDBNull(mySqlDataReader.GetOrdinal("service")))
                        order.service = mySqlDataReader.GetDouble("service");

                    if (!mySqlDataReader.IsDBNull(mySqlDataReader.GetOrdinal("shipping")))
                        order.shipping = mySqlDataReader.GetInt32("shipping");

                    if (!mySqlDataReader.IsDBNull(mySqlDataReader.GetOrdinal("discount")))
                        order.discount = mySqlDataReader.GetDouble("discount");

                    if (!mySqlDataReader.IsDBNull(mySqlDataReader.GetOrdinal("loans")))
                        order.loans = mySqlDataReader.GetDouble("loans");

                    // The takeway_count SUM has no status test, but the outer WHERE already keeps
                    // only finished orders, so all three counts cover finished orders. For
                    // example, 2 finished table orders, 1 finished take-away order and a canceled
                    // delivery give counts of 2, 1 and 0.
                    if(!mySqlDataReader.IsDBNull(mySqlDataReader.GetOrdinal("takeway_count")))
                        order.order_takeway_count = mySqlDataReader.GetInt32("takeway_count");

                    if (!mySqlDataReader.IsDBNull(mySqlDataReader.GetOrdinal("tables_count")))
                        order.order_tables_count = mySqlDataReader.GetInt32("tables_count");

                    if (!mySqlDataReader.IsDBNull(mySqlDataReader.GetOrdinal("delivery_count")))
                        order.order_delivery_count = mySqlDataReader.GetInt32("delivery_count");

                    DBConnection.closeConnection();
                    return order;
                }
            }
            DBConnection.closeConnection();
            return order;
        }

        public PosFastFood.DB.Order.Order getOrdersTotal(int shift_id)
        {
            PosFastFood.DB.Order.Order order = new PosFastFood.DB.Order.Order();
            // Each per-type total is a separate subquery. The outer FROM with LIMIT 1 only
            // produces a row when the shift has at least one finished order; otherwise Read fails
            // and every total stays 0.
            string cmd = "SELECT (SELECT SUM(total) as takeway_total FROM orders WHERE order_status = '"+ Constants.ORDER_STATUS_FINISH + "' AND order_type = '"+Constants.ORDER_TYPE_TAKE_AWAY+"'  AND shift_id = '"+ shift_id + "') AS takeway , " +
                "(SELECT SUM(total) as delivery_total FROM orders WHERE order_status = '"+ Constants.ORDER_STATUS_FINISH + "' AND order_type = '" + Constants.ORDER_TYPE_DELIVERY + "'  AND shift_id = '" + shift_id + "') AS delivery,"+
                "(SELECT SUM(total) as tables_total FROM orders WHERE order_status = '" + Constants.ORDER_STATUS_FINISH + "' AND order_type = '" + Constants.ORDER_TYPE_TABLE + "' AND shift_id = '" + shift_id + "') AS tables FROM orders WHERE shift_id = '" + shift_id + "' and order_status = '"+Constants.ORDER_STATUS_FINISH+"' LIMIT 1; ";
            Console.WriteLine(cmd);
            MySqlDataReader mySqlDataReader = DBConnection.executeCommand(cmd);
            if(mySqlDataReader != null)
            {
                if(mySqlDataReader.Read())
                {
                    // Each subquery is NULL for a type with no finished orders. For example,
                    // take-away sales of 120 and no deliveries set order_takeway_total to 120 and
                    // leave order_delivery_total at 0.
                    if (!mySqlDataReader.IsDBNull(mySqlDataReader.GetOrdinal("takeway")))
                        order.order_takeway_total = mySqlDataReader.GetDouble("takeway");

                    if (!mySqlDataReader.IsDBNull(mySqlDataReader.GetOrdinal("delivery")))
                        order.order_delivery_total = mySqlDataReader.GetDouble("delivery");

                    if (!mySqlDataReader.IsDBNull(mySqlDataReader.GetOrdinal("tables")))
                        order.order_tables_total = mySqlDataReader.GetDouble("tables");

                    DBConnection.closeConnection();
                    return order;
                }
            }
            DBConnection.closeConnection();
            return order;
        }

        /// <summary>
        /// Returns per-product totals over every order in the log, of any status, with profit
        /// passed as 0. Example of the discount share: an order with discount 6 and 2 lines adds 3
        /// to each of its two products.
        /// </summary>
        public List<Cart> getLogDetails(int logId)
        {
            List<Cart> products = new List<Cart>();
            MySqlDataReader mySqlDataReader = DBConnection.executeCommand("SELECT orders.log_id,order_products.product_id, order_products.notes ,products.name,SUM(order_products.qty) as qty ,SUM(order_products.product_price * order_products.qty) as product_price , SUM(orders.discount / (SELECT COUNT(*) FROM order_products line WHERE line.order_id = orders.id)) as discount FROM orders join order_products ON orders.id = order_products.order_id JOIN products on order_products.product_id = products.id WHERE log_id = '" + logId +"' GROUP by orders.log_id,order_products.product_id");
            if (mySqlDataReader != null)
            {
                while (mySqlDataReader.Read())
                {
                    products.Add(new Cart(mySqlDataReader.GetInt32("product_id"), mySqlDataReader.GetString("name"), mySqlDataReader.GetDouble("product_price"), mySqlDataReader.GetDouble("discount"), mySqlDataReader.GetInt32("qty"), mySqlDataReader.GetString("notes"),0));
                }
                DBConnection.closeConnection();
                return products;
            }
            DBConnection.closeConnection();
            return products;
        }

        public List<Cart> getOrderProducts(int orderId)
        {
            List<Cart> products = new List<Cart>();
            // Grouping by product merges repeated lines of the same product in this order. For
            // example, lines of qty 1 and qty 2 at price 5 give qty 3 and product_price 5 + 10 =
            // 15.
            MySqlDataReader mySqlDataReader = DBConnection.executeCommand("SELECT orders.id , order_products.product_id  , order_products.notes ,products.name,SUM(order_products.qty) as qty ,SUM(order_products.product_price * order_products.qty) as product_price , SUM(orders.discount / (SELECT COUNT(*) FROM order_products line WHERE line.order_id = orders.id)) as discount FROM orders join order_products ON orders.id = order_products.order_id JOIN products on order_products.product_id = products.id WHERE orders.id = '" + orderId + "' GROUP by orders.id,order_products.product_id");
            if (mySqlDataReader != null)
            {
                while (mySqlDataReader.Read())
                {
                    products.Add(new Cart(mySqlDataReader.GetInt32("product_id"), mySqlDataReader.GetString("name"), mySqlDataReader.GetDouble("product_price"), mySqlDataReader.GetDouble("discount"), mySqlDataReader.GetInt32("qty"), mySqlDataReader.GetString("notes"),0));
                }
                DBConnection.closeConnection();
                return products;
            }
            DBConnection.closeConnection();
            return products;
        }

        public List<PosFastFood.DB.Shift.ShiftModel> getShifts()
        {
            List<PosFastFood.DB.Shift.ShiftModel> shifts = new List<PosFastFood.DB.Shift.ShiftModel>();
            // Returns the newest 100 shifts with the opening user's name. The join condition sits
            // in WHERE, so shifts without a matching user are dropped.
            MySqlDataReader mySqlDataReader = DBConnection.executeCommand("select shifts.id , shifts.user_id , DATE_FORMAT(shifts.created_at, '%Y-%m-%d') AS 'created_at' , users.name as username from shifts join users where shifts.user_id = users.id order by shifts.id desc limit 100;");
            if(mySqlDataReader != null)
            {
                while (mySqlDataReader.Read())
                {
                    PosFastFood.DB.Shift.ShiftModel shiftModel = new PosFastFood.DB.Shift.ShiftModel(mySqlDataReader.GetInt32("id"), mySqlDataReader.GetInt32("user_id"), mySqlDataReader.GetString("username"));
                    // date receives created_at formatted as year-month-day; the model's own
                    // created_at field stays empty here.
                    shiftModel.date = mySqlDataReader.GetString("created_at");
                    shifts.Add(shiftModel);
                }
                DBConnection.closeConnection();
                return shifts;
            }
            DBConnection.closeConnection();
            return shifts;
        }



        /// <summary>
        /// Builds a sales report over every order that is not canceled. An empty startDate or
        /// endDate means no bound on that side, and shiftId -1 or category_id -1 means no filter of
        /// that kind. A time is used only together with its date.
        /// </summary>
        public List<Cart> getShiftOrderProducts(String startDate , String startTime , String endDate , String endTime , int shiftId , int category_id)
        {
            List<Cart> products = new List<Cart>();
            // The trailing AND is followed by the date and shift filters, or by TRUE when there
            // are none, so "AND products..." can still follow.
            String mySql = "SELECT orders.id,orders.shift_id,orders.created_at,order_products.product_id , order_products.notes , products.name,SUM(order_products.qty) as qty ,SUM(order_products.product_price * order_products.qty) as product_price, SUM(orders.discount / (SELECT COUNT(*) FROM order_products line WHERE line.order_id = orders.id)) as discount ,  SUM(order_products.product_price * order_products.qty) - SUM(order_products.product_wholesale_price * order_products.qty) as product_profit FROM orders join order_products ON orders.id = order_products.order_id JOIN products on order_products.product_id = products.id where orders.order_status != '"+ Constants.ORDER_STATUS_CANCEL +"' AND ";

            if (startDate != "")
            {
                mySql += "orders.created_at >= '" + escape(startDate) + "' ";
                if(startTime != "")
                {
                    // At this point the string ends with the closing quote and a space, so Count()
                    // - 2 is the index of that quote. Inserting there turns 'D' into 'D T', which
                    // puts the time inside the same literal as the date.
                    mySql = mySql.Insert(mySql.Count() - 2, " "+escape(startTime));
                }
            }
            if (endDate != "")
            {
                if (startDate != "")
                    mySql += " AND ";
                mySql += "orders.created_at <= '" + escape(endDate) + "' ";
                if (endTime != "")
                {
                    mySql = mySql.Insert(mySql.Count() - 2, " "+escape(endTime));
                }
            }
            // A date filter followed by a shift filter needs AND between them. Without a date, the
            // shift condition follows the base query's trailing AND directly.
            if(startDate != "" || endDate != "")
            {
                if(shiftId != -1)
                {
                    mySql += " AND ";
                }
            }

            if (shiftId != -1)
            {
                mySql += " orders.shift_id = '" + shiftId + "' ";
            }
            if (startDate == "" && endDate == "" && shiftId == -1)
            {
                mySql += "TRUE ";
            }
            if(category_id != -1)
            {
                mySql += " AND products.category_id = '"+ category_id +"' ";
            }

            // Rows are grouped by product alone. A product sold in several orders or shifts within
            // the filter therefore appears once, with summed qty, price, discount share and
            // profit.
            mySql += "GROUP by order_products.product_id";
                
            Console.WriteLine("report>>"+mySql);
            MySqlDataReader mySqlDataReader = DBConnection.executeCommand(mySql);
            if (mySqlDataReader != null)
            {
                while (mySqlDataReader.Read())
                {

                    products.Add(new Cart(mySqlDataReader.GetInt32("product_id"), mySqlDataReader.GetString("name"), mySqlDataReader.GetDouble("product_price"), mySqlDataReader.GetDouble("discount"), mySqlDataReader.GetInt32("qty") , mySqlDataReader.GetString("notes") , mySqlDataReader.GetDouble("product_profit")));
                }
                DBConnection.closeConnection();
                return products;
            }
            DBConnection.closeConnection();
            return products;
        }

        public List<DeliveryOrder> getShiftDeliveryOrders(int shiftId)
        {
            List<DeliveryOrder> deliveryOrders = new List<DeliveryOrder>();
            // Filtering on orders columns in WHERE turns the LEFT JOIN into an inner join, so
            // couriers with no orders are absent.
            String cmd = "SELECT users.name, users.id , SUM(orders.shipping) as shipping , COUNT(orders.id) as orders_count from users LEFT JOIN orders ON users.id = orders.delivery_id WHERE orders.shift_id = '"+ shiftId +"' and users.type = '"+Constants.USER_TYPE_DELIVERY+"' and orders.order_status = " + Constants.ORDER_STATUS_FINISH + " GROUP BY users.name";
            Console.WriteLine(cmd);
            MySqlDataReader mySqlDataReader = DBConnection.executeCommand(cmd);
            if(mySqlDataReader != null)
            {
                while (mySqlDataReader.Read())
                {
                    // Each courier with finished orders in the shift yields one DeliveryOrder: id,
                    // name, the number of orders and the summed shipping, read as an integer.
                    deliveryOrders.Add(new DeliveryOrder(mySqlDataReader.GetInt32("id"), mySqlDataReader.GetString("name") , mySqlDataReader.GetInt32("orders_count") , mySqlDataReader.GetInt32("shipping")));
                }
                DBConnection.closeConnection();
                return deliveryOrders;
            }
            DBConnection.closeConnection();
            return deliveryOrders;
        }

        public PosFastFood.DB.Report.SystemCount getSystemCount()
        {
            PosFastFood.DB.Report.SystemCount systemCount = new PosFastFood.DB.Report.SystemCount();
            // Only active products of store type 2 with positive stock count toward the totals.
            // SUM over no rows gives NULL, which leaves both totals at 0.
            MySqlDataReader mySqlDataReader = DBConnection.executeCommand("SELECT SUM(products.price * products.qty) as products_price , SUM(products.Wholesale_price * products.qty) as products_wholesale_price FROM products WHERE products.product_store_type = " + Constants.PRODUCT_STORE_QTY + " AND products.qty > 0 AND active = 1;");
            if(mySqlDataReader != null)
            {
                if(mySqlDataReader.Read())
                {
                    // Both sums cover the same rows, and only products_price is tested for NULL
                    // before both are read. For example, a product with qty 4, price 10 and
                    // wholesale price 7 adds 40 and 28.
                    if (!mySqlDataReader.IsDBNull(mySqlDataReader.GetOrdinal("products_price")))
                    {
                        systemCount.products_price = mySqlDataReader.GetDouble("products_price");
                        systemCount.products_wholesale_price = mySqlDataReader.GetDouble("products_wholesale_price");
                    }
                    DBConnection.closeConnection();
                    return systemCount;
                }
            }
            DBConnection.closeConnection();
            return systemCount;
        }

        public PosFastFood.DB.Shift.ShiftModel getCurrentShift()
        {
            PosFastFood.DB.Shift.ShiftModel shiftModel = new PosFastFood.DB.Shift.ShiftModel();
            // This reads the newest shift by id.
            MySqlDataReader mySqlDataReader = DBConnection.executeCommand("select * , DATE_FORMAT(shifts.created_at, '%d/%m/%Y %h:%i:%s %p') AS 'date' from shifts order by id desc limit 1; ");
            // Only created_at and date are set, so shiftId, userId and name keep the empty
            // constructor's defaults. date is formatted as day/month/year with a 12-hour clock and
            // AM/PM. With no shifts, the model comes back with empty strings.
            if (mySqlDataReader != null && mySqlDataReader.Read())
            {
                shiftModel.created_at = mySqlDataReader.GetString("created_at");
                shiftModel.date = mySqlDataReader.GetString("date");
                DBConnection.closeConnection();
                return shiftModel;
            }
            DBConnection.closeConnection();
            return shiftModel;
        }

        /// <summary>
        /// Sums product_price over the shift's returns rows as stored, with no qty factor. The
        /// result is 0 when there are no rows or no reader.
        /// </summary>
        public double getProductReturns(int shift_id)
        {
            double product_returns = 0;
            String cmd = "SELECT SUM(returns.product_price) as product_returns FROM returns WHERE shift_id = '"+ shift_id +"'; ";
            Console.WriteLine("===>"+cmd);
            MySqlDataReader mySqlDataReader = DBConnection.executeCommand(cmd);
            if(mySqlDataReader != null)
            {
                if(mySqlDataReader.Read())
                {
                    if (!mySqlDataReader.IsDBNull(mySqlDataReader.GetOrdinal("product_returns")))
                    {
                        product_returns = mySqlDataReader.GetDouble("product_returns");

                    }

                    DBConnection.closeConnection();
                    return product_returns;
                }
            }
            DBConnection.closeConnection();
            return product_returns;
        }
    }
}
