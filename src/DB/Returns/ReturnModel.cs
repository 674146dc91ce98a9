/*
 * Holds one returns row: the returned product's id and price and the shift it was returned in; id
 * and shift_id start at -1.
 */
namespace PosFastFood.DB.Returns
{
    class ReturnModel
    {
        public int id = -1;
        public double product_id;
        public int shift_id = -1;
        public double product_price;

        public ReturnModel(int id , double product_id , double product_price , int shift_id)
        {
            this.id = id;
            this.product_id = product_id;
            this.product_price = product_price;
            this.shift_id = shift_id;
        }
    }
}
