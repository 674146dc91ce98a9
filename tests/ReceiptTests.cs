/*
 * Prints orders built in memory and checks the receipt text in English and Arabic, including a
 * table footer, a long address and a missing printer. The language is held in two shared settings.
 * English sets both, and Dispose sets both back to Arabic after every test so that later tests
 * start in Arabic.
 */
using PosFastFood.Base;
using PosFastFood.DB.customer;
using PosFastFood.DB.Order;
using PosFastFood.DB.User;
using PosFastFood.printing.order;
using System;
using System.Linq;
using Xunit;

namespace PosFastFood.Tests
{
    public class ReceiptTests : IDisposable
    {
        public ReceiptTests()
        {
            Db.Reset();
            Db.Login();
        }

        public void Dispose()
        {
            Constants.LANGUAGE = "ar";
            Properties.Settings.Default["language"] = "ar";
        }

        static Order DeliveryOrder()
        {
            // The figures agree with each other: 130 + 15 - 10 = 135, and the balance is 135 - 50
            // = 85.
            var order = new Order { shift_order_no = 7, order_type = Constants.ORDER_TYPE_DELIVERY, delivery_name = "Ali", sub_total = 130, shipping = 15, discount = 10, deposit = 50, total = 135 };
            order.customer = new Customer(3, "Sara", "0100", 15, "Maadi", "Nile", "12", "3", "5", "blue door");
            // The lines are Cola 2 × 10 = 20 and Burger 2 × 55 = 110; the 110 checked below is the
            // Burger line.
            order.carts.Add(new Cart(1, "Cola", 10, 0, 2, "cold"));
            order.carts.Add(new Cart(2, "Burger", 55, 0, 2, "no onion"));
            return order;
        }

        static void English()
        {
            Constants.LANGUAGE = "en";
            Properties.Settings.Default["language"] = "en";
        }

        [Fact]
        public void AnOrderPrintsItsLinesCustomerAndBalanceAfterTheDeposit()
        {
            English();
            string text = Pdf.Printed(() => Assert.True(OrderPrinter.print(DeliveryOrder())));
            // The expected pieces are written without spaces, such as 'OrderNo:7' and '-noonion'
            // for the note 'no onion'.
            foreach (var part in new[] { "OrderNo:7", "OrderType:Delivery", "delivery:Ali", "CustomerName:Sara", "0100",
                "Cola", "x2", "-cold", "Burger", "-noonion", "110", "SubTotal:130", "Shipping:15", "Discount:10", "Deposit:50", "Balance:85" })
            {
                Assert.Contains(part, text);
            }
        }

        [Fact]
        public void TheArabicReceiptTakesTheDepositOffTheTotalToo()
        {
            var order = DeliveryOrder();
            // 137.5 - 50 = 87.5 must appear and 137.5 must not, so this receipt shows the balance
            // in place of the total.
            order.total = 137.5;
            string text = Pdf.Printed(() => Assert.True(OrderPrinter.print(order)));
            foreach (var part in new[] { "0100", "110", "130", "87.5" })
            {
                Assert.Contains(part, text);
            }
            Assert.DoesNotContain("137.5", text);
        }

        [Fact]
        public void ATableReceiptUsesTheTableFooter()
        {
            English();
            var order = new Order { shift_order_no = 3, order_type = Constants.ORDER_TYPE_TABLE, sub_total = 100, service = 12, tax = 14, total = 126 };
            order.carts.Add(new Cart(1, "Pizza", 50, 0, 2, ""));
            // Passing true selects the table footer. Service and the total of 100 + 12 + 14 = 126
            // appear, and no balance line is printed.
            string text = Pdf.Printed(() => Assert.True(OrderPrinter.print(order, true)));
            Assert.Contains("Service:12", text);
            Assert.Contains("Total:126", text);
            Assert.DoesNotContain("Balance", text);
        }

        [Fact]
        public void ALongAddressWrapsInsideThePageAndTheArabicTableFooterPutsThePhonesUnderItsText()
        {
            English();
            var order = DeliveryOrder();
            // Fifty words, w10 to w59, make a street too long for one line, and every word must
            // still appear.
            order.customer.street = string.Join(" ", Enumerable.Range(10, 50).Select(i => "w" + i));
            string text = Pdf.Printed(() => Assert.True(OrderPrinter.print(order)));
            Assert.All(Enumerable.Range(10, 50), i => Assert.Contains("w" + i, text));

            Constants.LANGUAGE = "ar";
            UserSession.footerText = "Thanks";
            UserSession.phone1 = "0111";
            var table = new Order { shift_order_no = 3, order_type = Constants.ORDER_TYPE_TABLE, sub_total = 100, service = 12, tax = 14, total = 126 };
            table.carts.Add(new Cart(1, "Pizza", 50, 0, 2, ""));
            // The Arabic table receipt must end with the footer text followed by phone1.
            Assert.EndsWith("Thanks0111", Pdf.Printed(() => Assert.True(OrderPrinter.print(table, true))));
        }

        [Fact]
        public void APrinterThatIsNotInstalledGivesAMessage()
        {
            Db.Exec("insert into printers (name, type) values ('Kitchen', 2), ('Front', 1)");
            // Of the two printers, the type 1 'Front' is the one chosen.
            Assert.Equal("Front", OrderPrinter.printerName());
            // Front is not installed, so print returns false and shows one message naming it.
            Assert.Equal(new[] { "الطابعة غير موجودة: Front" }, Ui.Shown(() => Assert.False(OrderPrinter.print(DeliveryOrder()))));
        }
    }
}
