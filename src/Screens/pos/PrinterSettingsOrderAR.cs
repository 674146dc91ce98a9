/*
 * Draws an order receipt onto one print page with GDI+: a header with logo or shop name, date,
 * cashier, order number and type, then an optional customer block, then a totals footer followed
 * by footer text, a QR image and rows drawn by the base class. Each row's vertical position is the
 * sum of the heights of the rows above it, kept in SizeF fields filled by MeasureString. The
 * methods therefore depend on call order: addHeader records the sizes addCustomer starts from, and
 * the footer methods start at productsHeight and place footer text, QR image and last row using
 * heights recorded by the step before. Text is mostly right-aligned by subtracting its measured
 * width from widthScreen minus margin; labels come from LanguageHelper and shop data from
 * UserSession.
 */
using System;
using System.Drawing.Printing;
using System.Drawing;
using System.Windows.Forms;
using PosFastFood.Base;
using PosFastFood.DB.customer;
using System.Linq;
using PosFastFood.printing.order;
using System.IO;

namespace PosFastFood.Screens.pos
{
    /// <summary>
    /// Layout state lives in instance fields tied to the PrintPageEventArgs given at construction,
    /// and sizes measured by one call are read by later calls on the same instance.
    /// </summary>
    class PrinterSettingsOrderAR : BasePrinterOrderSettings, printing.IPrinterOrderSetting
    {
        /// <summary>
        /// Height of the block above the date line: logo side plus margin, or twice the shop-name
        /// height; every header and customer row is offset by it.
        /// </summary>
        private SizeF fontImage = new SizeF(0, 0);
        /// <summary>
        /// Side of the square the logo is scaled into.
        /// </summary>
        private int heightImage = 100;
        /// <summary>
        /// Header row sizes; their heights fix where addCustomer starts the customer block.
        /// </summary>
        private SizeF fontDate;
        private SizeF fontCashierName;
        private SizeF fontOrderNo;
        /// <summary>
        /// Customer row sizes start at zero and are measured only when the matching field is
        /// present; they are read only in branches that have just measured them.
        /// </summary>
        private SizeF fontCustomerName = new SizeF(0, 0);
        private SizeF fontCustomerPhone = new SizeF(0, 0);
        private SizeF fontCustomerArea = new SizeF(0, 0);
        private SizeF fontCustomerStreet = new SizeF(0, 0);
        private SizeF fontCustomerBuildingNo = new SizeF(0, 0);
        private SizeF fontCustomerFloor = new SizeF(0, 0);
        private SizeF fontCustomerFlat = new SizeF(0, 0);
        private SizeF fontCustomerNotes = new SizeF(0, 0);
        /// <summary>
        /// Footer row sizes; addFooter re-measures every optional row, from an empty string when it
        /// is absent, so offsets below do not pick up a value from an earlier call.
        /// </summary>
        private SizeF fontTotal;
        private SizeF fontSubTotal;
        private SizeF fontDelivery;
        private SizeF fontService;
        private SizeF fontTax;
        private SizeF fontDeposit;
        /// <summary>
        /// Starts at zero; addFooterTable re-measures it only when a discount is given, otherwise
        /// the total row's offset uses the field as it stands.
        /// </summary>
        private SizeF fontDiscount = new SizeF(0, 0);
        /// <summary>
        /// Set only when footer text is non-empty; otherwise it keeps its default zero size or an
        /// earlier value, and it is still added to the QR and last-row offsets.
        /// </summary>
        private SizeF fontFooter;
        private SizeF fontDeliveryName = new SizeF(0, 0);
        private float heightScreen;
        readonly float heightProductsStart;
        /// <summary>
        /// Passed only to the date DrawString call in addHeader.
        /// </summary>
        StringFormat format = new StringFormat();
        private string printer_orderNo = "180";
        Pen pen = new Pen(Color.Black);
        private string date = "";
        /// <summary>
        /// Turns on right-to-left text for every language except "en"; the constructor that takes
        /// print args does not call this one.
        /// </summary>
        PrinterSettingsOrderAR()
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
        /// Keeps the print args whose Graphics every method draws on; widthScreen is the page width
        /// less marginInvoice, e.g. 300 - 20 = 280, and right-aligned text is measured back from
        /// it.
        /// </summary>
        public PrinterSettingsOrderAR(
            PrintPageEventArgs e
            )
        {
            this.e = e;
            this.widthScreen = e.PageBounds.Width - marginInvoice;
            this.heightScreen = e.PageBounds.Height;
        }

