/*
 * Holds the page, fonts and running heights that the two receipt layouts draw with, and draws the
 * rows they share. e must be set to the current page before any draw method runs, and
 * customerHeight must be set before addProducts. The methods report the room they took through
 * productsHeight, fontPhones and fontBarCode, so a layout can place its next row below them.
 */
using PosFastFood.DB.Order;
using PosFastFood.DB.User;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;

namespace PosFastFood.printing.order
{
    /// <summary>
    /// What both receipt layouts share: the page, fonts, margins, the running heights, and the
    /// rows that look the same in both (products, phones, QR code, credit line).
    /// </summary>
    class BasePrinterOrderSettings
    {
        public PrintPageEventArgs e;
        public float widthScreen;
        public float marginInvoice = 10;
        public float margin = 10;
        public Font font = new Font("DejaVu Sans", 9);
        public Font fontBold = new Font("DejaVu Sans", 11, FontStyle.Bold);
        public SizeF fontPhones = new SizeF(0, 0);
        /// <summary>
        /// Keeps height 0 until addQrCode draws an image, so no room is reserved for a missing QR
        /// code.
        /// </summary>
        public SizeF fontBarCode = new SizeF(0, 0);
        public int sizeBarCode = 100;
        public float customerHeight;
        public float productsHeight;
        public float fileHeader = 5;
        public int line = 1;

        /// <summary>
        /// Each call grows the gap: 5, 10, 15 ...
        /// </summary>
        public float addHeightLine()
        {
            // line is shared by all calls on this object, so the gap a caller gets depends on how
            // many calls came before it.
            line = line + 1;
            return fileHeader * (line - 1);
        }

        /// <summary>
        /// One row a line, starting under the customer block: name, quantity and line price, and
        /// the line's note under its name. productsHeight ends under the last row.
        /// </summary>
        public void addProducts(List<Cart> carts)
        {
            // Starts one text line plus the next gap below the customer block and draws a rule
            // there.
            float y = customerHeight + addHeightLine() + e.Graphics.MeasureString("|", font).Height;
            e.Graphics.DrawLine(Pens.Black, margin, y, widthScreen, y);
            y += fileHeader;
            foreach (Cart cart in carts)
            {
                SizeF size = e.Graphics.MeasureString(cart.name, font);
                e.Graphics.DrawString(cart.name, font, Brushes.Black, margin, y);
                e.Graphics.DrawString("x" + cart.qty, font, Brushes.Black, widthScreen * 0.6f, y);
                // The printed price is unit price times quantity, so 12.5 with qty 2 prints 25. It
                // is right-aligned against widthScreen by its measured width.
                string price = (cart.price * cart.qty).ToString();
                e.Graphics.DrawString(price, font, Brushes.Black, widthScreen - e.Graphics.MeasureString(price, font).Width, y);
                y += size.Height;
                if (!string.IsNullOrEmpty(cart.notes))
                {
                    e.Graphics.DrawString("  - " + cart.notes, font, Brushes.Black, margin, y);
                    y += e.Graphics.MeasureString(cart.notes, font).Height;
                }
            }
            e.Graphics.DrawLine(Pens.Black, margin, y, widthScreen, y);
            productsHeight = y + fileHeader;
        }

        public void addPhones(float height)
        {
            string phones = UserSession.phone1;
            if (!string.IsNullOrEmpty(UserSession.phone2))
            {
                // Gives phone1 alone, phone2 alone when phone1 is empty, or "phone1 - phone2";
                // phone2 is used only when it is not empty.
                phones = phones == "" ? UserSession.phone2 : phones + " - " + UserSession.phone2;
            }
            fontPhones = e.Graphics.MeasureString(phones, font);
            e.Graphics.DrawString(phones, font, Brushes.Black, margin, height);
        }

        public void addQrCode(float height)
        {
            string file = UserSession.previewImage(UserSession.qrcode);
            if (file != "" && File.Exists(file))
            {
                using (Bitmap image = new Bitmap(file))
                {
                    // Draws a sizeBarCode square centred on widthScreen: with width 300 its left
                    // edge is 150 − 50 = 100.
                    e.Graphics.DrawImage(image, new Rectangle((int)(widthScreen / 2 - sizeBarCode / 2), (int)height, sizeBarCode, sizeBarCode));
                }
                // Reserves the image plus margin, 100 + 10 = 110.
                fontBarCode.Height = sizeBarCode + margin;
            }
        }

        public void addPowerBy(float height)
        {
            string text = "PosFastFood";
            SizeF size = e.Graphics.MeasureString(text, font);
            e.Graphics.DrawString(text, font, Brushes.Gray, (widthScreen - size.Width) / 2, height);
        }
    }
}
