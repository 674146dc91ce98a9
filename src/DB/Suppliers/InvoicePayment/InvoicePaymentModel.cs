/*
 * Holds one payment made against a supplier invoice. The cost-and-date constructor used by
 * InvoicePaymentService leaves invoice_id and supplier_id at -1 and shift_id at 0; the
 * six-argument one chains to the five-argument one and adds created_at; the empty one keeps id at
 * -1 as a failure marker.
 */
namespace PosFastFood.DB.Suppliers.InvoicePayment
{
    public class InvoicePaymentModel
    {
        public int id = -1, invoice_id = -1, supplier_id = -1;

        public double cost;
        public int shift_id;
        public string created_at = "";

        public InvoicePaymentModel(int id, double cost, int invoice_id, int supplier_id, int shift_id)
        {
            this.id = id;
            this.cost = cost;
            this.invoice_id = invoice_id;
            this.supplier_id = supplier_id;
            this.shift_id = shift_id;
        }

        public InvoicePaymentModel(int id, double cost, int invoice_id, int supplier_id, int shift_id, string created_at) : this(id , cost , invoice_id , supplier_id , shift_id)
        {
            this.created_at = created_at;
        }
        public InvoicePaymentModel(int id, double cost, string created_at)
        {
            this.id = id;
            this.cost = cost;
            this.created_at = created_at;
        }

        public InvoicePaymentModel()
        {
        }
    }
}
