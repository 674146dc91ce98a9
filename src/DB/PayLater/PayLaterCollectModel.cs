/*
 * Holds one collected pay-later payment for an order; the single constructor sets every field,
 * replacing the -1 and empty defaults.
 */
namespace PosFastFood.DB.PayLater
{
    class PayLaterCollectModel
    {
        public int id = -1, order_id = -1;
        public double cost = -1;
        public string created_at = "";

        public PayLaterCollectModel(int id, int order_id, double cost, string created_at)
        {
            this.id = id;
            this.order_id = order_id;
            this.cost = cost;
            this.created_at = created_at;
        }
    }
}
