/*
 * Calls the database services directly in two tests, each starting from an emptied database with
 * the admin logged in and a shift open. The first test runs against a connection whose password is
 * refused. There, each call is expected to give its failure value (an id of -1, false or an empty
 * date) rather than throw. The second test runs under a German culture and checks that fractional
 * prices, totals, payments, returns and salaries reach the orders and other tables with their
 * fractions intact.
 */
using PosFastFood.DB;
using PosFastFood.DB.customer;
using PosFastFood.DB.Discount;
using PosFastFood.DB.Expenses;
using PosFastFood.DB.Notes;
using PosFastFood.DB.Order;
using PosFastFood.DB.PayLater;
using PosFastFood.DB.report;
using PosFastFood.DB.Returns;
using PosFastFood.DB.Supplier;
using PosFastFood.DB.Suppliers.InvoicePayment;
using PosFastFood.DB.Table;
using PosFastFood.DB.Worker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Xunit;

namespace PosFastFood.Tests
{
    public class ServiceTests
    {
        public ServiceTests()
        {
            Db.Reset();
            Db.Login();
        }

        [Fact]
        public void WhenTheDatabaseRefusesTheServicesGiveTheirEmptyResults()
        {
            // Only the password in the connection string changes, so the server is reached but
            // refuses the login.
            Properties.Settings.Default["connection"] = Db.Connection.Replace("pwd=pos", "pwd=refused");
            var auth = new AuthService();
            var carts = new List<Cart> { new Cart(1, "Tea", 5, 0, 1, "") };
            // These four calls have no result to check; the test only needs them to return without
            // an exception.
            auth.createLog(1);
            auth.openShift(1);
            auth.updateShift();
            auth.retrieveSettings();
            Assert.False(auth.checkAdmin("1234"));
            Assert.False(auth.updateSettings("Shop", "", "", "PDF", "0", "0", "", 0, 0, 0, 0, "", ""));
            Assert.Equal(-1, auth.addUser("a", "1", "2").id);
            Assert.Equal(-1, auth.getLastUserId());
            Assert.Equal(-1, new DiscountService().addDiscount("d", "5").id);
            Assert.Equal(-1, new OrderService().createOrder(new Order()).id);
            Assert.Equal(-1, new CategoryService().addCategory("c").id);
            Assert.Equal(-1, new TableService().addTable("t").id);
            Assert.False(new TableService().createTableOrder(1, 1, carts));
            Assert.False(new TableService().updateCartWithDeleted(carts, carts));
            Assert.Equal("", new ReportService().getCurrentShift().date);
            Assert.Equal(-1, new InvoicePaymentService().addInvoicePayment("5", 1, 1).id);
            Assert.Equal(-1, new InvoiceService().addInvoice("i", "5", 1).id);
            Assert.Equal(-1, new SupplierService().addSupplier("s", "", "").id);
            Assert.Equal(-1, new ExpensesService().addExpenses("e", 1, 1).id);
            Assert.Equal(-1, new WorkerService().addWorker("w", "", "", 1).id);
            Assert.Equal(-1, new WorkerService().addLoan(1, "l", 1, 1).id);
            Assert.Equal(-1, new Noteservice().addNotes("n", "").id);
            var customers = new CustomerService();
            Assert.Equal(-1, customers.addCustomer("c", "1", "0", "", "", "", "", "", "").id);
            Assert.Equal(-1, customers.updateCustomer(1, "c", "1", "0", "", "", "", "", "", "").id);
            Assert.Equal(-1, customers.getCustomer(1).id);
        }

        [Fact]
        public void FractionalAmountsAreStoredWholeUnderACommaCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes decimals with a comma, so an amount formatted with the current culture
            // would read 55,5 instead of 55.5; the finally block puts the thread's culture back
            // for the tests that run after this one.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var order = new Order { sub_total = 55.5, discount = 0.5, service = 1.5, tax = 7.7, total = 64.2 };
                order.carts.Add(new Cart(1, "Tea", 27.75, 0, 2, "", 20.5));
                var orders = new OrderService();
                Assert.True(orders.saveOrder(order));
                // The join gives one row for the single cart, and concat_ws shows each value as
                // the server stored it.
                Assert.Equal("55.5 0.5 1.5 7.7 64.2 27.75 20.5", Db.Scalar("select concat_ws(' ', sub_total, discount, service, tax, total, product_price, product_wholesale_price) from orders join order_products on order_id = orders.id"));
                order.total = 70.5;
                // Both calls must succeed; the order's new total and the separately set discount
                // are then read back together.
                Assert.True(orders.updateOrder(order.id, order) && orders.updateDiscount(order.id, 1.5));
                Assert.Equal("70.5 1.5", Db.Scalar("select concat_ws(' ', total, discount) from orders"));
                order.total = 80.5;
                Assert.True(orders.updateOrderAndFinish(order));
                Assert.Equal("80.5", Db.Scalar("select concat(total) from orders"));

                // Both services write to pay_later_invoice_collect, so the two rows, in insertion
                // order, carry 12.5 and 2.5.
                Assert.True(new OrderPayLaterService().collect(order.id, 12.5) && new PayLaterService().addPayLaterInvocie(order.id, 2.5));
                Assert.Equal("12.5,2.5", Db.Scalar("select group_concat(cost order by id) from pay_later_invoice_collect"));
                // An empty dictionary is passed as the second argument; the returned line keeps
                // the cart's 27.75 price.
                Assert.True(new ReturnService().addReturnModel(order.carts, new Dictionary<int, int>()));
                Assert.Equal("27.75", Db.Scalar("select concat(product_price) from returns"));
                // Creating and then updating the table order for the same order id must both
                // succeed, and the first order_products row still reads 27.75 afterwards.
                Assert.True(new TableService().createTableOrder(order.id, 1, order.carts));
                Assert.True(new TableService().updateTableOrder(order.id, 1, order.carts));
                Assert.Equal("27.75", Db.Scalar("select concat(product_price) from order_products"));

                // Each service returns the record it added or updated, so the fraction is checked
                // on the returned cost or salary.
                Assert.Equal(2.5, new ExpensesService().addExpenses("gas", 2.5, 1).cost);
                var workers = new WorkerService();
                Assert.Equal(1500.5, workers.addWorker("Ali", "0122", "chef", 1500.5).salary);
                Assert.Equal(1600.5, workers.updateWorker(1, "Ali", "0122", "chef", 1600.5).salary);
                Assert.Equal(30.5, workers.addLoan(1, "rent", 30.5, 1).cost);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
