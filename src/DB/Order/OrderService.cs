/*
 * Stores and reads orders and their lines across the orders, order_products, products, customers,
 * users and pay_later_invoice_collect tables. saveOrder drives a new sale: createOrder inserts the
 * header and reads its id and shift_order_no back into the same Order, createOrderProducts then
 * inserts every line under that id, and stock is reduced last. Other methods rewrite header
 * fields, finish or cancel orders, put stock back, move open orders to the next shift and load
 * order lists for display. Each one builds its SQL by concatenation, runs it through
 * DBConnection.executeCommand, treats a null reader as failure and closes the connection before
 * returning.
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
    class OrderService
    {

        /// <summary>
        /// Inserts the order and reads back the row it inserted to obtain its id and per-shift number.
        /// </summary>
        public Order createOrder(Order order)
        {
            // shift_order_no is computed inside the statement as the count of orders already in
            // the current shift plus one, so with 7 orders in the shift the new one gets 8. The
            // count sits inside the derived table t because MySQL rejects a subquery that reads
            // the table an INSERT writes to unless it is wrapped this way. A null customer_id or
            // tableId concatenates as an empty string, so '' is sent for that column.
            String query = "insert into orders " +
                "(order_type,delivery_id,discount,sub_total,shipping,service,tax,total,order_status," +
                "user_id,log_id,shift_id,customer_id,table_id,shift_order_no) values ('" + order.order_type + "','" + order.delivery_id + "','" + order.discount.ToString(CultureInfo.InvariantCulture) + "','" + order.sub_total.ToString(CultureInfo.InvariantCulture) + "','" + order.shipping + "','" + order.service.ToString(CultureInfo.InvariantCulture) + "','" + order.tax.ToString(CultureInfo.InvariantCulture) + "','" + order.total.ToString(CultureInfo.InvariantCulture) + "','" + order.order_status + "','" + UserSession.id + "','" + UserSession.logId + "','" + UserSession.shiftId + "','" + order.customer_id + "','" + order.tableId + "', (SELECT counter + 1 FROM (SELECT COUNT(orders.id) counter FROM orders WHERE shift_id = '" + UserSession.shiftId + "') t) ); select * from orders where id = LAST_INSERT_ID()";
            Console.WriteLine("=================>" + query);

            MySqlDataReader rdr = DBConnection.executeCommand(query);
            // Only id and shift_order_no are taken from the read-back row; every other field stays
            // as passed in.
            if (rdr != null && rdr.Read())
            {
                order.id = rdr.GetInt32("id");
                order.shift_order_no = rdr.GetInt32("shift_order_no");
                DBConnection.closeConnection();
                return order;

            }

            // When the command fails or no row comes back, the order keeps id -1 and is returned.
            DBConnection.closeConnection();
            return order;
        }

        /// <summary>
        /// Saves the order with its lines and takes the sold quantities off the stock when the
        /// store is on; false when the order or its lines were not saved.
        /// </summary>
        public Boolean saveOrder(Order order)
        {
            // Order matters here. createOrder sets order.id, which createOrderProducts then uses,
            // and the || stops before inserting lines when the header insert failed. When only the
            // lines fail, false is returned and the orders row already inserted stays in place.
            if (createOrder(order).id < 0 || !createOrderProducts(order.id, order.carts))
            {
                return false;
            }
            // Stock is taken only after both inserts succeeded.
            if (UserSession.isAllowStore())
            {
                new ProductService().takeFromStore(order.carts);
            }
            return true;
        }

        /// <summary>
        /// Rewrites the type, delivery, amounts, status and customer of row orderId, which may
        /// differ from order.id. Discount, table, shift and shift_order_no are not touched;
        /// discount has its own updateDiscount. True means the command ran, even if no row matched.
        /// </summary>
        public Boolean updateOrder(int orderId, Order order)
        {

            String query = "Update orders set " +
                "order_type = '" + order.order_type + "' , delivery_id  = '" + order.delivery_id + "' , " +
                "sub_total  = '" + order.sub_total.ToString(CultureInfo.InvariantCulture) + "' , shipping  = '" + order.shipping + "' , " +
                "service  = '" + order.service.ToString(CultureInfo.InvariantCulture) + "' , tax  = '" + order.tax.ToString(CultureInfo.InvariantCulture) + "' , total  = '" + order.total.ToString(CultureInfo.InvariantCulture) + "' , " +
                "order_status  = '" + order.order_status + "' , customer_id  = '" + order.customer_id + "' where id = '" + orderId + "' ";

            Console.WriteLine("updateOrderQuery" + query);
            if (DBConnection.executeCommand(query) != null)
            {
                DBConnection.closeConnection();
                return true;
            }

            DBConnection.closeConnection();
            return false;

        }

        /// <summary>
        /// Changes only the discount column of one order.
        /// </summary>
        public Boolean updateDiscount(int orderId, double discount)
        {

            String query = "Update orders set " +
                "discount = '" + discount.ToString(CultureInfo.InvariantCulture) + "' where id = '" + orderId + "' ";

            Console.WriteLine("updateOrderQuery" + query);
            if (DBConnection.executeCommand(query) != null)
            {
                DBConnection.closeConnection();
                return true;
            }

            DBConnection.closeConnection();
            return false;

        }

        /// <summary>
        /// Builds one multi-row INSERT. The first cart forms the VALUES tuple, and each further
        /// cart from Skip(1) appends another, so three carts give three tuples in one command.
        /// Notes are escaped, and null notes become empty text; a cart's own discount is not
        /// stored. An empty list sends nothing and returns false without calling closeConnection.
        /// </summary>
        public Boolean createOrderProducts(int orderId, List<Cart> carts)
        {
            if (carts.Count > 0)
            {
                var query = "insert into order_products (order_id,product_id,qty,product_price,notes,product_wholesale_price) " +
                "values " +
                "('" + orderId + "','" + carts[0].productId + "','" + carts[0].qty + "','" + carts[0].price.ToString(CultureInfo.InvariantCulture) + "','" + MySqlHelper.EscapeString(carts[0].notes ?? "") + "' , '" + carts[0].wholeSalePrice.ToString(CultureInfo.InvariantCulture) + "' )";

                foreach (Cart item in carts.Skip(1))
                {
                    query += ",('" + orderId + "','" + item.productId + "','" + item.qty + "','" + item.price.ToString(CultureInfo.InvariantCulture) + "','" + MySqlHelper.EscapeString(item.notes ?? "") + "','" + item.wholeSalePrice.ToString(CultureInfo.InvariantCulture) + "')";
                }

                query += ";";

                if (DBConnection.executeCommand(query) != null)
                {
                    DBConnection.closeConnection();
                    return true;
                }
                else
                {
                    DBConnection.closeConnection();
                }
            }

            return false;
        }

        /// <summary>
        /// Puts the sold quantities back on stock without deleting the lines or changing the
        /// order's status. The lines are read and the connection closed before the single
        /// multi-statement update runs, so the reader is finished before the next command starts.
        /// </summary>
        public Boolean refundOrder(int orderId)
        {

            MySqlDataReader rdr = DBConnection.executeCommand("SELECT `product_id`,`qty` from `order_products` WHERE order_id = '" + orderId + "' ");
            if (rdr != null)
            {

                List<Cart> list = new List<Cart>();

                while (rdr.Read())
                {
                    // The Cart(int, int) constructor stores product_id in cartId, which is why the
                    // update below matches products.id against item.cartId. A line of product 4
                    // with qty 2 adds 2 to product 4.
                    Cart ord = new Cart(rdr.GetInt32("product_id"), rdr.GetInt32("qty"));
                    list.Add(ord);

                }

                DBConnection.closeConnection();

                String query = "";
                foreach (Cart item in list)
                {

                    // Unlike deleteOrder, this loop does not check isAllowStore or the product's
                    // store type.
                    query += "update products set `qty` = ( products.qty + '" + item.qty + "' ) where `id` = '" + item.cartId + "' ; ";
                }

                if (DBConnection.executeCommand(query) != null)
                {
                    DBConnection.closeConnection();
                    return true;
                }

            }

            DBConnection.closeConnection();
            return false;
        }

        /// <summary>
        /// Deletes every line of the order; stock and the order header are left unchanged.
        /// </summary>
        public Boolean removeOrderProducts(int orderId)
        {

            if (DBConnection.executeCommand("DELETE FROM `order_products` WHERE order_id = '" + orderId + "' ") != null)
            {
                DBConnection.closeConnection();
                return true;
            }

            DBConnection.closeConnection();
            return false;
        }

        /// <summary>
        /// The LEFT JOINs keep orders that have no customer, no collection or no delivery user.
        /// COALESCE then gives an empty delivery_name and a deposit of 0.
        /// </summary>
        public List<Order> getLastOrders(int limit, int table_id = -1)
        {

            List<Order> orders = new List<Order>();
            String query = "select " +
                "orders.*,customers.name as customer_name, COALESCE(users.name,'') as delivery_name ,customers.phone,customers.flat,customers.floor,customers.building,customers.id as customer_id,customers.street,customers.shipping,customers.area,customers.special_sign, COALESCE(pay_later_invoice_collect.cost,0) as deposit from orders " +
                "LEFT JOIN customers ON orders.customer_id = customers.id " +
                "LEFT JOIN pay_later_invoice_collect ON orders.id = pay_later_invoice_collect.order_id " +
                "LEFT JOIN users ON orders.delivery_id = users.id " +
                " ";

            // A table_id of 0 or less, such as the default -1, lists orders of all tables.
            if (table_id > 0)
            {
                query = query + " where table_id = '" + table_id + "' ";
            }
            query += " order by orders.id desc ";

            // Newest orders come first; a limit of 0 or less is replaced by a cap of 1000 rows.
            if (limit > 0)
            {
                query = query + "limit " + limit;
            }
            else
            {
                query += "limit 1000";
            }

            Console.WriteLine("=>=>" + query);

            MySqlDataReader rdr = DBConnection.executeCommand(query);
            if (rdr != null)
            {

                while (rdr.Read())
                {

                    Order ord;

                    // A non-zero customer_id picks the constructor that fills order.customer from
                    // the joined columns; otherwise the header constructor is used.
                    if (rdr.GetInt32("customer_id") != 0)
                    {
                        ord = new Order(rdr.GetInt32("id"),
                        rdr.GetString("customer_name"),
                        rdr.GetString("phone"),
                        rdr.GetInt32("customer_id"),
                        rdr.GetString("area"),
                        rdr.GetString("street"),
                        rdr.GetString("building"),
                        rdr.GetString("floor"),
                        rdr.GetString("flat"),
                        rdr.GetString("special_sign"),
                        rdr.GetDouble("sub_total"),
                        rdr.GetDouble("tax"),
                        rdr.GetInt32("shipping"),
                        rdr.GetDouble("total"));
                    }
                    else
                    {
                        ord = new Order(rdr.GetInt32("id"),
                        rdr.GetInt32("order_type"),
                        rdr.GetInt32("delivery_id"),
                        rdr.GetInt32("customer_id"),
                        rdr.GetDouble("sub_total"),
                        rdr.GetInt32("shipping"),
                        rdr.GetDouble("service"),
                        rdr.GetDouble("tax"),
                        rdr.GetDouble("total"),
                        rdr.GetInt32("user_id"),
                        rdr.GetInt32("log_id"),
                        rdr.GetInt32("order_status"));
                    }

                    // Both branches end here. The header fields are read again because the
                    // customer constructor leaves type, status, user, log and service unset. After
                    // these lines, both kinds of order carry the same header values.
                    ord.discount = rdr.GetDouble("discount");


                    ord.deposit = rdr.GetDouble("deposit");
                    ord.order_type = rdr.GetInt32("order_type");
                    ord.delivery_id = rdr.GetInt32("delivery_id");
                    ord.sub_total = rdr.GetDouble("sub_total");
                    ord.service = rdr.GetDouble("service");
                    ord.tax = rdr.GetDouble("tax");
                    ord.total = rdr.GetDouble("total");
                    ord.user_id = rdr.GetInt32("user_id");
                    ord.log_id = rdr.GetInt32("log_id");
                    ord.order_status = rdr.GetInt32("order_status");
                    ord.delivery_name = rdr.GetString("delivery_name");
                    // created_at is turned into display text by UtilsHelper.ToReadableFormat.
                    ord.date = UtilsHelper.ToReadableFormat(rdr.GetDateTime("created_at"));
                    ord.shift_order_no = rdr.GetInt32("shift_order_no");
                    orders.Add(ord);

                }

                DBConnection.closeConnection();
                return orders;

            }

            DBConnection.closeConnection();
            return orders;

        }

        /// <summary>
        /// Lists orders sent out for delivery and not yet finished, that is, delivery type with
        /// delivery status, newest first and with no row limit. The join condition sits in WHERE,
        /// so only orders with a matching customer appear.
        /// </summary>
        public List<Order> getDeliveryOrdersNotFinished()
        {

            List<Order> orders = new List<Order>();
            String query = "select " +
                "orders.*,customers.name as customer_name,customers.phone,customers.flat,customers.floor,customers.building,customers.id as customer_id,customers.street,customers.shipping,customers.area,customers.special_sign from orders " +
                "INNER JOIN customers where orders.order_type = " + Constants.ORDER_TYPE_DELIVERY + " and orders.order_status = '" + Constants.ORDER_STATUS_DELIVERY + "' and orders.customer_id = customers.id ";

            query += "order by id desc ";

            MySqlDataReader rdr = DBConnection.executeCommand(query);
            if (rdr != null)
            {

                while (rdr.Read())
                {

                    Order ord = new Order(rdr.GetInt32("id"),
                        rdr.GetString("customer_name"),
                        rdr.GetString("phone"),
                        rdr.GetInt32("customer_id"),
                        rdr.GetString("area"),
                        rdr.GetString("street"),
                        rdr.GetString("building"),
                        rdr.GetString("floor"),
                        rdr.GetString("flat"),
                        rdr.GetString("special_sign"),
                        rdr.GetDouble("sub_total"),
                        rdr.GetDouble("tax"),
                        rdr.GetInt32("shipping"),
                        rdr.GetDouble("total"));
                    // The customer constructor doesn't set these fields, so they are read here.
                    ord.shift_order_no = rdr.GetInt32("shift_order_no");
                    ord.date = UtilsHelper.ToReadableFormat(rdr.GetDateTime("created_at"));
                    ord.delivery_id = rdr.GetInt32("delivery_id");
                    ord.order_type = rdr.GetInt32("order_type");
                    orders.Add(ord);

                }

                DBConnection.closeConnection();
                return orders;

            }

            DBConnection.closeConnection();
            return orders;

        }

        /// <summary>
        /// Writes the amounts held in order and marks it finished in one update keyed on order.id;
        /// type, customer and delivery are left as stored.
        /// </summary>
        public Boolean updateOrderAndFinish(Order order)
        {

            if (DBConnection.executeCommand(
                "Update orders set " +
                "shipping = '" + order.shipping + "', sub_total = '" + order.sub_total.ToString(CultureInfo.InvariantCulture) + "', service = '" + order.service.ToString(CultureInfo.InvariantCulture) + "' , tax = '" + order.tax.ToString(CultureInfo.InvariantCulture) + "' , total = '" + order.total.ToString(CultureInfo.InvariantCulture) + "', order_status = '" + Constants.ORDER_STATUS_FINISH + "' " +
                "where id = '" + order.id + "' ") != null)
            {
                DBConnection.closeConnection();
                return true;
            }

            DBConnection.closeConnection();
            return false;
        }

        /// <summary>
        /// Changes only the status, leaving the amounts untouched.
        /// </summary>
        public Boolean finishOrder(int order_id)
        {

            if (DBConnection.executeCommand(
                "Update orders set " +
                "order_status = '" + Constants.ORDER_STATUS_FINISH + "' " +
                "where id = '" + order_id + "' ") != null)
            {
                DBConnection.closeConnection();
                return true;
            }

            DBConnection.closeConnection();
            return false;
        }

        /// <summary>
        /// Returns one Order with a Cart per line; each row joins the line with its product name
        /// and the order header. The header fields are overwritten on every row with the same
        /// values. When no line matches, the result is a blank Order with id -1 and no carts.
        /// product_price is read as text and parsed with double.Parse, which follows the current
        /// culture.
        /// </summary>
        public Order getOrderProducts(int orderId)
        {

            Order order = new Order();
            String query = "SELECT orders.customer_id,orders.shift_order_no,orders.order_type, orders.total, orders.sub_total, orders.shipping,orders.discount , orders.id ,orders.created_at as orderDate, order_products.* , products.name FROM `order_products` INNER JOIN products INNER JOIN orders WHERE order_id = '" + orderId + "' AND orders.id = '" + orderId + "' AND products.id = order_products.product_id";

            Console.WriteLine("=======>" + query);

            MySqlDataReader rdr = DBConnection.executeCommand(query);
            if (rdr != null)
            {

                while (rdr.Read())
                {
                    order.carts.Add(new Cart(rdr.GetInt32("product_id"),
                            rdr.GetString("name"),
                            double.Parse(rdr.GetString("product_price")),
                            rdr.GetDouble("discount"),
                            rdr.GetInt32("qty"),
                            rdr.GetString("notes"),
                            rdr.GetDouble("product_wholesale_price")));
                    order.id = orderId;
                    order.shift_order_no = rdr.GetInt32("shift_order_no");
                    order.sub_total = rdr.GetDouble("sub_total");
                    order.shipping = rdr.GetInt32("shipping");
                    order.discount = rdr.GetDouble("discount");
                    order.total = rdr.GetDouble("total");
                    order.date = rdr.GetString("orderDate");
                    order.customer_id = rdr.GetInt32("customer_id");
                    order.order_type = rdr.GetInt32("order_type");

                }

            }

            DBConnection.closeConnection();
            return order;

        }

        /// <summary>
        /// Returns the id of the newest order for the table, or -1 when the table has none or the
        /// command fails. Because of limit 1, the loop runs at most once.
        /// </summary>
        public int getOrderId(int table_id)
        {

            int id = -1;
            String query = "select id from orders where table_id = '" + table_id + "' order by id desc limit 1";



            MySqlDataReader rdr = DBConnection.executeCommand(query);
            if (rdr != null)
            {

                while (rdr.Read())
                {
                    id = rdr.GetInt32("id");
                }

                DBConnection.closeConnection();
                return id;

            }

            DBConnection.closeConnection();
            return id;
        }

        /// <summary>
        /// Reassigns only the delivery user of one order.
        /// </summary>
        public bool updateDelegate(int delivery_id, int orderId)
        {
            if (DBConnection.executeCommand("Update orders set " +
                "delivery_id = '" + delivery_id + "' where id = '" + orderId + "';  ") != null)
            {
                DBConnection.closeConnection();
                return true;
            }

            DBConnection.closeConnection();
            return false;
        }

        /// <summary>
        /// Moves orders still in created status from shift_id to shift_id + 1, for example from
        /// shift 12 to 13, without changing their shift_order_no.
        /// </summary>
        public bool deporationOrders(int shift_id)
        {

            String query = "Update orders set `shift_id` = '" + (shift_id + 1) + "' where shift_id = '" + shift_id + "' and order_status = '" + Constants.ORDER_STATUS_CREATE + "'; ";
            Console.WriteLine("=>>>>>>>>>" + query);

            if (DBConnection.executeCommand(query) != null)
            {
                DBConnection.closeConnection();
                return true;
            }

            DBConnection.closeConnection();
            return false;
        }

        public Boolean deleteOrder(int orderId, List<Cart> carts)
        {

            // The lines are deleted and the order is marked cancelled rather than removed, in the
            // same command as any stock updates.
            String query = "DELETE from order_products where order_id = '" + orderId + "'; UPDATE orders SET order_status = '" + Constants.ORDER_STATUS_CANCEL + "' where id = '" + orderId + "';  ";
            Console.WriteLine(query);

            // Stock is returned from the carts passed in, not from the stored lines, and only for
            // products whose product_store_type equals PRODUCT_STORE_QTY. Each update is appended
            // to the query, so all statements run in one call.
            if (UserSession.isAllowStore())
            {
                foreach (Cart item in carts)
                {
                    query += " update products set `qty` = `qty` + '" + item.qty + "' where id = '" + item.productId + "' and products.product_store_type = '" + Constants.PRODUCT_STORE_QTY + "'; ";
                }
            }

            if (DBConnection.executeCommand(query) != null)
            {
                DBConnection.closeConnection();
                return true;
            }

            DBConnection.closeConnection();
            return false;

        }
    }
}