        /// <summary>
        /// Draws the header and records fontImage, fontDate, fontCashierName and fontOrderNo for
        /// addCustomer. An empty orderDate means the current time; an empty orderType or
        /// deliveryName skips that text.
        /// </summary>
        public void addHeader(
            int orderNumber,
            string orderDate = "",
            string orderType = "",
            string deliveryName = "")
        {
            float cashierLine;
            float orderNoLine;
            // The logo is used only when the session path is non-empty and the file exists;
            // otherwise the shop name is printed in its place.
            if (DB.User.UserSession.getLogo().Count() > 0 && File.Exists(DB.User.UserSession.getLogo()))
            {
                Bitmap image = new Bitmap(DB.User.UserSession.getLogo());
                // Same x expression as the QR image in addQrCode, so both share a column; with
                // widthScreen 280, margin 10 and marginInvoice 20 the left edge is 140 - 20 - 20 +
                // 5 = 105.
                e.Graphics.DrawImage(image, new Rectangle(
                    (int)(widthScreen / 2 - margin * 2 - marginInvoice + 5), (int)margin,
                    heightImage, heightImage));
                // Disposing right after drawing releases the lock a file-loaded Bitmap holds on
                // the logo file.
                image.Dispose();
                // Adds margin so the date line sits a gap below the logo square.
                fontImage.Height = heightImage + margin;
            }
            else
            {
                fontImage = e.Graphics.MeasureString(DB.User.UserSession.shopName, fontBold);
                e.Graphics.DrawString(DB.User.UserSession.shopName, fontBold, Brushes.Black,
                    this.widthScreen / 2 - margin, margin);
                // The rule sits at twice the name's height and runs past widthScreen by margin.
                e.Graphics.DrawLine(Pens.Black, 0, this.fontImage.Height * 2,
                    this.widthScreen + margin,
                    this.fontImage.Height * 2);
                // Doubled so the following rows start below the rule, not just below the text.
                fontImage.Height *= 2;
            }

            // Without a given date the current time is formatted with the ar-AE culture; a given
            // date string is used unchanged after the label.
            if (orderDate == "")
                date = helper.language.LanguageHelper.GetString("date") + " : " +
                    DateTime.Now.ToString("dd/MM/yyyy HH:mm", new System.Globalization.CultureInfo("ar-AE"));
            else
                date = helper.language.LanguageHelper.GetString("date") + " : " +
                    orderDate;

            this.fontDate = e.Graphics.MeasureString(this.date, font);
            // Measured with padding around the label, so its width leaves a gap; the cashier name
            // is placed a further label width to the left.
            this.fontCashierName = e.Graphics.MeasureString(" : " +
                helper.language.LanguageHelper.GetString("cashier") + "  ",
                font);
            this.fontOrderNo = e.Graphics.MeasureString("  " +
                helper.language.LanguageHelper.GetString("order_no") +
                " : " + orderNumber.ToString(), font);
            // Right-aligned: x is the right edge less margin less the measured width, y is just
            // under the logo or name block.
            e.Graphics.DrawString(this.date, font, Brushes.Black,
                this.widthScreen - margin - fontDate.Width, margin + fontImage.Height, format);
            // addHeightLine() is called once per row; its return is added to the cashier row's y,
            // and the delivery name on the same row reuses it.
            cashierLine = this.addHeightLine() ;
            e.Graphics.DrawString(helper.language.LanguageHelper.GetString("cashier") + " : ", font, Brushes.Black,
                this.widthScreen - this.margin - this.fontCashierName.Width,
                this.fontDate.Height + this.margin + fontImage.Height + cashierLine);
            // x steps left by two margins and twice the label width, so the name sits beside the
            // label; its y is built from fileHeader and line rather than cashierLine.
            e.Graphics.DrawString(DB.User.UserSession.name, font, Brushes.Black,
                this.widthScreen - this.margin * 2 - this.fontCashierName.Width * 2,
                this.fontDate.Height + this.margin + fontImage.Height + this.fileHeader * (this.line - 1));
            if (deliveryName != "")
            {
                this.fontDeliveryName = e.Graphics.MeasureString(helper.language.LanguageHelper.GetString("delivery") + " : " + deliveryName, font);
                // The delivery name goes at x 0, the left end of the cashier row.
                e.Graphics.DrawString(helper.language.LanguageHelper.GetString("delivery") + " : " + deliveryName, font, Brushes.Black,
                    0, this.fontDate.Height + margin + fontImage.Height + cashierLine);
            }
            // A fresh addHeightLine() value for the order-number row.
            orderNoLine = this.addHeightLine();
            // This y also adds the base-class fontPhones height, which the order-type text on the
            // same row does not.
            e.Graphics.DrawString(helper.language.LanguageHelper.GetString("order_no") +
                " : " + orderNumber.ToString(), font, Brushes.Black,
                this.widthScreen - this.margin - this.fontOrderNo.Width,
                this.fontDate.Height + this.fontCashierName.Height + this.fontPhones.Height + this.margin + fontImage.Height
                + orderNoLine);

            if (orderType != "")
            {
                // The order type is left-aligned at margin, opposite the right-aligned order
                // number.
                e.Graphics.DrawString(helper.language.LanguageHelper.GetString("order_type") +
                    " : " + orderType, font, Brushes.Black,
                    this.margin,
                    this.fontDate.Height + this.fontCashierName.Height + this.margin + fontImage.Height
                    + orderNoLine);
            }
        }

