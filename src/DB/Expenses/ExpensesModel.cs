/*
 * Holds one expenses row; id -1 and an empty created_at mark a model never filled from the
 * database, and type starts at 1.
 */
namespace PosFastFood.DB.Expenses
{
    class ExpensesModel
    {
        public int id = -1;
        public string description = "";
        public double cost;
        public int type = 1;
        public string created_at = "";

        public ExpensesModel()
        {
        }

        public ExpensesModel(int id, string description, double cost, int type)
        {
            this.id = id;
            this.description = description;
            this.cost = cost;
            this.type = type;
        }
    }
}
