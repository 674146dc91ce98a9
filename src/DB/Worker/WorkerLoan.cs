/*
 * Holds one worker_loans row; date carries the readable form of created_at and stays empty when
 * not given, and the empty constructor keeps id and type at -1 as a failure marker.
 */
namespace PosFastFood.DB.Worker{
    class WorkerLoan
    {
        public int id = -1;
        public string description = "";
        public int type = -1;
        public double cost;
        public string date = "";
        public WorkerLoan(int id , string description , int type , double cost , string date = "")
        {
            this.id = id;
            this.description = description;
            this.type = type;
            this.cost = cost;
            this.date = date;

        }
        public WorkerLoan()
        {

        }
    }
}