        /// <summary>
        /// Must follow addHeader, because the block's start is the sum of the header sizes it
        /// measured. customer must not be null; a customer with id 0 or less draws nothing and only
        /// resets customerHeight.
        /// </summary>
        public void addCustomer(Customer customer)
        {
            // E.g. image block 110 + date 15 + cashier 15 + order number 15 + margin 10 gives a
            // start of 165.
            this.customerHeight = this.fontCashierName.Height + this.fontDate.Height +
           this.fontOrderNo.Height + this.margin + this.fontImage.Height;

            if (customer.id > 0)
            {
                this.fontCustomerName = e.Graphics.MeasureString(helper.language.LanguageHelper.GetString("name") +
                " : " + customer.name, font);
                this.fontCustomerPhone = e.Graphics.MeasureString(helper.language.LanguageHelper.GetString("phone") +
                    " : " + customer.phone, font);

                if (!string.IsNullOrEmpty(customer.area))
                {
                    this.fontCustomerArea = e.Graphics.MeasureString(helper.language.LanguageHelper.GetString("area") +
                        " : " + customer.area, font);
                }

                if (!string.IsNullOrEmpty(customer.street))
                {
                    this.fontCustomerStreet = e.Graphics.MeasureString(helper.language.LanguageHelper.GetString("street") +
                        " : " + customer.street, font);
                }


                if (!string.IsNullOrEmpty(customer.building))
                {
                    this.fontCustomerBuildingNo = e.Graphics.MeasureString(helper.language.LanguageHelper.GetString("building") +
                        " : " + customer.building, font);
                }


                if (!string.IsNullOrEmpty(customer.floor))
                {
                    this.fontCustomerFloor = e.Graphics.MeasureString(helper.language.LanguageHelper.GetString("floor") +
                        " : " + customer.floor, font);
                }


                if (!string.IsNullOrEmpty(customer.flat))
                {
                    this.fontCustomerFlat = e.Graphics.MeasureString(helper.language.LanguageHelper.GetString("flat") +
                        " : " + customer.flat, font);
                }

                if (!string.IsNullOrEmpty(customer.special_sign))
                {
                    this.fontCustomerNotes = e.Graphics.MeasureString(helper.language.LanguageHelper.GetString("notes") +
                        " : " + customer.special_sign, font);
                }
                // Fixed column offsets from the right margin: with widthScreen 280 they are 84,
                // 168 and 252, i.e. 30%, 60% and 90% of the width.
                var widthBuilding = 30f * widthScreen / 100;
                var widthFloor = 30f * widthScreen / 100 + widthBuilding;
                var widthFlat = 30f * widthScreen / 100 + widthFloor;

                // Each row's y is customerHeight plus its own height plus a fresh addHeightLine()
                // call, and customerHeight advances only after the row is drawn.
                e.Graphics.DrawString(helper.language.LanguageHelper.GetString("name") +
                " : " + customer.name, font, Brushes.Black,
                    this.widthScreen - this.margin - this.fontCustomerName.Width,
                    this.customerHeight
                    + this.fontCustomerName.Height + addHeightLine());

                e.Graphics.DrawString(helper.language.LanguageHelper.GetString("phone") +
                    " : " + customer.phone, font, Brushes.Black,
                    this.widthScreen - this.margin - this.fontCustomerPhone.Width,
                    this.customerHeight +
                    this.fontCustomerName.Height + this.fontCustomerPhone.Height + addHeightLine());

                // Name and phone heights are added together after both rows are drawn, since the
                // phone row's y already counted the name height.
                this.customerHeight += this.fontCustomerName.Height + this.fontCustomerPhone.Height;

                if (!string.IsNullOrEmpty(customer.area))
                {
                    e.Graphics.DrawString(helper.language.LanguageHelper.GetString("area") +
                      " : " + customer.area, font, Brushes.Black,
                        this.widthScreen - this.margin - this.fontCustomerArea.Width,
                        this.customerHeight +
                        this.fontCustomerArea.Height + addHeightLine());
                    this.customerHeight += this.fontCustomerArea.Height;
                }

                if (!string.IsNullOrEmpty(customer.street))
                {
                    e.Graphics.DrawString(helper.language.LanguageHelper.GetString("street") +
                       " : " + customer.street, font, Brushes.Black,
                           this.widthScreen - this.margin - this.fontCustomerStreet.Width,
                           this.customerHeight +
                           this.fontCustomerStreet.Height + addHeightLine());
                    this.customerHeight += this.fontCustomerStreet.Height;
                }
                // One addHeightLine() value is shared by building, floor and flat so the three sit
                // on a single row; it is taken only when at least one of them is present.
                float addHeigth = 0;

                if (!string.IsNullOrEmpty(customer.building) ||
                    !string.IsNullOrEmpty(customer.floor) ||
                    !string.IsNullOrEmpty(customer.flat))
                {
                    addHeigth = this.addHeightLine();
                }

                if (!string.IsNullOrEmpty(customer.building))
                {
                    // The x of building, floor and flat comes from the column offsets, not from
                    // their measured widths.
                    e.Graphics.DrawString(helper.language.LanguageHelper.GetString("building") +
                       " : " + customer.building, font, Brushes.Black,
                          this.widthScreen - this.margin - widthBuilding,
                           this.customerHeight + this.fontCustomerBuildingNo.Height + addHeigth);
                }
                if (!string.IsNullOrEmpty(customer.floor))
                {
                    e.Graphics.DrawString(helper.language.LanguageHelper.GetString("floor") +
                     " : " + customer.floor, font, Brushes.Black,
                        this.widthScreen - this.margin - widthFloor,
                         this.customerHeight + this.fontCustomerFloor.Height + addHeigth);
                }
                if (!string.IsNullOrEmpty(customer.flat))
                {
                    e.Graphics.DrawString(helper.language.LanguageHelper.GetString("flat") +
                     " : " + customer.flat, font, Brushes.Black,
                        this.widthScreen - this.margin - widthFlat,
                         this.customerHeight + this.fontCustomerFlat.Height + addHeigth);
                }
                // Outside every condition, so customerHeight advances by a fresh addHeightLine()
                // even when the building row was empty.
                this.customerHeight += addHeightLine();
                if (!string.IsNullOrEmpty(customer.special_sign))
                {
                    // A half-line gap goes before the notes row.
                    this.customerHeight += addHeightLine() / 2;
                    e.Graphics.DrawString(helper.language.LanguageHelper.GetString("notes") +
                        " : " + customer.special_sign, font, Brushes.Black,
                        this.widthScreen - this.margin - this.fontCustomerNotes.Width,
                        this.customerHeight +
                        this.fontCustomerNotes.Height);
                    this.customerHeight += this.fontCustomerNotes.Height;
                }
            }

        }

