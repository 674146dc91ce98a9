/*
 * Contract for building a printed order piece by piece: header, customer, cart products, phones
 * and a power-by line, plus one of two footers. The general footer takes tax, shipping, deposit
 * and discount as numbers; the table footer takes every amount as text.
 */
using PosFastFood.DB.customer;
using PosFastFood.DB.Order;
using System;
using System.Collections.Generic;

namespace PosFastFood.printing
{
     interface IPrinterOrderSetting
    {
         void addHeader(int orderNumber, String orderDate = "", String orderType = "", string deliveryName = "");
        void addCustomer(Customer customer);
        void addProducts(List<Cart> carts);
        void addFooter(String subTotal, Double tax, int shipping, String total, Double deposit = 0 , Double discount = 0);
        void addFooterTable(String subTotal, String service, String tax, String total, String discount = "");
         void addPhones(float height);
        void addPowerBy(float height);

    }
}
