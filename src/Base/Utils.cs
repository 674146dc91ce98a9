/*
 * Checks whether a string holds only digits or parses as a double.
 */
namespace PosFastFood.Base
{
    class Utils
    {

        public bool isNumeric(string value)
        {
            foreach (var character in value)
            {
                // Only '0' to '9' (48 to 57) pass, so signs and decimal separators fail, while an
                // empty string returns true.
                if (character < 48 || character > 57)
                    return false;
            }
            return true;
        }

        public bool isDouble(string value)
        {
            double res;
            return double.TryParse(value, out res);
        }
    }
}
