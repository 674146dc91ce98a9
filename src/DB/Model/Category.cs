/*
 * Holds one category's id and name, both set by the constructor.
 */
using System;

namespace PosFastFood.DB.Model
{   
    class Category
    {
        public int id;
        public String name;
        public Category(int id , String name)
        {
            this.id = id;
            this.name = name;
        }
    }
}
