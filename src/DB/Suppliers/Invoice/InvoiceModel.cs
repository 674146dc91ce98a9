/*
 * Holds one invoices row. The three-argument constructor, the one InvoiceService uses, leaves
 * supplier_id at -1 and shift_id at 0; the empty constructor keeps id at -1 to mark a failed load.
 */
namespace PosFastFood.DB.Suppliers.Invoice
{
    public class InvoiceModel
    {
        public int id = -1;
        public string description = "";
        public int supplier_id = -1;

        public double cost;
        public int shift_id;

        public InvoiceModel()
        {
        }

        public InvoiceModel(int id, string description, double cost, int supplier_id, int shift_id)
        {
            this.id = id;
            this.description = description;
            this.cost = cost;
            this.supplier_id = supplier_id;
            this.shift_id = shift_id;
        }

        public InvoiceModel(int id, string description, double cost)
        {
            this.id = id;
            this.description = description;
            this.cost = cost;
        }
    }
}
