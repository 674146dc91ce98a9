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
            if (reader != null)
            {
                while (reader.Read())
                {
                    products.Add(new Product(reader.GetInt32("id"), reader.GetString("name"), reader.GetDouble("price"),
                        reader.GetDouble("wholesale_price"), reader.GetString("description"), reader.GetInt32("category_id"),
                        reader.GetInt32("product_store_type"), reader.GetInt32("qty"), reader.GetInt32("parent_id"),
                        reader.GetInt32("is_parent") == 1, reader.GetString("barcode"), reader.GetString("expire_date")));
                }
            }
            DBConnection.closeConnection();
            return products;
        }

        public bool updateProduct(int id, double price, double whole_sale_price, int qty)
        {
            var reader = DBConnection.executeCommand("update products set price = @price, wholesale_price = @wholesale_price, qty = @qty where id = @id",
                new MySqlParameter("@price", price), new MySqlParameter("@wholesale_price", whole_sale_price),
                new MySqlParameter("@qty", qty), new MySqlParameter("@id", id));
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
    }
}
