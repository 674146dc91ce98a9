/*
 * Manages dining tables and the order lines attached to them in MySQL. Tables are listed only
 * while active, and deleteTable sets active to 0 instead of removing the row. Order lines live in
 * order_products with both order_id and table_id, and their row id travels in Cart.cartId so
 * updateCartWithDeleted can change or remove single lines. Methods build one SQL string, often
 * several statements joined by semicolons, run it through DBConnection.executeCommand and treat a
 * non-null reader as success. Text passes through escape, and prices are written with the
 * invariant culture, so 12.5 is sent as 12.5 under any locale.
 */
using MySql.Data.MySqlClient;
using PosFastFood.Base;
using PosFastFood.DB.Order;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace PosFastFood.DB.Table
{
    class TableService
    {
        /// <summary>
        /// Null becomes an empty string; other values are escaped for use inside single-quoted SQL
        /// literals.
        /// </summary>
        private static string escape(string value)
        {
            return value == null ? "" : MySqlHelper.EscapeString(value);
        }

        public List<TableData> getTables()
        {
            List<TableData> tables = new List<TableData>();
            // Rows with active = 0, as set by deleteTable, are left out.
            MySqlDataReader mySqlDataReader = DBConnection.executeCommand("select * from tables where active = 1");
            if (mySqlDataReader != null)
            {
                while (mySqlDataReader.Read())
                {
                    tables.Add(new TableData(mySqlDataReader.GetInt32("id"), mySqlDataReader.GetString("name"), mySqlDataReader.GetInt32("status")));
                }
                DBConnection.closeConnection();
                return tables;
            }
            DBConnection.closeConnection();
            return tables;
        }

        public TableData addTable(string name)
        {
            // The new row is read back by its own insert id.
            MySqlDataReader mySqlDataReader = DBConnection.executeCommand("insert into tables (name) values ('"+escape(name)+ "'); select * from tables where id = LAST_INSERT_ID();");
            if (mySqlDataReader != null && mySqlDataReader.Read())
            {
                TableData table = new TableData(mySqlDataReader.GetInt32("id"), mySqlDataReader.GetString("name"), mySqlDataReader.GetInt32("status"));
                DBConnection.closeConnection();
                return table;
            }
            DBConnection.closeConnection();
            // An id of -1 marks a failed insert or a failed read-back.
            return new TableData(-1, "" , 0);
        }

        public TableData updateTable(int id , string name)
        {
            // Returns the row as it reads after the update. The result has id -1 when no row comes
            // back, for example for an id that has no table.
            MySqlDataReader mySqlDataReader = DBConnection.executeCommand("Update tables set `name` = '"+escape(name)+"' where id = '"+id+"'; select * from tables where id = '" + id + "' ");
            if (mySqlDataReader != null)
            {
                while (mySqlDataReader.Read())
                {
                    TableData tableData = new TableData(mySqlDataReader.GetInt32("id"), mySqlDataReader.GetString("name"), mySqlDataReader.GetInt32("status"));
                    DBConnection.closeConnection();
                    return tableData;
                }    
            }
            DBConnection.closeConnection();
            return new TableData(-1, "", 0);
        }

        /// <summary>
        /// This status overload returns true whenever a reader comes back, even when no row has
        /// that id.
        /// </summary>
        public bool updateTable(int tableId, int status )
        {
            MySqlDataReader mySqlDataReader = DBConnection.executeCommand("Update tables set `status` = '" + status + "' where id = '" + tableId + "';");
            if (mySqlDataReader != null)
            {
                DBConnection.closeConnection();
                return true;
            }
            DBConnection.closeConnection();
            return false;
        }

        public bool deleteTable(int id)
        {
            // Soft delete: the row and any orders pointing at it remain; the table only disappears
            // from getTables.
            MySqlDataReader mySqlDataReader = DBConnection.executeCommand("Update tables set active = 0 where id = '" + id + "'; ");
            if (mySqlDataReader != null)
            {
                DBConnection.closeConnection();
                return true;
            }
            DBConnection.closeConnection();
            return false;
        }

        public List<Cart> getTableOrder(int tableId)
        {
            List<Cart> carts = new List<Cart>();
            // Fetches the lines of orders on this table that are still at ORDER_STATUS_CREATE, one
            // Cart per order_products row. Each Cart gets the whole order discount rather than a
            // share, and profit 0.
            string cmd = "select orders.order_status,order_products.id as cartId,orders.shift_order_no,orders.id,orders.discount,orders.table_id,order_products.order_id,order_products.notes,order_products.created_at,order_products.product_price,order_products.product_id,order_products.qty,products.name from order_products "+
                "join products on products.id = order_products.product_id "+
                "join orders on orders.id = order_products.order_id "+
                "where orders.table_id = "+ tableId +" AND orders.order_status = " + Constants.ORDER_STATUS_CREATE + ";";

            MySqlDataReader mySqlDataReader = DBConnection.executeCommand(cmd);
            Console.WriteLine(cmd);
            if (mySqlDataReader != null)
            {
                while (mySqlDataReader.Read())
                {

                    Cart cart = new Cart(mySqlDataReader.GetInt32("product_id"), mySqlDataReader.GetString("name"), mySqlDataReader.GetDouble("product_price"), mySqlDataReader.GetDouble("discount"), mySqlDataReader.GetInt32("qty"),mySqlDataReader.GetString("notes"),0);
                    cart.createdAt = mySqlDataReader.GetString("created_at");
                    cart.orderId = mySqlDataReader.GetInt32("order_id");
                    cart.shiftOrderNo = mySqlDataReader.GetInt32("shift_order_no");
                    // cartId is the order_products row id, which updateCartWithDeleted uses to
                    // target this exact line.
                    cart.cartId = mySqlDataReader.GetInt32("cartId");
                    carts.Add(cart);
                }
                DBConnection.closeConnection();
                return carts;
            }
            DBConnection.closeConnection();
            return carts;
        }

        public bool updateTableOrder(int orderId , int tableId , List<Cart> carts)
        {
            // An empty list returns false without running anything, so the order's existing lines
            // stay untouched.
            if (carts.Count > 0)
            {
                // The order's lines are replaced wholesale: all of them are deleted, then the list
                // is re-inserted with its notes.
                string cmd = "delete from order_products where order_id = '"+orderId+"'; insert into order_products (order_id,product_id,qty,product_price,table_id,notes) values " +
                        "('" + orderId + "','" + carts[0].productId + "','" + carts[0].qty + "','" + carts[0].price.ToString(CultureInfo.InvariantCulture) + "','"+ tableId +"','" + escape(carts[0].notes) + "')";
                // The first row is written without a leading comma so each later row can be
                // appended as ",(...)".
                foreach (Cart s in carts.Skip(1))
                {
                    cmd += ",('" + orderId + "','" + s.productId + "','" + s.qty + "','" + s.price.ToString(CultureInfo.InvariantCulture) + "','" + tableId + "','" + escape(s.notes) + "')";
                }
                cmd += ";";
                Console.WriteLine(cmd);
                if (DBConnection.executeCommand(cmd) != null)
                {
                    DBConnection.closeConnection();
                    return true;
                }
                DBConnection.closeConnection();
                return false;
            }
            return false;
        }

        public bool createTableOrder(int orderId, int tableId, List<Cart> carts)
        {
            // The result is false when the list is empty or the insert fails.
            if (carts.Count > 0)
            {
                // Lines are added to whatever the order already has; unlike updateTableOrder,
                // nothing is deleted first.
                string cmd = "insert into order_products (order_id,product_id,qty,product_price,table_id,notes) values " +
                        "('" + orderId + "','" + carts[0].productId + "','" + carts[0].qty + "','" + carts[0].price.ToString(CultureInfo.InvariantCulture) + "','" + tableId + "','"+ escape(carts[0].notes) +"')";
                foreach (Cart s in carts.Skip(1))
                {
                    cmd += ",('" + orderId + "','" + s.productId + "','" + s.qty + "','" + s.price.ToString(CultureInfo.InvariantCulture) + "','" + tableId + "','" + escape(s.notes) + "')";
                }
                cmd += ";";
                if (DBConnection.executeCommand(cmd) != null)
                {
                    DBConnection.closeConnection();
                    return true;
                }
                DBConnection.closeConnection();
            }
            return false;
        }

        /// <summary>
        /// Each entry in carts lowers the stored qty by the given amount, for example a stored qty
        /// of 5 minus 2 leaves 3. Each entry in deletedCart removes its row. False when the batch
        /// fails.
        /// </summary>
        public bool updateCartWithDeleted(List<Cart> carts , List<Cart> deletedCart)
        {
            // When both lists are empty, no command runs and the result is true.
            if (carts.Count > 0 || deletedCart.Count > 0)
            {
                string cmd = "";
                foreach (Cart s in carts)
                {
                    cmd += "UPDATE `order_products` SET qty = qty - '" + s.qty + "' where id = '"+ s.cartId +"'; ";
                }
                foreach (Cart s in deletedCart)
                {
                    cmd += "DELETE FROM `order_products` where id = '" + s.cartId + "'; ";
                }
                Console.WriteLine("subtract=>"+cmd);
                if (DBConnection.executeCommand(cmd) != null)
                {
                    DBConnection.closeConnection();
                    return true;
                }
                DBConnection.closeConnection();
                return false;
            }
            return true;
        }

        /// <summary>
        /// This moves one order to another table in four steps. The order's table is changed, then
        /// its lines' table, then the source table is set open, unless other open orders are still
        /// on it, and the target busy.
        /// </summary>
        public bool transportTable(int table_from_id , int table_to_id , int order_id )
        {
            // The statements run in this order for a reason. orders.table_id changes first, so the
            // NOT EXISTS check on the source table no longer sees the moved order, and the source
            // table is opened when that order was its only open one.
            string cmd = ""+
                "update orders set table_id = '" + table_to_id + "' where id = '" + order_id + "'; " +
                "update order_products set table_id = '"+ table_to_id +"' where table_id = '"+ table_from_id +"' and order_id = '"+ order_id +"'; " +
                "update tables set status = '" + Constants.TABLE_STATUS_OPEN + "' where id = '" + table_from_id + "' and not exists (select id from orders where table_id = '" + table_from_id + "' and order_status = '" + Constants.ORDER_STATUS_CREATE + "'); " +
                "update tables set status = '"+ Constants.TABLE_STATUS_BUSY +"' where id = '"+ table_to_id +"'; "+
                "";
            Console.WriteLine(cmd);
            if (DBConnection.executeCommand(cmd) != null)
            {
                DBConnection.closeConnection();
                return true;
            }
            return false;
        }



    }
}
