/*
 * Holds one product row: a sale price and a wholesale price, category, stock qty, store type and a
 * parent link. The constructor sets every field except category_name and notes, which keep their
 * empty defaults. Its optional arguments default category to 0, store type to 1, qty to 0,
 * parent_id to 0 and is_parent to false.
 */
using System;

namespace PosFastFood.DB.Model
{
    class Product
    {
        public int id;
        public String name;
        public double price;
        public double whole_sale_price;
        public int category_id;
        public int parent_id;
        public bool is_parent;
        public int productStoreType;
        /// <summary>
        /// These empty defaults matter only for category_name and notes; the constructor overwrites
        /// barcode, expire_date and desc.
        /// </summary>
        public String barcode="";
        public String expire_date="";
        public String desc="";
        public int qty;
        public string category_name = "";
        public string notes = "";
        public Product(int id , String name, double price, double whole_sale_price , String desc, int category_id = 0 , int productStoreType = 1  , int qty = 0 , int parent_id=0, bool is_parent=false ,string barcode="" , string expire_date="")
        {
            this.id = id;
            this.name = name;
            this.price = price;
            this.whole_sale_price = whole_sale_price;
            this.category_id = category_id;
            this.productStoreType = productStoreType;
            this.qty = qty;
            this.parent_id = parent_id;
            this.is_parent = is_parent;
            this.barcode = barcode;
            this.expire_date = expire_date;
            this.desc = desc;
        }
    }
}