        /// <summary>
        /// Must follow the product rows, since it starts at productsHeight. Rows stack as subtotal,
        /// shipping, discount, tax, deposit and total; zero shipping, discount, tax or deposit
        /// skips that row, then footer text, QR image and the last row follow.
        /// </summary>
        public void addFooter(string subTotal, double tax, int shipping, string total, double deposit = 0, double discount = 0)
        {
            // Writes the deposit to the console on every call.
            System.Console.WriteLine("deposit:" + deposit.ToString());
            subTotal = helper.language.LanguageHelper.GetString("sub_total") + " : " + subTotal;
            this.fontSubTotal = e.Graphics.MeasureString(subTotal, font);

            // The first footer row sits at productsHeight plus fileHeader.
            e.Graphics.DrawString(subTotal, font, Brushes.Black,
                this.widthScreen - this.margin - this.fontSubTotal.Width,
                this.productsHeight + this.fileHeader);

            // shipping is an int and is printed with Constants.CURRENCY appended.
            if (shipping != 0)
            {
                string delivery = helper.language.LanguageHelper.GetString("shipping") + " : " + shipping.ToString() + " " + Constants.CURRENCY;
                this.fontDelivery = e.Graphics.MeasureString(delivery, font);
                e.Graphics.DrawString(delivery, font, Brushes.Black,
                    this.widthScreen - this.margin - this.fontDelivery.Width,
                    this.fontSubTotal.Height + this.productsHeight +
                    this.fileHeader);
            }
            else
            {
                // Re-measured from an empty string so the rows below use this call's size rather
                // than one left from an earlier call.
                this.fontDelivery = e.Graphics.MeasureString("", font);
            }

            if (discount != 0)
            {
                string sdiscount = helper.language.LanguageHelper.GetString("discount") + " : " + discount.ToString() + " " + Constants.CURRENCY;
                this.fontDiscount = e.Graphics.MeasureString(sdiscount, font);
                e.Graphics.DrawString(sdiscount, font, Brushes.Black,
                    this.widthScreen - this.margin - this.fontDiscount.Width,
                    this.productsHeight + this.fontSubTotal.Height +
                    this.fontDelivery.Height + fileHeader);
            }
            else
            {
                this.fontDiscount = e.Graphics.MeasureString("", font);
            }

            if (tax != 0)
            {
                string taxT = helper.language.LanguageHelper.GetString("tax") + " : " + tax.ToString() + " " + Constants.CURRENCY;
                this.fontTax = e.Graphics.MeasureString(taxT, font);
                e.Graphics.DrawString(taxT, font, Brushes.Black,
                    this.widthScreen - this.margin - this.fontTax.Width,
                    this.fontSubTotal.Height + this.productsHeight +
                    this.fontDelivery.Height + this.fontDiscount.Height + fileHeader);
            }
            else
            {
                this.fontTax = e.Graphics.MeasureString("", font);
            }

            if (deposit != 0)
            {
                string depositT = helper.language.LanguageHelper.GetString("deposit") + " : " + deposit.ToString() + " " + Constants.CURRENCY;
                this.fontDeposit = e.Graphics.MeasureString(depositT, font);
                e.Graphics.DrawString(depositT, font, Brushes.Black,
                    this.widthScreen - this.margin - this.fontDeposit.Width,
                    this.fontSubTotal.Height + this.productsHeight +
                    this.fontDelivery.Height + this.fontTax.Height + this.fontDiscount.Height + fileHeader);
                // The first space-separated token of total is parsed as a number and the deposit
                // subtracted, e.g. "50 " + currency with deposit 20 gives "30 " + currency; a
                // token that is not a number makes double.Parse throw FormatException.
                total = (double.Parse(total.Split(' ')[0]) - deposit).ToString() + " " + Constants.CURRENCY;
            }
            else
            {
                this.fontDeposit = e.Graphics.MeasureString("", font);
            }

            // The label is added only after any deposit change, because the parse above needs the
            // number first.
            total = helper.language.LanguageHelper.GetString("total") + " : " + total;

            this.fontTotal = e.Graphics.MeasureString(total, font);
            e.Graphics.DrawString(total, font, Brushes.Black,
                this.widthScreen - this.margin - this.fontTotal.Width,
                this.productsHeight + this.fontSubTotal.Height +
                this.fontDelivery.Height +
                this.fontDiscount.Height + this.fontTax.Height +
                this.fontDeposit.Height + fileHeader);
            // Footer text goes directly below the total row.
            addInvoiceFooter(this.productsHeight + this.fontSubTotal.Height +
                this.fontDelivery.Height +
                this.fontDiscount.Height + this.fontTax.Height +
                this.fontDeposit.Height + this.fontTotal.Height + fileHeader);
            // The QR offset adds fontFooter from addInvoiceFooter and the base-class fontPhones
            // height, so addInvoiceFooter must run first.
            addQrCode(this.productsHeight + this.fontSubTotal.Height +
                this.fontDelivery.Height +
                this.fontDiscount.Height + this.fontTax.Height +
                this.fontDeposit.Height + this.fontTotal.Height + this.fontFooter.Height + this.fontPhones.Height + fileHeader);

            // Adds fontBarCode, which addQrCode sets only when it draws an image, so this call
            // must come after it.
            addPowerBy(this.productsHeight + this.fontSubTotal.Height +
                this.fontDelivery.Height +
                this.fontDiscount.Height + this.fontTax.Height +
                this.fontDeposit.Height + this.fontTotal.Height +
                this.fontFooter.Height + this.fontPhones.Height + this.fontBarCode.Height + fileHeader);
        }

