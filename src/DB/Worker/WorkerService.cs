/*
 * Manages workers and the loans handed out to them. Worker methods list, add, update and
 * deactivate rows in workers; loan methods add rows to worker_loans for the current shift, list a
 * worker's uncollected loans and mark them all collected. Every method sends one SQL string
 * through DBConnection.executeCommand, maps rows into WorkerModel or WorkerLoan, and closes the
 * connection on every path. Failed adds and updates return models from the empty constructors,
 * whose id is -1.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;

namespace PosFastFood.DB.Worker
{
    class WorkerService
    {
        /// <summary>
        /// Null becomes an empty string; other text goes through MySqlHelper.EscapeString before
        /// being quoted.
        /// </summary>
        private static string escape(string value)
        {
            return value == null ? "" : MySqlHelper.EscapeString(value);
        }
        /// <summary>
        /// Only active workers are listed, so deactivated ones disappear while their rows remain.
        /// </summary>
        public List<WorkerModel> getWorkers()
        {
            List<WorkerModel> workers = new List<WorkerModel>();
            MySqlDataReader c = DBConnection.executeCommand("select * from workers where active = 1");
            if (c != null)
            {
                while (c.Read())
                {
                    workers.Add(new WorkerModel(c.GetInt32("id"), c.GetString("name"), c.GetString("phone"), c.GetString("job") , c.GetDouble("salary") , c.GetString("created_at")));
                }
                DBConnection.closeConnection();
                return workers;
            }
            DBConnection.closeConnection();
            return workers;
        }
        /// <summary>
        /// Salary uses the invariant culture so the decimal separator is '.'; the new row is read
        /// back through LAST_INSERT_ID to return its id and created_at.
        /// </summary>
        public WorkerModel addWorker(string name , string phone , string job , double salary)
        {
            
            MySqlDataReader r = DBConnection.executeCommand("insert into workers (name,phone,job,salary) values ('"+ escape(name) + "','"+escape(phone)+ "','"+escape(job)+ "','"+salary.ToString(CultureInfo.InvariantCulture)+ "'); select * from workers where id = LAST_INSERT_ID()");
            if (r != null && r.Read())
            {
                WorkerModel worker = new WorkerModel(r.GetInt32("id"), r.GetString("name"), r.GetString("phone"), r.GetString("job"), r.GetDouble("salary") , r.GetString("created_at"));
                DBConnection.closeConnection();
                return worker;
            }
            DBConnection.closeConnection();
            return new WorkerModel() ;
        }
        /// <summary>
        /// The loop returns on the first selected row; an id with no row falls through to
        /// WorkerModel() with id -1.
        /// </summary>
        public WorkerModel updateWorker(int id , string name , string phone , string job , double salary)
        {
            MySqlDataReader r = DBConnection.executeCommand("Update workers set `name` = '"+escape(name)+"' , `phone` = '"+escape(phone)+ "' , `job` = '"+escape(job)+ "' , `salary` = '"+ salary.ToString(CultureInfo.InvariantCulture) + "'  where id = '" + id.ToString() + "'; select * from workers where id = '"+id.ToString()+"' ");
            if(r != null)
            {
                while (r.Read())
                {
                    WorkerModel worker = new WorkerModel(r.GetInt32("id"), r.GetString("name"), r.GetString("phone"), r.GetString("job"), r.GetDouble("salary") , r.GetString("created_at"));
                    DBConnection.closeConnection();
                    return worker;
                }
                
            }
            DBConnection.closeConnection();
            return new WorkerModel() ;
        }
        /// <summary>
        /// Deactivates the worker only; its loans are left untouched.
        /// </summary>
        public bool deleteWorker(int id)
        {
            MySqlDataReader r = DBConnection.executeCommand("Update workers set active = 0 where id = '" + id.ToString() + "'; ");
            if (r != null)
            {
                DBConnection.closeConnection();
                return true;
            }
            DBConnection.closeConnection();
            return false;
        }
        /// <summary>
        /// Marks every loan of the worker collected, not a single one; getWorkerLoans then returns
        /// an empty list for that worker until new loans are added.
        /// </summary>
        public bool collectLoans(int id)
        {
            MySqlDataReader r = DBConnection.executeCommand("Update worker_loans set collected = 1 where worker_id = '" + id.ToString() + "'; ");
            if (r != null)
            {
                DBConnection.closeConnection();
                return true;
            }
            DBConnection.closeConnection();
            return false;
        }
        /// <summary>
        /// Only uncollected loans of the worker are returned, with created_at passed through
        /// Base.UtilsHelper.ToReadableFormat into the date field.
        /// </summary>
        public List<WorkerLoan> getWorkerLoans(int id)
        {
            List<WorkerLoan> loans = new List<WorkerLoan>();
            MySqlDataReader c = DBConnection.executeCommand("select * from worker_loans where collected = 0 and worker_id = '"+id.ToString()+"' ");
            if (c != null)
            {
                while (c.Read())
                {
                    loans.Add(new WorkerLoan(c.GetInt32("id") , c.GetString("description"),
                        c.GetInt32("type") , c.GetDouble("cost") , Base.UtilsHelper.ToReadableFormat(c.GetDateTime("created_at"))));
                }
                DBConnection.closeConnection();
                return loans;
            }
            DBConnection.closeConnection();
            return loans;
        }
        /// <summary>
        /// Stores the loan under the current shift with cost in the invariant culture; loanType is
        /// written unchanged into the type column.
        /// </summary>
        public WorkerLoan addLoan(int worker_id , string description , double cost , int loanType)
        {
            MySqlDataReader r = DBConnection.executeCommand(
                "insert into worker_loans (" +
                "description," +
                "cost," +
                "type," +
                "worker_id,"+
                "shift_id) " +
                "values ('" + escape(description) + "','" + cost.ToString(CultureInfo.InvariantCulture) + "','" + loanType.ToString() + 
                "','"+worker_id.ToString()+"' , '"+User.UserSession.shiftId+"'); select * from worker_loans where id = LAST_INSERT_ID()");
            // Read-back takes the row this insert wrote.
            if (r != null && r.Read())
            {
                WorkerLoan loan = new WorkerLoan
                    (r.GetInt32("id"), 
                    r.GetString("description"),
                    r.GetInt32("type"), 
                    r.GetDouble("cost"),
                    Base.UtilsHelper.ToReadableFormat(r.GetDateTime("created_at")));
                DBConnection.closeConnection();
                return loan;
            }
            DBConnection.closeConnection();
            return new WorkerLoan();
        }
    }
}
