using System.Data;
using System.IO;
using System.Windows.Forms;
using mPKOKPtoNewWOSN;
using Xunit;

namespace Tests
{
    public class PackingTests
    {
        private static string FirstBox()
        {
            // The number is IB, then today's date as the database formats it, then sequence 01 and
            // letter A.
            return "IB" + Station.Scalar("select to_char(localtimestamp, 'YYMMDD')") + "01A";
        }

        private static void InputByOperator()
        {
            // Every setting row with this param_subitem is changed. Tests call this before Open.
            Station.Exec("update entiredba.bs_module_cfg set param_value = 'Input By Operator' where param_subitem = 'Inner Box Get Number'");
        }

        [Fact]
        public void BoxEnteredByHandIsOpened()
        {
            using (var station = new Station())
            {
                // With numbering left to the operator, a typed box number that is not in the
                // database is expected to be opened at once. It should get status N, the entered
                // work order and station 1.
                InputByOperator();
                station.Open();
                station.Enter("txtWO", "WO-0001");
                station.Enter("txtInnerbox", "HAND-01");
                Assert.Equal("OK", station.Text("labMsg"));
                Assert.Equal("N WO-0001 1", Station.Scalar("select innerboxno_status || ' ' || workorder || ' ' || stationid from mes.rt_packinnerbox where innerboxno = 'HAND-01'"));
            }
        }

        [Fact]
        public void SerialNumberIsPackedAndCounted()
        {
            using (var station = new Station())
            {
                station.Open();
                station.Enter("txtWO", "WO-0001");
                station.Enter("txtSN", "SN0001");
                Assert.Equal("OK", station.Text("labMsg"));
                // After one serial number, labQty and labTotal are expected to show 1 and labBoxs
                // 0. labBoxs becomes 1 once the box is closed, as the next test shows.
                Assert.Equal("1", station.Text("labQty"));
                Assert.Equal("1", station.Text("labTotal"));
                Assert.Equal("0", station.Text("labBoxs"));
                // The serial number row is expected to point to the box that was numbered when the
                // work order was entered.
                Assert.Equal(FirstBox(), Station.Scalar("select innerboxno from mes.rt_serialnumber where serialnumber = 'SN0001'"));
            }
        }

        [Fact]
        public void ClosedBoxPrintsItsLabelAndTheNextBoxIsGiven()
        {
            using (var station = new Station())
            {
                station.Open();
                station.Enter("txtWO", "WO-0001");
                station.Enter("txtSN", "SN0001");
                var printed = new StringWriter();
                TextWriter output = System.Console.Out;
                System.Console.SetOut(printed);
                try
                {
                    station.Get<Button>("button1").PerformClick();
                    // Pumping lets the work queued by the click run before the output is read.
                    Station.Pump();
                }
                finally
                {
                    System.Console.SetOut(output);
                }
                string box = FirstBox();
                // The label is expected as its type, InnerBox, then one name;value field per line.
                // Carriage returns are removed so the comparison holds whatever line ending
                // Console.WriteLine uses.
                Assert.Equal("Label InnerBox\ninnerboxno;" + box + "\nworkorder;WO-0001\nserialnumber;SN0001\n", printed.ToString().Replace("\r", ""));
                // A box closed with the button is expected to get status Y and closed type Manual.
                Assert.Equal("Y Manual", Station.Scalar("select innerboxno_status || ' ' || closed_type from mes.rt_packinnerbox where innerboxno = '" + box + "'"));
                // The next box is expected to differ from the closed one only in its last letter,
                // A becoming B.
                Assert.Equal(box.Replace("01A", "01B"), station.Text("txtInnerbox"));
                Assert.Equal("1", station.Text("labBoxs"));
            }
        }

        [Fact]
        public void RefreshChildTranslatesTheWindowAgain()
        {
            using (var station = new Station())
            {
                station.Open();
                // Translations are added after Open, so only the RefreshChild call can bring them
                // into the window.
                station.Language.Translations["Packing"] = "包裝";
                station.Language.Translations["Close Inner Box"] = "封箱";
                station.Window.RefreshChild(null);
                // The title is built as module_name:function_name from the user's ModuleFunction
                // row, with the module name translated. labTitle is only checked for its start
                // because more text may follow.
                Assert.Equal("包裝:Inner Box Packing by W/O", station.Window.Text);
                Assert.StartsWith("包裝:Inner Box Packing by W/O", station.Text("labTitle"));
                Assert.Equal("封箱", station.Text("button1"));
                station.Language.Translations.Clear();
                station.Window.RefreshChild(null);
                Assert.Equal("Close Inner Box", station.Text("button1"));
            }
        }

