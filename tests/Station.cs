/*
 * Gives each test the sample database loaded anew and a packing window opened as Example.Program
 * opens it. The constructor reloads db/data.sql, copies the module's files beside the test host
 * when needed, and starts a timer that closes and counts message boxes. Open shows the window,
 * Enter types into a field and calls its KeyDown handler, Get and Text read private controls by
 * reflection, and Pump runs the message loop so queued work finishes. Tests run one at a time
 * because they share one database and one program folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Npgsql;
using SELRANEX;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // The packing window opened as the example opens it, on the sample database loaded anew;
    // message boxes that it shows are closed and counted.
    public class Station : IDisposable
    {
        /// <summary>
        /// The tests add translations here after Open, and RefreshChild applies them.
        /// </summary>
        public readonly SELRANEXLanguage Language = new SELRANEXLanguage();
        public Form Parent;
        public mPKOKPtoNewWOSN.fMain Window;
        public int Dialogs;
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread through the message loop, so it also ticks
        /// inside the loop a modal message box runs. That is what lets it close boxes that would
        /// otherwise block the test.
        /// </summary>
        private readonly Timer closer = new Timer { Interval = 50 };

        // The module's files that go to the program's folder, where that is not the test's own folder.
        private static readonly string[] Files = Path.GetFullPath(Application.StartupPath) == Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory).TrimEnd('/')
            ? new string[0] : new[] { "MKTClient.cfg", Path.Combine("Label", "InnerBox.sql") };

        public Station()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Searches upward from the test's folder to the first one holding db/data.sql.
            while (!File.Exists(Path.Combine(root, "db", "data.sql")))
                root = Path.GetDirectoryName(root);
            // The whole script runs as one command, putting the sample rows back before each test.
            Exec(File.ReadAllText(Path.Combine(root, "db", "data.sql")));
            // The module reads its files from the program's folder, which is the test host's.
            foreach (string file in Files)
            {
                // Creates the Label subfolder before InnerBox.sql is copied into it.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Application.StartupPath, file)));
                // Overwriting replaces a copy left, or changed, by an earlier test.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(Application.StartupPath, file), true);
            }
            closer.Tick += (s, e) =>
            {
                // Message boxes are found among the open forms by the class name MessageBoxForm.
                // ToList copies the list first, because closing a form changes
                // Application.OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    Dialogs++;
                    f.Close();
                }
            };
            closer.Start();
        }

        public static void Exec(string sql)
        {
            using (var connection = new NpgsqlConnection(Example.Program.ConnectionString))
            {
                connection.Open();
                // Each call opens its own connection, separate from the module's.
                new NpgsqlCommand(sql, connection).ExecuteNonQuery();
            }
        }

        public static string Scalar(string sql)
        {
            using (var connection = new NpgsqlConnection(Example.Program.ConnectionString))
            {
                connection.Open();
                // A null or DBNull result becomes an empty string through Convert.ToString, so
                // tests compare text only.
                return Convert.ToString(new NpgsqlCommand(sql, connection).ExecuteScalar());
            }
        }

        public void Open()
        {
            Parent = new Form { IsMdiContainer = true };
            object socket = Example.Program.NewSocket();
            SELRANEXUser user = Example.Program.NewUser();
            // Passing Language here is what lets the tests translate the window later.
            mPKOKPtoNewWOSN.fMain.ShowForm(ref Parent, ref socket, ref user, Example.Program.FunctionID, Language);
            // Show is used instead of Application.Run, so the test keeps control and pumps
            // messages itself.
            Parent.Show();
            // ShowForm is expected to add exactly one MDI child, the packing window.
            Window = (mPKOKPtoNewWOSN.fMain)Parent.MdiChildren[0];
            Pump();
        }

        public static void Pump()
        {
            // Twenty rounds of 5 ms make about 100 ms, twice the closer's interval.
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
        }

        public T Get<T>(string name)
        {
            // Reads a private field of fMain by its control name. A name that matches no field
            // makes GetField return null, which then throws.
            return (T)typeof(mPKOKPtoNewWOSN.fMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Window);
        }

        public string Text(string name)
        {
            return Get<Control>(name).Text;
        }

        // Types into a field and presses Enter, as the operator does.
        public void Enter(string field, string text)
        {
            Get<TextBox>(field).Text = text;
            // The handler is found by the name field + "_KeyDown" and called directly with Enter,
            // instead of a key being sent to the window.
            typeof(mPKOKPtoNewWOSN.fMain).GetMethod(field + "_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Window, new object[] { Get<TextBox>(field), new KeyEventArgs(Keys.Enter) });
            Pump();
        }

        public void Dispose()
        {
            // The timer is stopped first, then disposing Parent also disposes its MDI child, and a
            // pump lets the closing finish before the copied files are deleted.
            closer.Dispose();
            Parent?.Dispose();
            Pump();
            foreach (string file in Files)
                File.Delete(Path.Combine(Application.StartupPath, file));
        }
    }
}
