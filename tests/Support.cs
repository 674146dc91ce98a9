using MySql.Data.MySqlClient;
using PosFastFood.DB.User;
using PosFastFood.Screens;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PosFastFood.Tests
{
    /// <summary>
    /// The test database (pos_test, loaded by scripts/db-start.sh pos_test), emptied before each test.
    /// </summary>
    static class Db
    {
        public const string Connection = "server=127.0.0.1;port=3306;database=pos_test;uid=pos;pwd=pos;charset=utf8mb4;SslMode=None";

        static readonly string[] Tables = { "users", "logs", "shifts", "settings", "categories", "products", "discounts",
            "expenses", "notes", "orders", "order_products", "pay_later_invoice_collect", "customers", "returns", "suppliers",
            "invoices", "invoice_payment", "tables", "workers", "worker_loans", "printers" };

        public static void Reset()
        {
            Properties.Settings.Default["connection"] = Connection;
            Exec(string.Join(" ", Tables.Select(t => "TRUNCATE TABLE " + t + ";")) +
                " INSERT INTO settings (name, printer_name, service_type) VALUES ('Shop', 'PDF', 1);");
            UserSession.id = 0;
            UserSession.type = 0;
            UserSession.logId = 0;
            UserSession.shiftId = 0;
            Screens.pos.PosScreen.instance = null;
            Screens.pos.barcode.PosBarCodeScreen.instance = null;
            Screens.pos.tables.PosTableDetailsScreen.instance = null;
        }

        /// <summary>
        /// Logs in as the program does (the first login registers the admin), so a user, a log and a
        /// shift are open.
        /// </summary>
        public static Form Login(string name = "admin", string password = "1234")
        {
            return new LoginScreen().login(name, password);
        }

        public static void Exec(string sql)
        {
            using (var connection = new MySqlConnection(Connection))
            {
                connection.Open();
                new MySqlCommand(sql, connection).ExecuteNonQuery();
            }
        }

        public static string Scalar(string sql)
        {
            using (var connection = new MySqlConnection(Connection))
            {
                connection.Open();
                return Convert.ToString(new MySqlCommand(sql, connection).ExecuteScalar());
            }
        }
    }

    /// <summary>
    /// Reaches a screen's controls and handlers as its own events do, and answers its message boxes.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object form, string name)
        {
            for (var type = form.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, Any);
                if (field != null) return (T)field.GetValue(form);
            }
            throw new MissingFieldException(form.GetType().Name, name);
        }

        public static void Type(object form, string control, string text)
        {
            Get<Control>(form, control).Text = text;
        }

        /// <summary>
        /// Types into the customers' search box as a user does, then stops the box's delayed
        /// search, which would otherwise run into later tests.
        /// </summary>
        public static void Search(CustomersScreen customers, string phone)
        {
            Type(customers, "tb_search", phone);
            Get<Timer>(customers, "_tmrDelaySearch").Stop();
        }

        public static string Text(object form, string control)
        {
            return Get<Control>(form, control).Text;
        }

        public static object Call(object form, string method, params object[] args)
        {
            MethodInfo found = null;
            for (var type = form.GetType(); found == null; type = type.BaseType)
            {
                found = type.GetMethods(Any).FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
            }
            try
            {
                return found.Invoke(form, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Runs a click handler (sender, EventArgs).
        /// </summary>
        public static void Click(object form, string handler)
        {
            Call(form, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Runs the action, closing each window it shows: gives the texts of its message boxes
        /// and the type names of its other forms, which the answer may fill in and confirm first.
        /// </summary>
        public static List<string> Shown(Action action, Action<Form> answer = null)
        {
            var shown = new List<string>();
            var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !seen.Contains(f)).ToList())
                {
                    seen.Add(form);
                    bool box = form.GetType().Name == "MessageBoxForm";
                    shown.Add(box ? (string)form.GetType().GetField("msgbox_text", Any).GetValue(form) : form.GetType().Name);
                    // answered from the dialog's own loop, so that what the answer shows is
                    // handled by later ticks
                    form.BeginInvoke(new Action(() =>
                    {
                        if (!box && answer != null)
                        {
                            answer(form);
                        }
                        if (!form.IsDisposed)
                        {
                            form.Close();
                        }
                    }));
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return shown;
        }

        public static List<List<string>> Rows(object form, string grid)
        {
            return Get<DataGridView>(form, grid).Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToList()).ToList();
        }
    }
}

namespace PosFastFood.Tests
{
    /// <summary>
    /// What the CUPS PDF printer wrote for the jobs that an action printed, as text without
    /// white space (text taken from a right-to-left page breaks words at random).
    /// </summary>
    static class Pdf
    {
        static readonly string Folder = System.IO.Path.Combine(System.Environment.GetEnvironmentVariable("HOME"), "PDF");

        public static string Printed(System.Action print)
        {
            var before = System.IO.Directory.Exists(Folder) ? System.IO.Directory.GetFiles(Folder, "*.pdf") : new string[0];
            print();
            for (int i = 0; i < 120; i++)
            {
                System.Threading.Thread.Sleep(250);
                if (!System.IO.Directory.Exists(Folder)) continue;
                var added = System.IO.Directory.GetFiles(Folder, "*.pdf").Except(before).ToList();
                if (added.Count == 0) continue;
                System.Threading.Thread.Sleep(500);
                return Regex.Replace(string.Join("", added.Select(ToText)), @"\s", "");
            }
            return "";
        }

        static string ToText(string pdf)
        {
            var info = new System.Diagnostics.ProcessStartInfo("pdftotext", "-layout \"" + pdf + "\" -")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (var process = System.Diagnostics.Process.Start(info))
            {
                string text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return text;
            }
        }
    }
}
