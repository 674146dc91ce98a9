/*
 * Holds one supplier row plus debit, the summed cost of its active invoices; debit stays 0 when
 * the constructor without it is used, as for a supplier with no invoices.
 */
namespace PosFastFood.DB.Supplier
{
    public class SupplierModel
    {
        public int id = -1;
        public string name = "";
        public string phone = "";
        public string type = "";
        public double debit;

        public SupplierModel()
        {
        }

        public SupplierModel(int id, string name, string phone, string type)
        {
            this.id = id;
            this.name = name;
            this.phone = phone;
            this.type = type;
        }

        public SupplierModel(int id, string name, string phone, string type, double debit) : this(id , name , phone , type)
        {
            this.debit = debit;
        }

    }
}
