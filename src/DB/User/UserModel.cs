/*
 * Holds one user's id, name, password and type. A default instance has id -1, and the full
 * constructor sets typeName through UserType.
 */
namespace PosFastFood.DB.User
{
    class UserModel
    {
        public int id = -1;
        public string name = "";
        public string password = "";
        public int type;
        public string typeName = "";

        public UserModel()
        {
        }

        public UserModel(int id, string name, string password, int type)
        {
            this.id = id;
            this.name = name;
            this.password = password;
            this.type = type;
            this.typeName = UserType.getType(type);
        }
    }
}
