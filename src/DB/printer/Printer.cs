/*
 * Holds a printer's id, name and type, plus two flags that neither constructor sets, so they start
 * false.
 */
namespace PosFastFood.DB.printer
{
    class Printer
    {
        public int id;
        public string name;
        public int type;
        public bool isKitchenPrinted;
        public bool isOrderPrinted;

        public Printer(int id, string name , int type)
        {
            this.id = id;
            this.name = name;
            this.type = type;
        }

        public Printer()
        {

        }
    }
}
