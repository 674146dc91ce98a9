namespace PosFastFood.Firebase
{
    /// <summary>
    /// A client record as FirebaseConnection keeps it.
    /// </summary>
    class Data
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string TimeStamp { get; set; }
        public string IsDemo { get; set; }
    }
}
