/*
 * Holds a customer's name, phone, address parts and special sign, plus a shipping amount as an
 * int. The empty constructor leaves id at -1 and every text field empty.
 */
using System;

namespace PosFastFood.DB.customer
{
    public class Customer
    {
        public int id = -1;
        public String name = "";
        public String phone = "";
        public int shipping;
        public String area = "";
        public String street = "";
        public String building = "";
        public String floor = "";
        public String flat = "";
        public String special_sign = "";

        public Customer()
        {

        }

        public Customer(int id , String name , String phone , int shipping , String area , String street , String building , String floor , String flat , String special_sign)
        {
            this.id = id;
            this.name = name;
            this.phone = phone;
            this.shipping = shipping;
            this.area = area;
            this.street = street;
            this.building = building;
            this.floor = floor;
            this.flat = flat;
            this.special_sign = special_sign;
        }

        /// <summary>
        /// Sets all ten fields at once, as the full constructor does, so an existing instance can
        /// be refilled in place.
        /// </summary>
        public void setData(int id, String name, String phone, int shipping, String area, String street, String building, String floor, String flat, String special_sign)
        {
            this.id = id;
            this.name = name;
            this.phone = phone;
            this.shipping = shipping;
            this.area = area;
            this.street = street;
            this.building = building;
            this.floor = floor;
            this.flat = flat;
            this.special_sign = special_sign;
        }
    }
}
