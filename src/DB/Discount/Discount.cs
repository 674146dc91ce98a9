/*
 * Holds one discount record, its id, name and amount, all filled in by the single constructor.
 */
using System;

namespace PosFastFood.DB.Discount
{
    class Discount
    {

        public int id;
        public String name;
        public int amount;

        public Discount(int id, string name, int amount)
        {
            this.id = id;
            this.name = name;
            this.amount = amount;
        }
    }
}
