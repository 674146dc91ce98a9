/*
 * Lays out an order receipt on a printed page using GDI+ drawing calls. Each add method draws one
 * section at a y position it finds by adding up the measured heights of what sits above it. The
 * sections are a header (logo or shop name, date, cashier, phones, order details), the customer
 * block, and a totals footer in either a delivery or a table style, which ends with footer text
 * and a QR code. Sizes measured in one call are kept in fields and read by later calls, so
 * addHeader has to run before addCustomer and the footers. The addHeightLine counter is shared by
 * every section, and each call to it pushes later rows further down.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using PosFastFood.Base;
using PosFastFood.DB.customer;
using PosFastFood.DB.User;
using PosFastFood.helper.language;
using PosFastFood.printing;
using PosFastFood.printing.order;

namespace PosFastFood.Screens.pos
{
    class PrinterSettingsOrder : BasePrinterOrderSettings, IPrinterOrderSetting
    {

        /// <summary>
        /// Height of the header block above the date row. It is the logo size plus margin, or twice
        /// the shop name's height when no logo is drawn.
        /// </summary>
        SizeF fontImage = new SizeF(0, 0);
        /// <summary>
        /// Measured sizes of rows already drawn. Their heights are summed to place the next row, so
        /// a row that was never measured adds zero or its earlier size.
        /// </summary>
        SizeF fontDate, fontCashierName, fontOrderNo, fontOrderType, fontTotal, fontSubTotal, fontDelivery,
            fontService, fontTax, fontDeposit, fontFooter, fontQrCode, fontPowerBy;
        /// <summary>
        /// Side length of the square the logo is scaled into.
        /// </summary>
        int heightImage = 100;
        int heightQrCode = 100;
        SizeF fontCustomerName = new SizeF(0, 0);
        SizeF fontCustomerPhone = new SizeF(0, 0);
        SizeF fontCustomerAddress = new SizeF(0, 0);
        SizeF fontCustomerStreet = new SizeF(0, 0);
        SizeF fontCustomerBuildingNo = new SizeF(0, 0);
        SizeF fontCustomerFloor = new SizeF(0, 0);
        SizeF fontCustomerFlat = new SizeF(0, 0);
        SizeF fontCustomerNotes = new SizeF(0, 0);
        SizeF fontDiscount = new SizeF(0, 0);
        SizeF fontDeliveryName = new SizeF(0, 0);
        StringFormat format = new StringFormat();
        /// <summary>
        /// Spacing step used by addHeightLine together with its call counter. The counter only
        /// grows, so the gap returned widens for every row that asks for one.
        /// </summary>
        float heightLine = 5;
        int heightLineCount = 1;
        float heightScreen;
        string printer_orderNo = "180";
        Pen pen = new Pen(Color.Black);
        readonly float heightProductsStart;
        private String date = "";

        /// <summary>
        /// Sets right-to-left drawing on format unless the language is "en". Format is passed only
        /// when drawing the date.
        /// </summary>
        private PrinterSettingsOrder()
        {
            bool isArabic = true;
            if (Constants.LANGUAGE == "en")
            {
                isArabic = false;
            }
            if (isArabic)
            {
                format.FormatFlags = StringFormatFlags.DirectionRightToLeft;
            }
        }
        /// <summary>
        /// widthScreen leaves marginInvoice out of the page width. Every right-aligned or centred x
        /// below is computed from it.
        /// </summary>
        public PrinterSettingsOrder(PrintPageEventArgs e)
        {
            this.e = e;
            widthScreen = e.PageBounds.Width - marginInvoice;
            heightScreen = e.PageBounds.Height;
        }
        public void addHeader(int orderNumber, string orderDate = "", string orderType = "", string deliveryName = "")
        {
            // Count() counts the characters of the logo path. An empty path and a path to a
            // missing file both fall back to drawing the shop name.
            if (UserSession.getLogo().Count() > 0 && System.IO.File.Exists(UserSession.getLogo()))
            {
                Bitmap img = new Bitmap(UserSession.getLogo());

                // The x is half the width, pulled back by twice margin and by marginInvoice, then
                // nudged 5 units right.
                e.Graphics.DrawImage(img, new Rectangle((int)(widthScreen / 2 - margin * 2 - marginInvoice + 5), (int)margin, heightImage, heightImage));
                // Disposing right after drawing releases the image file and its GDI+ memory.
                img.Dispose();
                fontImage.Height = heightImage + margin;
            }
            else
            {
                fontImage = e.Graphics.MeasureString(UserSession.shopName, fontBold);
                e.Graphics.DrawString(UserSession.shopName, fontBold, Brushes.Black, widthScreen / 2 - margin, margin);
                // The rule sits at twice the name's height, and fontImage.Height is doubled below
                // so the date starts past it plus margin.
                e.Graphics.DrawLine(System.Drawing.Pens.Black, 0, fontImage.Height * 2, widthScreen + margin, fontImage.Height * 2);
                fontImage.Height = fontImage.Height * 2;
            }
            if (orderDate == "")
            {
                // With no date passed, the current time is formatted as day/month/year and 24-hour
                // time under the ar-AE culture.
                date = "Date: " + DateTime.Now.ToString("dd/MM/yyyy HH:mm", new System.Globalization.CultureInfo("ar-AE"));
            }
            else
            {
                date = " Date: " + orderDate;
            }

            fontDate = e.Graphics.MeasureString(date, font);
            fontCashierName = e.Graphics.MeasureString("Cashier Name:  ", font);
            fontOrderNo = e.Graphics.MeasureString("Order No: " + orderNumber.ToString(), font);
            fontOrderType = e.Graphics.MeasureString("Order Type: " + orderType, font);

            e.Graphics.DrawString(date, font, Brushes.Black, margin, margin + fontImage.Height, format);
            // On a fresh instance this first call moves heightLineCount from 1 to 2 and returns 5
            // (heightLine × 1).
            float height = addHeightLine();
            e.Graphics.DrawString("Cashier Name:  ", font, Brushes.Black, margin, fontDate.Height + margin + fontImage.Height + height);
            // This recomputes the value just returned without advancing the counter, so the name
            // shares the label's y. Its x starts after the label's measured width, which includes
            // the label's two trailing spaces.
            e.Graphics.DrawString(UserSession.name, font, Brushes.Black, margin + fontCashierName.Width, fontDate.Height + margin + fontImage.Height + (heightLine * (heightLineCount - 1)));
            // The following calls return 10, 15 and then 20. Phones, order number and order type
            // therefore each sit 5 units lower than the row before would put them.
            addPhones(fontDate.Height + fontCashierName.Height + margin + fontImage.Height + addHeightLine());
            float y = fontDate.Height + fontCashierName.Height + fontPhones.Height + margin + fontImage.Height + addHeightLine();
            e.Graphics.DrawString("Order No: " + orderNumber.ToString(), font, Brushes.Black, margin, y);
            // The delivery name is right-aligned on the order number's row, at widthScreen minus
            // its measured width.
            if (deliveryName != "")
            {
                fontDeliveryName = e.Graphics.MeasureString("delivery: " + deliveryName, font);
                e.Graphics.DrawString("delivery: " + deliveryName, font, Brushes.Black, widthScreen - fontDeliveryName.Width, y);
            }
            // An empty order type draws nothing. fontOrderType was still measured from the label,
            // though, and addCustomer adds its height.
            if (orderType != "")
            {
                e.Graphics.DrawString("Order Type: " + orderType, font, Brushes.Black, margin, fontDate.Height + fontCashierName.Height + fontPhones.Height + fontOrderNo.Height + margin + fontImage.Height + addHeightLine());
            }
        }
        /// <summary>
        /// Maps each digit 0-9 to the Arabic-Indic digit at the same offset from '0', so "Flat 12"
        /// becomes "Flat ١٢". Other characters, other digits among them, pass through unchanged.
        /// </summary>
        public string ConvertNumbersToArabic(string input)
        {
            char[] arabicDigits = new char[] { '٠', '١', '٢', '٣', '٤', '٥', '٦', '٧', '٨', '٩' };
            // Select on a null input throws ArgumentNullException.
            return new string(input.Select(c => c >= '0' && c <= '9' ? arabicDigits[c - '0'] : c).ToArray());
        }
        /// <summary>
        /// Building, street and area are each kept only when non-empty, then floor and flat follow
        /// with localized labels, all joined by " - ". With only floor "2" and flat "7" set, the
        /// result is "&lt;floor label&gt;: (2)  - &lt;flat label&gt;: (7)". The double space comes
        /// from the floor part's trailing space.
        /// </summary>
        public string BuildFullAddress(Customer customer)
        {
            List<string> addressParts = new List<string>();

            // الجزء الأول: المبنى - الشارع - المنطقة
            if (!string.IsNullOrEmpty(customer.building))
                addressParts.Add(customer.building ?? "");

            if (!string.IsNullOrEmpty(customer.street))
                addressParts.Add(customer.street ?? "");

            if (!string.IsNullOrEmpty(customer.area))
                addressParts.Add(customer.area ?? "");
            if (addressParts.Count > 0) addressParts.Add("\n");
            // الجزء الثاني: الدور - الشقة
            if (!string.IsNullOrEmpty(customer.floor))
                addressParts.Add(LanguageHelper.GetString("floor") + ": (" + customer.floor + ") ");

            if (!string.IsNullOrEmpty(customer.flat))
                addressParts.Add(LanguageHelper.GetString("flat") + ": ("+ customer.flat + ")");

            return string.Join(" - ", addressParts.Where(part => !string.IsNullOrWhiteSpace(part)));
        }
        /// <summary>
        /// Greedy wrap over words split on single spaces. A word joins the current line until the
        /// measured trial line is wider than maxWidth, and then the line is flushed. A word wider
        /// than maxWidth is never broken, so it overflows its line. Lines flushed inside the loop
        /// keep a trailing space; only the last line is trimmed.
        /// </summary>
        private List<string> WrapText(string text, System.Drawing.Font font, int maxWidth, System.Drawing.Graphics graphics)
        {
            List<string> lines = new List<string>();
            string[] words = text.Split(' ');
            System.Text.StringBuilder currentLine = new System.Text.StringBuilder();

            foreach (string word in words)
            {
                string testLine = (currentLine.Length == 0) ? word : currentLine.ToString() + " " + word;
                SizeF size = graphics.MeasureString(testLine, font);
                if (size.Width > maxWidth)
                {
                    lines.Add(currentLine.ToString());
                    currentLine.Clear();
                }
                currentLine.Append(word + " ");
            }
            if (currentLine.Length > 0)
            {
                lines.Add(currentLine.ToString().Trim());
            }
            return lines;
        }
        public void addCustomer(Customer customer)
        {
            // customerHeight restarts from the header row heights without their addHeightLine
            // gaps. It is only meaningful once addHeader has measured those rows on this instance.
            customerHeight = fontCashierName.Height + fontPhones.Height + fontDate.Height + fontOrderNo.Height + fontOrderType.Height + margin + fontImage.Height;
            // A customer id of 0 or less draws nothing and leaves customerHeight at that header
            // total.
            if (customer.id > 0)
            {
                String address = BuildFullAddress(customer);
                string addressText = address;
                // Address digits become Arabic-Indic only under Constants.LANGUAGE_AR. Name, phone
                // and notes keep their digits.
                if (Constants.LANGUAGE == Constants.LANGUAGE_AR)
                {

                    addressText = ConvertNumbersToArabic(address);
                }
                String customerName = "Customer Name: " + customer.name;
                String customerPhone = "Customer Phone: " + customer.phone;
                fontCustomerName = e.Graphics.MeasureString(customerName, font);
                fontCustomerPhone = e.Graphics.MeasureString(customerPhone, font);


                // Name and phone each take one more addHeightLine step, on top of the customer
                // start and the heights of the rows above them.
                e.Graphics.DrawString(customerName, font, Brushes.Black, margin, customerHeight + fontCustomerName.Height + addHeightLine());
                e.Graphics.DrawString(customerPhone, font, Brushes.Black, margin, customerHeight + fontCustomerName.Height + fontCustomerPhone.Height + addHeightLine());
                customerHeight += fontCustomerName.Height + fontCustomerPhone.Height;
                fontCustomerAddress = e.Graphics.MeasureString("Address: ", font);

                if (!string.IsNullOrEmpty(addressText))
                {

                    // The address starts one step and one label height below the phone row.
                    customerHeight += addHeightLine() + fontCustomerAddress.Height;


                    // Lines are drawn after the "Address: " label, so they wrap in the full width
                    // less both margins and the label.
                    int wrapWidth = (int)(widthScreen - (margin * 2) - fontCustomerAddress.Width);


                    // With widthScreen 280, margin 10 and a label 60 wide, lines wrap at 200. The
                    // int cast drops any fraction.
                    List<string> lines = WrapText(addressText, font, wrapWidth, e.Graphics);


                    // The label and the first wrapped line share a y. Each later line moves down
                    // by half the next addHeightLine value rather than by the font height.
                    e.Graphics.DrawString("Address: ", font, Brushes.Black, margin, customerHeight);
                    foreach (string line in lines)
                    {
                        e.Graphics.DrawString(line, font, Brushes.Black, margin + fontCustomerAddress.Width, customerHeight);
                        customerHeight += addHeightLine() / 2; // تحديث الارتفاع لكل سطر
                    }
                }
                else
                {
                    // Without an address, only one spacing step is added.
                    customerHeight += addHeightLine();
                }
                // Notes are drawn at the running customerHeight, which then grows by their height.
                if (!string.IsNullOrEmpty(customer.special_sign))
                {
                    fontCustomerNotes = e.Graphics.MeasureString("notes: " + customer.special_sign, font);
                    e.Graphics.DrawString("notes: " + customer.special_sign, font, Brushes.Black, margin, customerHeight);
                    customerHeight += fontCustomerNotes.Height;
                }
            }
        }

        /// <summary>
        /// Rows stack down from productsHeight + heightLine: subtotal first, then shipping,
        /// discount, tax and deposit only when non-zero, then the balance. Each row's y is the sum
        /// of the heights of the rows above it.
        /// </summary>
        public void addFooter(string subTotal, double tax, int shipping, string total, double deposit = 0, double discount = 0)
        {
            Console.WriteLine("deposit: " + deposit.ToString());
            Console.WriteLine("discount: " + discount.ToString());
            subTotal = "Sub Total: " + subTotal;
            // Only the height of this measurement is read below.
            fontSubTotal = e.Graphics.MeasureString("sub total: " + subTotal, font);
            e.Graphics.DrawString(subTotal, font, Brushes.Black, margin, productsHeight + heightLine);
            if (shipping != 0)
            {
                string ship = "Shipping: " + shipping.ToString() + " " + Constants.CURRENCY;
                fontDelivery = e.Graphics.MeasureString(ship, font);
                e.Graphics.DrawString(ship, font, Brushes.Black, margin, fontSubTotal.Height + productsHeight + heightLine);
            }
            else
            {
                // Skipped rows are measured from an empty string. That way their fields no longer
                // hold a size from an earlier call when later rows sum them.
                fontDelivery = e.Graphics.MeasureString("", font);
            }
            if (discount != 0)
            {

                string discountStr = LanguageHelper.GetString("discount") + ": " + discount.ToString() + " " + Constants.CURRENCY;
                fontDiscount = e.Graphics.MeasureString(discountStr, font);
                e.Graphics.DrawString(discountStr, font, Brushes.Black, margin, productsHeight + fontSubTotal.Height + fontDelivery.Height + heightLine);
            }
            else
            {
                fontDiscount = e.Graphics.MeasureString("", font);
            }
            if (tax != 0)
            {
                string Tax = "Tax: " + tax.ToString() + " " + Constants.CURRENCY;
                fontTax = e.Graphics.MeasureString(Tax, font);
                e.Graphics.DrawString(Tax, font, Brushes.Black, margin, fontSubTotal.Height + productsHeight + fontDelivery.Height + fontDiscount.Height + heightLine);
            }
            else
            {
                fontTax = e.Graphics.MeasureString("", font);
            }
            if (deposit != 0)
            {
                string Deposit = "Deposit: " + deposit.ToString() + " " + Constants.CURRENCY;
                fontDeposit = e.Graphics.MeasureString(Deposit, font);
                e.Graphics.DrawString(Deposit, font, Brushes.Black, margin, fontSubTotal.Height + productsHeight + fontDelivery.Height + fontTax.Height + fontDiscount.Height + heightLine);
                // The first space-separated token of total is parsed and reduced by the deposit.
                // For example, "150 X" with deposit 50 becomes "100 " plus Constants.CURRENCY.
                // double.Parse follows the current culture and throws FormatException if that
                // token is not a number.
                total = (double.Parse(total.Split(' ')[0]) - deposit).ToString() + " " + Constants.CURRENCY;
            }
            else
            {
                fontDeposit = e.Graphics.MeasureString("", font);
            }
            {
                // The "Balance: " label is added whether or not a deposit changed total.
                total = "Balance: " + total;
                fontTotal = e.Graphics.MeasureString(total, font);
                e.Graphics.DrawString(total, font, Brushes.Black, margin, productsHeight + fontSubTotal.Height + fontDelivery.Height + fontDiscount.Height + fontTax.Height + fontDeposit.Height + heightLine);
            }
            // Footer text, QR code and power-by line continue the stack. The QR y also adds
            // fontPhones.Height, and the power-by y adds fontBarCode.Height, each as currently
            // held in those fields.
            addInvoiceFooter(productsHeight + fontSubTotal.Height + fontDelivery.Height + fontDiscount.Height + fontTax.Height + fontDeposit.Height + fontTotal.Height + heightLine);
            addQrCode(productsHeight + fontSubTotal.Height + fontDelivery.Height + fontDiscount.Height + fontTax.Height + fontDeposit.Height + fontTotal.Height + fontFooter.Height + fontPhones.Height + heightLine);
            addPowerBy(productsHeight + fontSubTotal.Height + fontDelivery.Height + fontDiscount.Height + fontTax.Height + fontDeposit.Height + fontTotal.Height + fontFooter.Height + fontPhones.Height + fontBarCode.Height + heightLine);
        }
        /// <summary>
        /// Every row is right-aligned at widthScreen minus margin minus its measured width,
        /// stacking from productsHeight + heightLine. Amounts arrive as strings and are drawn as
        /// given, and no power-by line follows.
        /// </summary>
        public void addFooterTable(string subTotal, string service, string tax, string total, string discount = "")
        {
            subTotal = "Sub Total: " + subTotal;
            fontSubTotal = e.Graphics.MeasureString(subTotal, font);
            service = "Service: " + service;
            fontService = e.Graphics.MeasureString(service, font);
            tax = "Tax: " + tax;
            fontTax = e.Graphics.MeasureString(tax, font);
            total = "Total: " + total;
            fontTotal = e.Graphics.MeasureString(total, font);
            e.Graphics.DrawString(subTotal, font, Brushes.Black, widthScreen - margin - fontSubTotal.Width, productsHeight + heightLine);
            e.Graphics.DrawString(service, font, Brushes.Black, widthScreen - margin - fontService.Width, fontSubTotal.Height + productsHeight + heightLine);
            e.Graphics.DrawString(tax, font, Brushes.Black, widthScreen - margin - fontTax.Width, fontSubTotal.Height + fontService.Height + productsHeight + heightLine);
            // An empty discount draws nothing, yet the total's y still adds fontDiscount.Height.
            // That height is zero unless an earlier call on this instance measured a discount.
            if (discount != "")
            {
                discount = "Discount: " + discount;
                fontDiscount = e.Graphics.MeasureString(discount, font);
                e.Graphics.DrawString(discount, font, Brushes.Black, widthScreen - margin - fontDiscount.Width, fontSubTotal.Height + fontService.Height + productsHeight + fontTax.Height + heightLine);
            }
            e.Graphics.DrawString(total, font, Brushes.Black, widthScreen - margin - fontTotal.Width, productsHeight + fontSubTotal.Height + fontService.Height + fontTax.Height + fontDiscount.Height + heightLine);

            addInvoiceFooter(productsHeight + fontSubTotal.Height + fontService.Height + fontTax.Height + fontDiscount.Height + fontTotal.Height + heightLine);
            // Unlike in addFooter, the QR y here leaves out fontPhones.Height.
            addQrCode(productsHeight + fontSubTotal.Height + fontService.Height + fontTax.Height + fontDiscount.Height + fontTotal.Height + fontFooter.Height + heightLine);
        }
        /// <summary>
        /// Footer text is drawn in bold only when footerText has characters. Otherwise fontFooter
        /// keeps its earlier value (zero on a fresh instance), and callers still add its height.
        /// </summary>
        void addInvoiceFooter(float heightPosition)
        {
            // Get the string

            if (UserSession.footerText.Count() > 0)
            {

                var footer = UserSession.footerText;

                // Measure string
                fontFooter = e.Graphics.MeasureString(footer, fontBold);

                e.Graphics.DrawString(footer, fontBold, Brushes.Black, margin, heightPosition);
            }
        }
        /// <summary>
        /// Each call advances the shared counter and returns heightLine times the number of calls
        /// so far: 5, 10, 15 on a fresh instance. The counter never resets, so offsets keep growing
        /// across header, customer and later sections.
        /// </summary>
        float addHeightLine()
        {
            heightLineCount = heightLineCount + 1;
            return heightLine * (heightLineCount - 1);
        }
    }
}
