// The client program's part, and no more: an MDI window, a connection to the application server
// (here the SELRANEX stand-in on PostgreSQL), the signed-in user with this function, and the module.
using System;
using System.Data;
using System.Windows.Forms;
using SELRANEX;
using SELRANEX.APClient;

namespace Example
{
    public static class Program
    {
        public const string FunctionID = "101";

        public static SELRANEXUser NewUser()
        {
            var user = new SELRANEXUser { UserID = "OP01" };
            foreach (string column in new[] { "FUNCTIONID", "moduleid", "module_name", "function_name", "function_filename" })
                user.ModuleFunction.Columns.Add(column);
            user.ModuleFunction.Rows.Add(FunctionID, "7", "Packing", "Inner Box Packing by W/O", "mPKOKPtoNewWOSN.dll");
            return user;
        }

        public static readonly string ConnectionString = Environment.GetEnvironmentVariable("MES_DB") ?? "Host=localhost;Username=mes;Password=mes;Database=mes";

        public static object NewSocket()
        {
            return new SocketClient(ConnectionString);
        }

        [STAThread]
        static void Main()
        {
            Form parent = new Form { IsMdiContainer = true, Text = "SELRANEX", Width = 1000, Height = 700 };
            object socket = NewSocket();
            SELRANEXUser user = NewUser();
            mPKOKPtoNewWOSN.fMain.ShowForm(ref parent, ref socket, ref user, FunctionID, new SELRANEXLanguage());
            Application.Run(parent);
        }
    }
}
