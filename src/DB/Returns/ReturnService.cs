/*
 * Records returned products for the current shift and reports them. addReturnModel writes one
 * returns row per cart entry and restocks products in the same command; getProductsReturns groups
 * those rows by product, so a product's returned quantity is its row count and its price is the
 * sum of the stored prices.
 */
using MySql.Data.MySqlClient;
using PosFastFood.Base;
using PosFastFood.DB.Order;
using PosFastFood.DB.Suppliers.InvoicePayment;
using PosFastFood.DB.User;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace PosFastFood.DB.Returns
{
    class ReturnService
    {
        /// <summary>
        /// An empty cart list sends nothing, ignores storeQty and returns false. Example: carts for
        /// product 5, product 5 and product 7 produce three value tuples, later reported as product
        /// 5 with quantity 2 and product 7 with quantity 1.
        /// </summary>
        public bool addReturnModel(List<Cart> carts , IDictionary<int , int> storeQty)
        {
            if(carts.Count > 0)
            {
                String cmd = "insert into returns (product_id,product_price,shift_id) values ( '" + carts[0].productId.ToString() + "','"+carts[0].price.ToString(CultureInfo.InvariantCulture)+"','"+UserSession.shiftId+ "' )";
                foreach (Cart cart in carts.Skip(1))
                {
                    cmd += ",('" + cart.productId.ToString() + "','" + cart.price.ToString(CultureInfo.InvariantCulture) + "','" + UserSession.shiftId + "')";
                }
                cmd += ";";
                // Each storeQty entry adds its value to the product's qty, but only where
                // product_store_type equals Constants.PRODUCT_STORE_QTY; other products keep their
                // stock.
                foreach(KeyValuePair<int , int > cart in storeQty){
                        cmd += " update products set `qty` = `qty` + '"+cart.Value.ToString()+"' where `id` = '"+cart.Key+"' and product_store_type = '" + Constants.PRODUCT_STORE_QTY.ToString()  + "'; ";
                }
                Console.WriteLine("==>" + cmd);
                // Inserts and stock updates go out as one command string; a null reader returns
                // false.
                if (DBConnection.executeCommand(cmd) != null)
                {
                    DBConnection.closeConnection();
                    return true;
                }
                DBConnection.closeConnection();
            }
            return false;
        }

        public List<Cart> getProductsReturns()
        {
            List<Cart> productReturns = new List<Cart>();
            string cmd = "SELECT returns.product_id , products.name , COUNT(returns.product_id) as qty , SUM(returns.product_price) as product_price FROM returns JOIN products ON returns.product_id = products.id WHERE returns.shift_id = '"+UserSession.shiftId+"' GROUP BY returns.product_id;";
            Console.WriteLine(cmd);
            MySqlDataReader r = DBConnection.executeCommand(cmd);
            if(r != null)
            {
                while (r.Read())
                {
                    // price is set below to the summed price of all returned rows for the product,
                    // not a unit price.
                    Cart cart = new Cart(r.GetInt32("product_id") ,r.GetInt32("qty") ) ;
                    cart.name = r.GetString("name");
                    cart.price = r.GetDouble("product_price");
                    productReturns.Add(cart);
                }
                DBConnection.closeConnection();
                return productReturns;
            }
            DBConnection.closeConnection();
            return productReturns;
        }
    }
}
