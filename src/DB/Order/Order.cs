/*
 * Models an order header together with its customer and cart lines, whether it is built at the
 * till or read back from the database. The parameterless constructor stamps the current session
 * user and log. The type methods set order_type and order_status in matching pairs. validOrder
 * then checks the customer against the chosen type.
 */
using PosFastFood.Base;
using PosFastFood.DB.customer;
using PosFastFood.DB.User;
using System;
using System.Collections.Generic;

namespace PosFastFood.DB.Order
{
    class Order
    {
        /// <summary>
        /// -1 marks an order with no database row yet. createOrder overwrites it with the inserted
        /// id, and saveOrder treats a negative id as failure.
        /// </summary>
        public int id = -1;
        public int order_type = Constants.ORDER_TYPE_TAKE_AWAY;
        public int delivery_id;
        public int? customer_id = null;
        public double sub_total;
        public int shipping;
        public double discount;
        public double deposit;
        public int discount_percentage;
        public double service;
        public double tax;
        public double total;

        public string delivery_name = "";
        public int user_id;
        public int log_id;

        public string date = "";

        public int shift_order_no;

        public List<Cart> carts = new List<Cart>();

        public Customer customer = new Customer();

        public int order_status = Constants.ORDER_STATUS_FINISH;

        public int order_takeway_count;
        public int order_delivery_count;
        public int order_tables_count;
        public double order_takeway_total;
        public double order_delivery_total;
        public double order_tables_total;

        public int? tableId = null;

        public double loans;
        public double collected;

        /// <summary>
        /// Field initializers still run, so a new order starts as take-away and finished.
        /// </summary>
        public Order()
        {
            user_id = UserSession.id;
            log_id = UserSession.logId;
        }

        /// <summary>
        /// Take-away clears delivery, shipping and customer, which is what validOrder expects for
        /// this type.
        /// </summary>
        public void takeAway()
        {
            this.order_type = Constants.ORDER_TYPE_TAKE_AWAY;
            this.delivery_id = 0;
            this.shipping = 0;
            this.customer_id = null;
            this.order_status = Constants.ORDER_STATUS_FINISH;
        }

        public void delivery(int customer_id, int deliveryId, int shipping)
        {
            this.order_type = Constants.ORDER_TYPE_DELIVERY;
            this.delivery_id = deliveryId;
            this.customer_id = customer_id;
            this.shipping = shipping;
            this.order_status = Constants.ORDER_STATUS_DELIVERY;
        }

        public void payLater(int customer_id, int deliveryId, int shipping)
        {
            this.order_type = Constants.ORDER_TYPE_PAY_LATER;
            this.delivery_id = deliveryId;
            this.customer_id = customer_id;
            this.shipping = shipping;
            this.order_status = Constants.ORDER_STATUS_PAY_LATER;
        }

        /// <summary>
        /// These overloads change only type and status, leaving customer, delivery and shipping as
        /// they were.
        /// </summary>
        public void delivery()
        {
            this.order_status = Constants.ORDER_STATUS_DELIVERY;
            this.order_type = Constants.ORDER_TYPE_DELIVERY;
        }

        public void payLater()
        {
            this.order_status = Constants.ORDER_STATUS_PAY_LATER;
            this.order_type = Constants.ORDER_TYPE_PAY_LATER;
        }

        /// <summary>
        /// Discount, service, tax and carts are left untouched.
        /// </summary>
        public void clear()
        {
            this.sub_total = 0;
            this.total = 0;
            resetCustomer();
        }

        public void resetCustomer()
        {
            this.delivery_id = 0;
            this.shipping = 0;
            this.customer_id = null;
        }

        /// <summary>
        /// Any non-zero delivery_id counts as having a delivery; takeAway and resetCustomer set it
        /// back to 0.
        /// </summary>
        public bool hasDelivery()
        {
            return delivery_id != 0;
        }

        /// <summary>
        /// Leaves carts empty and customer as a blank Customer; discount, date and shift number
        /// keep their defaults.
        /// </summary>
        public Order(int id, int order_type, int delivery_id, int? customer_id, double sub_total, int shipping, double service, double tax, double total, int user_id, int log_id, int order_status)
        {
            this.id = id;
            this.order_type = order_type;
            this.delivery_id = delivery_id;
            this.customer_id = customer_id;
            this.sub_total = sub_total;
            this.shipping = shipping;
            this.service = service;
            this.tax = tax;
            this.total = total;
            this.user_id = user_id;
            this.log_id = log_id;
            this.order_status = order_status;
        }

        /// <summary>
        /// The parameterless constructor body does not run here, so user_id and log_id stay 0, and
        /// order_type and order_status keep their initial take-away and finished values.
        /// getLastOrders sets these from the row afterwards. Shipping goes to both the order and
        /// its customer.
        /// </summary>
        public Order(int id, String customerName, String phone, int customerId, String customerArea, String customerStreet, String building, String floor, String flat, String special_sign, double sub_total, double tax, int shipping, double total)
        {
            this.id = id;
            this.customer.name = customerName;
            this.customer.phone = phone;
            this.customer.id = customerId;
            this.customer.area = customerArea;
            this.customer.street = customerStreet;
            this.customer.building = building;
            this.customer.floor = floor;
            this.customer.flat = flat;
            this.customer.shipping = shipping;
            this.customer.special_sign = special_sign;
            this.sub_total = sub_total;
            this.tax = tax;
            this.shipping = shipping;
            this.total = total;
        }

        /// <summary>
        /// Returns a message for the user when the customer doesn't fit the type, and an empty
        /// string otherwise. For example, a delivery order with customer_id 0 fails the first
        /// check, and a take-away order with customer_id 5 fails the second. Other order types are
        /// not checked.
        /// </summary>
        public String validOrder()
        {

            if (order_type == Constants.ORDER_TYPE_DELIVERY || order_type == Constants.ORDER_TYPE_PAY_LATER)
            {
                if (customer_id == 0 || customer_id == null)
                {
                    return "من فضلك قم باختيار العميل";
                }
            }

            if (order_type == Constants.ORDER_TYPE_TAKE_AWAY)
            {
                if (customer_id != null)
                {
                    return "من فضلك قم بحذف العميل";
                }
            }

            return "";
        }

    }
}
