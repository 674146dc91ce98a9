/*
 * Holds one reservation: id, name, phone, number of persons and a date-time kept as text. The
 * constructor replaces every field default.
 */
using PosFastFood.DB.Table;
using System;

namespace PosFastFood.DB.Reservation
{
    class ReservationModel
    {
        public int id = -1;
        public String name = "";
        public String phone = "";
        public int persons = 0;
        public String date_time;

        public ReservationModel(int id, string name, string phone, int persons, string date_time)
        {
            this.id = id;
            this.name = name;
            this.phone = phone;
            this.persons = persons;
            this.date_time = date_time;
        }
    }
}
