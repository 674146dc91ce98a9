/*
 * Colours a range of a RichTextBox crimson by selecting it. The selection stays in place
 * afterwards, and length is a byte, so it cannot exceed 255.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PosFastFood.barcode
{
    class ChangeTextColor
    {
        public static void changeColor(RichTextBox rtx,int start,byte length=1)
        {
            rtx.SelectionAlignment = HorizontalAlignment.Left;
            rtx.SelectionStart = start;
            rtx.SelectionLength = length;
            rtx.SelectionColor = System.Drawing.Color.Crimson;
        }
    }
}
