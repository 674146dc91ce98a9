/*
 * Turns a 12-digit code into an EAN-13 display string. It appends the standard check digit, then
 * maps each digit to a letter in one of three character ranges. Input that does not match exactly
 * twelve digits gives an empty string.
 */
using System;
using System.Text.RegularExpressions;

namespace PosFastFood.barcode
{
    class EAN13Class
    {


        /// <summary>
        /// Last full 13-digit code built by EAN13 and shared by every caller; it keeps its old
        /// value when input is rejected.
        /// </summary>
        public static string Barcode13Digits = "";

        public static string EAN13(string chaine)
        {
            int i;
            int somme = 0;
            String ean13 = "";

            if (Regex.IsMatch(chaine, @"^\d{12}$"))
            {

                //Calcul de la clé de contrôle
                for (i = 1; i < 12; i += 2)
                    somme += Convert.ToInt32(chaine.Substring(i, 1));

                // Digits at odd indexes are weighted by 3. For 123456789012 these are 2+4+6+8+0+2
                // = 22, times 3 gives 66, and the even-index digits then add 26, for a total of
                // 92.
                somme *= 3;

                for (i = 0; i < 12; i += 2)
                    somme += Convert.ToInt32(chaine.Substring(i, 1));

                // The check digit brings the sum up to a multiple of 10: 92 gives (10 - 2) % 10 =
                // 8, so the result is 1234567890128. The outer % 10 turns 10 into 0.
                chaine += (((10 - (somme % 10)) % 10)).ToString();

                Barcode13Digits = chaine;

                // The first digit is copied as is; the second digit always maps into the range
                // starting at 'A'.
                ean13 =  chaine.Substring(0, 1) + ((char)(65 + Convert.ToInt32(chaine.Substring(1, 1)))).ToString();

                // The first digit selects, following the EAN-13 parity pattern, which of indexes 2
                // to 6 use the 'A' range and which use the 'K' range. For 0 all use 'A'; for 1
                // only indexes 2 and 4 do.
                int firstChar = Convert.ToInt32(chaine.Substring(0, 1));



                for (i = 2; i <= 6; i++)
                {
                    bool setA = false;
                    switch (i)
                    {
                        case 2:
                            if (firstChar >= 0 && firstChar <= 3)
                            {
                                setA = true;
                            }
                            break;
                        case 3:
                            switch (firstChar)
                            {
                                case 0:
                                case 4:
                                case 7:
                                case 8:
                                    setA = true;
                                    break;
                            }
                            break;
                        case 4: if (firstChar == 0 || firstChar == 1 || firstChar == 4 || firstChar == 5 || firstChar == 9)
                            {
                                setA = true;
                            } 
                                break;
                        case 5:
                            switch (firstChar)
                            {
                                case 0:
                                case 2:
                                case 5:
                                case 6:
                                case 7:
                                    setA = true;
                                    break;
                            }
                            break;
                        case 6:
                            switch (firstChar)
                            {
                                case 0:
                                case 3:
                                case 6:
                                case 8:
                                case 9:
                                    setA = true;
                                    break;
                            }
                            break;
                    }

                    if (setA)
                    {
                        ean13 += ((char)(65 + Convert.ToInt32(chaine.Substring(i, 1)))).ToString();
                    }
                    else
                    {
                        ean13 += ((char)(75 + Convert.ToInt32(chaine.Substring(i, 1)))).ToString();

                    }
                }
                ean13 += "*";//separation

                // The right-half digits, indexes 7 to 12 including the check digit, all map into
                // the lowercase range starting at 'a', and '+' ends the string.
                for(i = 7; i <= 12; i++)
                {
                    ean13 += ((char)(97 + Convert.ToInt32(chaine.Substring(i, 1)))).ToString();
                }

                ean13 += "+";
            }

            return ean13;
        }
    }
}
