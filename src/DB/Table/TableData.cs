/*
 * Holds one table's id, display name and status number as public fields.
 */
namespace PosFastFood.DB.Table
{
    class TableData
    {
        public int id;
        public string name;
        public int status;

        public TableData(int id, string name, int status)
        {
            this.id = id;
            this.name = name;
            this.status = status;
        }
    }
}
