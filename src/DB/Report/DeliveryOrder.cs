namespace PosFastFood.DB.report
{
    /// <summary>
    /// A delivery person's finished orders in a shift: how many and their shipping.
    /// </summary>
    class DeliveryOrder
    {
        public int id;
        public string name;
        public int orders_count;
        public int shipping;

        public DeliveryOrder(int id, string name, int orders_count, int shipping)
        {
            this.id = id;
            this.name = name;
            this.orders_count = orders_count;
            this.shipping = shipping;
        }
    }
}
