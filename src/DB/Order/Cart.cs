/*
 * Carries one order line: product, price, discount, quantity, notes and wholesale price, with room
 * for order id, position, shift number and cart id. Each of the three constructors fills only some
 * of the fields, and the rest keep their defaults.
 */
using System;

namespace PosFastFood.DB.Order
{
    class Cart
    {
        public int productId;
        public String name;
        public double price;
        public double discount;

        public double wholeSalePrice;
        public int qty;
        public String description = "";
        public String createdAt = "";
        public String notes = "";

        public int? orderId;

        public int productIndex;

        public int shiftOrderNo;

        public int cartId;
        public String qty_or_price = "";

        public Cart(int productId, String name, double price, double discount, int qty, String notes, double wholeSalePrice = 0)
        {
            this.productId = productId;
            this.name = name;
            this.price = price;
            this.discount = discount;
            this.qty = qty;
            this.notes = notes;
            this.wholeSalePrice = wholeSalePrice;
        }

        public Cart(String name, String qty_or_price)
        {
            this.name = name;
            this.qty_or_price = qty_or_price;
        }

        /// <summary>
        /// OrderService.refundOrder passes a product id in the cartId slot of this constructor.
        /// </summary>
        public Cart(int cartId, int qty)
        {
            this.cartId = cartId;
            this.qty = qty;
        }

    }
}