        /// <summary>
        /// Table variant: amounts arrive as ready-made strings with no currency appended, and
        /// subtotal, service, tax and total are always drawn. All sizes except discount are
        /// measured before anything is drawn.
        /// </summary>
        public void addFooterTable(string subTotal, string service, string tax,
            string total, string discount = "")
        {
            subTotal = helper.language.LanguageHelper.GetString("sub_total") + " : " + subTotal;
            this.fontSubTotal = e.Graphics.MeasureString(subTotal, font);

            service = helper.language.LanguageHelper.GetString("service") + " : " + service;
            this.fontService = e.Graphics.MeasureString(service, font);

            tax = helper.language.LanguageHelper.GetString("tax") + " : " + tax;
            this.fontTax = e.Graphics.MeasureString(tax, font);

            total = helper.language.LanguageHelper.GetString("total") + " : " + total;

            this.fontTotal = e.Graphics.MeasureString(total, font);
            e.Graphics.DrawString(subTotal, font, Brushes.Black,
                this.widthScreen - this.margin - this.fontSubTotal.Width,
                this.productsHeight + this.fileHeader);

            // Service sits one subtotal height below the first row.
            e.Graphics.DrawString(service, font, Brushes.Black,
                this.widthScreen - this.margin - this.fontService.Width,
                this.fontSubTotal.Height + this.productsHeight + fileHeader);

            e.Graphics.DrawString(tax, font, Brushes.Black,
                this.widthScreen - this.margin - this.fontTax.Width,
                this.fontSubTotal.Height + this.fontService.Height +
                this.productsHeight + fileHeader);
            // An empty discount skips both measuring and drawing, leaving fontDiscount as it was.
            if (discount != "")
            {
                discount = helper.language.LanguageHelper.GetString("discount") + " : " + discount;
                this.fontDiscount = e.Graphics.MeasureString(discount, font);
                e.Graphics.DrawString(discount, font, Brushes.Black,
                    this.widthScreen - this.margin - this.fontDiscount.Width,
                    this.fontSubTotal.Height + this.fontService.Height +
                    this.productsHeight + this.fontTax.Height + fileHeader);
            }
            // The total's offset includes fontDiscount in either case.
            e.Graphics.DrawString(total, font, Brushes.Black,
                this.widthScreen - this.margin - this.fontTotal.Width,
                this.productsHeight + this.fontSubTotal.Height +
                this.fontService.Height + this.fontTax.Height + this.fontDiscount.Height + fileHeader);
            // Footer text starts below the total row.
            addInvoiceFooter(productsHeight + fontSubTotal.Height +
                fontService.Height + fontTax.Height + fontDiscount.Height + fontTotal.Height + fileHeader);
            // The phones row goes under the footer text, and the QR code under the phones.
            addPhones(this.productsHeight + this.fontSubTotal.Height +
                this.fontService.Height +
                this.fontDiscount.Height + this.fontTax.Height +
                this.fontTotal.Height + this.fontFooter.Height + fileHeader);
            // The QR image goes below the phones row, counting fontFooter and fontPhones heights.
            addQrCode(productsHeight + fontSubTotal.Height +
                fontService.Height + fontTax.Height + fontDiscount.Height + fontTotal.Height + this.fontFooter.Height + this.fontPhones.Height + fileHeader);
        }


