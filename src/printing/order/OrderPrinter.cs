using PosFastFood.Base;
using PosFastFood.DB.Order;
using PosFastFood.DB.printer;
using PosFastFood.DB.User;
using PosFastFood.Screens.pos;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace PosFastFood.printing.order
{
    /// <summary>
    /// Prints an order's receipt, for every screen that saves or reprints one.
    /// </summary>
    class OrderPrinter
    {
        /// <summary>
        /// The orders printer of the settings, else the settings' printer name.
        /// </summary>
        public static string printerName()
        {
            Printer printer = new PrinterService().getPrinters().FirstOrDefault(p =>
                p.type == Constants.PRINTER_ORDERS || p.type == Constants.PRINTER_KITCHEN_AND_ORDERS);
            return printer != null ? printer.name : UserSession.printerName;
        }

        /// <summary>
        /// False when the printer is not installed.
        /// </summary>
        public static bool print(Order order, bool table = false)
        {
            PrintDocument document = printDocument("order " + order.shift_order_no);
            if (document == null)
            {
                return false;
            }
            document.PrintPage += (sender, e) => draw(e, order, table);
            document.Print();
            return true;
        }

        /// <summary>
        /// A document for the orders printer; null, with a message, when that printer is not
        /// installed.
        /// </summary>
        public static PrintDocument printDocument(string documentName)
        {
            string name = printerName();
            if (!PrinterSettings.InstalledPrinters.Cast<string>().Contains(name))
            {
                MessageBox.Show("الطابعة غير موجودة: " + name);
                return null;
            }
            PrintDocument document = new PrintDocument();
            document.PrinterSettings.PrinterName = name;
            document.DocumentName = documentName;
            // Under Mono text is placed in points while lines and images follow the page unit:
            // points scaled to 1/100 inch put both on one scale for what is drawn after this.
            document.PrintPage += (sender, e) =>
            {
                e.Graphics.PageUnit = GraphicsUnit.Point;
                e.Graphics.ScaleTransform(0.72f, 0.72f);
            };
            return document;
        }

        private static void draw(PrintPageEventArgs e, Order order, bool table)
        {
            IPrinterOrderSetting layout = Constants.LANGUAGE == Constants.LANGUAGE_AR
                ? (IPrinterOrderSetting)new PrinterSettingsOrderAR(e)
                : new PrinterSettingsOrder(e);
            layout.addHeader(order.shift_order_no, order.date, Constants.getOrderType(order.order_type), order.delivery_name);
            layout.addCustomer(order.customer);
            layout.addProducts(order.carts);
            if (table)
            {
                layout.addFooterTable(order.sub_total.ToString(), order.service.ToString(), order.tax.ToString(),
                    order.total.ToString(), order.discount > 0 ? order.discount.ToString() : "");
            }
            else
            {
                layout.addFooter(order.sub_total.ToString(), order.tax, order.shipping, order.total.ToString(), order.deposit, order.discount);
            }
        }
    }
}