        [Fact]
        public void DisplayDataMapsHeadersAndFields()
        {
            Assert.Equal("FAULT_LEVEL", DisplayData.GetFieldName("Level", DisplayData.ColumnHeader, DisplayData.ColumnField));
            // A header missing from ColumnHeader is expected to map to FAULT_CODE rather than to
            // nothing.
            Assert.Equal("FAULT_CODE", DisplayData.GetFieldName("Unknown", DisplayData.ColumnHeader, DisplayData.ColumnField));
            var column = new DataGridViewTextBoxColumn { HeaderText = "modify_user" };
            // A column whose header is a field name from ColumnField2 is expected to be renamed to
            // its header and widened to 120, with true returned. A header found in neither list
            // gives false.
            Assert.True(DisplayData.GetHeaderName(column, DisplayData.ColumnHeader2, DisplayData.ColumnField2, DisplayData.ColumnWidth2));
            Assert.Equal("Modify User", column.HeaderText);
            Assert.Equal(120, column.Width);
            Assert.False(DisplayData.GetHeaderName(new DataGridViewTextBoxColumn { HeaderText = "other" }, DisplayData.ColumnHeader, DisplayData.ColumnField, DisplayData.ColumnWidth));
        }

        [Theory]
        [InlineData("SN9001", "Serial Number belongs to Work Order WO-0002")]
        [InlineData("SN0001", "Serial Number already packed in Inner Box ")]
        [InlineData("SN-NONE", "Serial Number not Found !!")]
        [InlineData("SN0004", "Inner Box Full !! ")]
        public void SerialNumberIsRefused(string serialNumber, string message)
        {
            using (var station = new Station())
            {
                // SN9001 is placed under a second work order so that it can be refused as
                // belonging elsewhere.
                Station.Exec("insert into mes.rt_workorder values ('WO-0002', 1, 'MODEL-X', 1, 'WR-STD', 1);" +
                             "insert into mes.rt_serialnumber (serialnumber, workorder) values ('SN9001', 'WO-0002')");
                station.Open();
                station.Enter("txtWO", "WO-0001");
                // Three serial numbers are packed first, so SN0004 meets a full box and SN0001 is
                // a repeat.
                foreach (string packed in new[] { "SN0001", "SN0002", "SN0003" })
                    station.Enter("txtSN", packed);
                int dialogs = station.Dialogs;
                station.Enter("txtSN", serialNumber);
                // Messages are compared by their start, since text may follow the fixed part.
                Assert.StartsWith(message, station.Text("labMsg"));
                // Each refusal is expected to show exactly one more message box than before it.
                Assert.Equal(dialogs + 1, station.Dialogs);
                // The box still holds three serial numbers after the refusal.
                Assert.Equal("3", Station.Scalar("select count(*) from mes.rt_serialnumber where innerboxno = '" + FirstBox() + "'"));
            }
        }

        [Theory]
        [InlineData("'WO-0001', 1, 'Y'", "Inner Box NO. Closed !!")]
        [InlineData("'WO-0002', 1, 'N'", "Inner Box NO. belongs to Work Order WO-0002")]
        public void InnerBoxIsRefused(string box, string message)
        {
            using (var station = new Station())
            {
                InputByOperator();
                Station.Exec("insert into mes.rt_workorder values ('WO-0002', 1, 'MODEL-X', 1, 'WR-STD', 1);" +
                             "insert into mes.rt_packinnerbox (innerboxno, workorder, stationid, innerboxno_status) values ('BOX-X', " + box + ")");
                station.Open();
                station.Enter("txtWO", "WO-0001");
                station.Enter("txtInnerbox", "BOX-X");
                Assert.StartsWith(message, station.Text("labMsg"));
                Assert.Equal(1, station.Dialogs);
            }
        }
    }
}
