/*
 * Holds one workers row. The five-argument constructor leaves created_at empty, while the
 * six-argument one also sets it and is the one the service uses when reading rows. The empty
 * constructor keeps id at -1, which the service returns when an add or update reads nothing.
 */
namespace PosFastFood.DB.Worker
{
    class WorkerModel
    {
        public int id = -1;
        public string name = "";
        public string phone = "";
        public string job="";
        public double salary;
        public string created_at = "";
        public WorkerModel() { }
        public WorkerModel(int id , string name , string phone , string job , double salary)
        {
            this.id = id;
            this.name = name;
            this.phone = phone;
            this.job = job;
            this.salary = salary;
        }
        public WorkerModel(int id , string name , string phone , string job , double salary , string created_at)
        {
            this.id = id;
            this.name = name;
            this.phone = phone;
            this.job = job;
            this.salary = salary;
            this.created_at = created_at;
        }

    }
}
