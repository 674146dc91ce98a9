/*
 * Base form that screens inherit so they can open new windows, check input and show fixed Arabic
 * message boxes. The validation helpers show their own message and return a bool, so a caller only
 * has to stop when the result is false.
 */
using PosFastFood.Base;
using PosFastFood.config;
using PosFastFood.helper.language;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace PosFastFood.Base
{
    public class HelperForm : Form
    {
        /// <summary>
        /// Runs formNew on a new STA thread with its own message loop, so the new window belongs to
        /// that thread. When closeCurrent is true, prevForm is closed first. Failures show up in a
        /// message box and are not thrown.
        /// </summary>
        public void openForm(Form prevForm , Form formNew,bool closeCurrent = false)
        {
            try
            {
                if (closeCurrent) {
                    prevForm.Close();
                }

                Thread thread = new Thread(() => Application.Run(formNew));
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();

            }
            catch (Exception e)
            {
                MessageBox.Show("please restart application:"+e.Message);
            }
        }

        /// <summary>
        /// Stops at the first box whose text is empty or only whitespace, shows one message and
        /// returns false. An empty list returns true.
        /// </summary>
        public bool validData(List<TextBox> textBoxes)
        {
            foreach(TextBox ctrl in textBoxes)
            {
                    if(ctrl.Text.Trim() == "")
                    {
                        noDataMessage();
                        return false;
                    }
                
              
            }

            return true;
        }

        public bool validData(List<ComboBox> comboBoxes)
        {
            foreach (ComboBox ctrl in comboBoxes)
            {
                if (ctrl.Text.Trim() == "")
                {
                    noDataMessage();
                    return false;
                }


            }

            return true;
        }

        /// <summary>
        /// Accepts only whole numbers in the current culture's format, so "12.5" or a value outside
        /// the Int32 range fails and shows the not-a-number message.
        /// </summary>
        public bool validNumber(String number)
        {
          
            int num;
            bool valid_number = Int32.TryParse(number, out num);
            if (!valid_number) {
                
                erorrMessageNotNumber();
            }

            return valid_number;
        }
        /// <summary>
        /// Same check but with double.TryParse, so decimals pass, and no message is ever shown.
        /// </summary>
        public bool validNumberWithoutMessage(String number)
        {

            double num;
            bool valid_number = double.TryParse(number, out num);
            
            return valid_number;
        }
        public void noDataMessage()
        {
            MessageBox.Show("من فضلك قم بملا البيانات");
        }

        public void showMessage(String message)
        {
            MessageBox.Show(message);
        }

        public void erorrMessageTryAgain()
        {
            MessageBox.Show("عفوأ ، الرجاء محاولة مرة أخرى");
        }

        public void erorrMessageNotNumber()
        {
            MessageBox.Show("من فضلك قم بادخال العدد بشكل سليم");
        }

        public void successMessageSaved()
        {
            MessageBox.Show("تم الحفظ بنجاح");
        }

        public void deleteMessageSuccessfully()
        {
            MessageBox.Show("تم الحذف بنجاح");
        }
    }



}
