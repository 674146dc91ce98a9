/*
 * Holds one notes row: its id, name and whole-number price, all set by the single constructor.
 */
namespace PosFastFood.DB.Notes
{
    class Notes
    {
        public int id { get; set; }
        public string name { get; set; }
        public int price { get; set; }
        public Notes(int id , string name , int price)
        {
            this.id = id;
            this.name = name;
            this.price = price;
        }
    }
}