        /// <summary>
        /// Draws the session footer text in bold at the given y and records its size; empty text
        /// draws nothing and leaves fontFooter unchanged.
        /// </summary>
        private void addInvoiceFooter(float heightPosition)
        {
            // Count() on the session footer text needs it to be non-null.
            if (DB.User.UserSession.footerText.Count() > 0)
            {
                string footer = DB.User.UserSession.footerText;
                this.fontFooter = e.Graphics.MeasureString(footer, fontBold);
                // Flush with widthScreen, without the margin the other rows keep.
                e.Graphics.DrawString(footer, fontBold, Brushes.Black,
                   this.widthScreen - this.fontFooter.Width, heightPosition);
            }
        }

        /// <summary>
        /// Draws the session QR image at the given y when one is set and its file exists.
        /// </summary>
        private void addQrCode(float height)
        {

            // The existence check uses the path returned by previewImage, which is also the path
            // loaded below.
            if (DB.User.UserSession.qrcode.Count() > 0 &&
                File.Exists(DB.User.UserSession.previewImage(
                DB.User.UserSession.qrcode)))
            {
                Bitmap image = new Bitmap(DB.User.UserSession.
                    previewImage(DB.User.UserSession.qrcode));

                // A square of side sizeBarCode in the same column as the logo.
                e.Graphics.DrawImage(image, new Rectangle(
                    (int)(widthScreen / 2 - margin * 2 - marginInvoice + 5),
                    (int)height,
                    sizeBarCode, sizeBarCode));
                image.Dispose();
                // Records the image height plus margin so the row drawn after the QR image in
                // addFooter starts below it.
                fontBarCode.Height = sizeBarCode + margin;

            }
        }
    }

}
