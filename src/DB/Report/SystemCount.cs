/*
 * Carries the stock value from getSystemCount at sale price and at wholesale price; the empty
 * constructor leaves both at 0.
 */
namespace PosFastFood.DB.Report
{
    class SystemCount
    {
        public double products_price;
        public double products_wholesale_price;

        public SystemCount()
        {

        }

        public SystemCount(double products_price, double products_wholesale_price)
        {
            this.products_price = products_price;
            this.products_wholesale_price = products_wholesale_price;
        }
    }
}
