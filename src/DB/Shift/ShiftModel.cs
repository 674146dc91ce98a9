/*
 * Holds a shift's id, user id and user name plus two text dates that ReportService fills. The
 * empty constructor leaves the ids at 0 and the text empty.
 */
using MySql.Data.MySqlClient;
using PosFastFood.Base;
using PosFastFood.DB.Order;
using System;

namespace PosFastFood.DB.Shift
{
    class ShiftModel
    {
        public int shiftId;
        public int userId;
        public String name = "";
        public String created_at = "";
        public String date = "";
        public ShiftModel(int shiftId, int userId,String name)
        {
            this.shiftId = shiftId;
            this.userId = userId;
            this.name = name;
        }

        public ShiftModel(){
           
        }

    }
    
}
