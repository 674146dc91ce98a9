/*
 * Reads and writes product rows through DBConnection, one statement per call, and closes the
 * thread's connection after each call so the next one starts clean. Success is judged only by
 * whether executeCommand returned a reader, because it gives null when the batch fails. Deleting
 * is soft: it clears the active flag, and getProductsQty returns only rows where that flag is 1.
 * takeFromStore runs one update per cart line and stops at the first failure, so earlier lines
 * stay taken off.
 */
using MySql.Data.MySqlClient;
using PosFastFood.Base;
using PosFastFood.DB.Model;
using PosFastFood.DB.Order;
using System.Collections.Generic;

namespace PosFastFood.DB
{
    internal class ProductService
    {
        /// <summary>
        /// Every active product with its stock quantity and barcode.
        /// </summary>
        public List<Product> getProductsQty()
        {
            List<Product> products = new List<Product>();
            var reader = DBConnection.executeCommand("select * from products where active = 1");
            // A failed query gives null here, which yields an empty list rather than an error.
            if (reader != null)
            {
                while (reader.Read())
                {
                    // is_parent is stored as an integer and becomes true only for the value 1.
                    products.Add(new Product(reader.GetInt32("id"), reader.GetString("name"), reader.GetDouble("price"),
                        reader.GetDouble("wholesale_price"), reader.GetString("description"), reader.GetInt32("category_id"),
                        reader.GetInt32("product_store_type"), reader.GetInt32("qty"), reader.GetInt32("parent_id"),
                        reader.GetInt32("is_parent") == 1, reader.GetString("barcode"), reader.GetString("expire_date")));
                }
            }
            // The reader is read to the end first, because closing the connection also ends the
            // reader.
            DBConnection.closeConnection();
            return products;
        }

        public bool updateProduct(int id, double price, double whole_sale_price, int qty)
        {
            var reader = DBConnection.executeCommand("update products set price = @price, wholesale_price = @wholesale_price, qty = @qty where id = @id",
                new MySqlParameter("@price", price), new MySqlParameter("@wholesale_price", whole_sale_price),
                new MySqlParameter("@qty", qty), new MySqlParameter("@id", id));
            // An update's reader carries no rows. It is only tested for null, and the connection
            // is already closed by then.
            DBConnection.closeConnection();
            return reader != null;
        }

        /// <summary>
        /// Takes the sold quantities off the stock of the products tracked by quantity.
        /// </summary>
        public bool takeFromStore(List<Cart> carts)
        {
            foreach (Cart cart in carts)
            {
                // Lines whose product is not tracked by quantity match no row. They change nothing
                // but still count as success. Example: qty 2 against a stock of 10 leaves 8.
                var reader = DBConnection.executeCommand("update products set qty = qty - @qty where id = @id and product_store_type = @type",
                    new MySqlParameter("@qty", cart.qty), new MySqlParameter("@id", cart.productId),
                    new MySqlParameter("@type", Constants.PRODUCT_STORE_QTY));
                DBConnection.closeConnection();
                if (reader == null)
                {
                    return false;
                }
            }
            return true;
        }

        private static MySqlParameter[] parameters(Product product)
        {
            return new MySqlParameter[] {
                new MySqlParameter("@name", product.name), new MySqlParameter("@price", product.price),
                new MySqlParameter("@wholesale_price", product.whole_sale_price), new MySqlParameter("@category_id", product.category_id),
                new MySqlParameter("@product_store_type", product.productStoreType), new MySqlParameter("@qty", product.qty),
                new MySqlParameter("@barcode", product.barcode), new MySqlParameter("@expire_date", product.expire_date),
                new MySqlParameter("@id", product.id) };
        }

        /// <summary>
        /// Gives the product with its new id, or -1 when it was not saved.
        /// </summary>
        public Product addProduct(Product product)
        {
            // The insert and last_insert_id() run as one batch on one connection, so the id read
            // back is the one this insert created.
            var reader = DBConnection.executeCommand("insert into products (name, price, wholesale_price, category_id, product_store_type, qty, barcode, expire_date)" +
                " values (@name, @price, @wholesale_price, @category_id, @product_store_type, @qty, @barcode, @expire_date); select last_insert_id() as id",
                parameters(product));
            // A failed batch or an empty result gives -1, which callers test in place of a bool.
            product.id = reader != null && reader.Read() ? reader.GetInt32("id") : -1;
            DBConnection.closeConnection();
            return product;
        }

        public bool updateProduct(Product product)
        {
            var reader = DBConnection.executeCommand("update products set name = @name, price = @price, wholesale_price = @wholesale_price," +
                " category_id = @category_id, product_store_type = @product_store_type, qty = @qty, barcode = @barcode, expire_date = @expire_date where id = @id",
                parameters(product));
            DBConnection.closeConnection();
            return reader != null;
        }

        public bool deleteProduct(int id)
        {
            var reader = DBConnection.executeCommand("update products set active = 0 where id = @id", new MySqlParameter("@id", id));
            DBConnection.closeConnection();
            return reader != null;
        }
    }
}
