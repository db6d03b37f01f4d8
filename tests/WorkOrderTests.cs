/*
 * Covers what happens when the operator enters the work order field. The order's details are
 * shown, and either an open box of this station is resumed or a new box number is made and
 * recorded. Each kind of failure shows one message and leaves no box. SetNumberWay switches the
 * module's way of getting a box number, and some tests add rows or rename a column to reach a
 * branch.
 */
using Xunit;

namespace Tests
{
    public class WorkOrderTests
    {
        private static void SetNumberWay(string way)
        {
            // Tests pass 'Input By Operator' or 'None'. Left as loaded, the sample data gives
            // numbering by coding rule, as the first test shows.
            Station.Exec("update entiredba.bs_module_cfg set param_value = '" + way + "' where param_subitem = 'Inner Box Get Number'");
        }

        [Fact]
        public void WorkOrderGetsANewInnerBoxFromItsCodingRule()
        {
            using (var station = new Station())
            {
                station.Open();
                station.Enter("txtWO", "WO-0001");
                // The expected box is IB, today's date as the database formats it, and 01A.
                string box = "IB" + Station.Scalar("select to_char(localtimestamp, 'YYMMDD')") + "01A";
                Assert.Equal(box, station.Text("txtInnerbox"));
                Assert.Equal("PN-1001", station.Text("labPN"));
                Assert.Equal("PS-3", station.Text("labPackSpec"));
                Assert.Equal("WR-STD", station.Text("labWORule"));
                Assert.Equal("IB-STD", station.Text("labInnerBoxRule"));
                Assert.Equal("ACME", station.Text("labCustmer"));
                Assert.Equal("OK", station.Text("labMsg"));
                // A new number is expected in both tables: rt_workorder_innerbox ties it to the
                // work order, and rt_packinnerbox holds it open (N) at station 1.
                Assert.Equal("WO-0001", Station.Scalar("select workorder from mes.rt_workorder_innerbox where innerboxno = '" + box + "'"));
                Assert.Equal("N1", Station.Scalar("select innerboxno_status || stationid from mes.rt_packinnerbox where innerboxno = '" + box + "'"));
                // No message box is expected on success.
                Assert.Equal(0, station.Dialogs);
            }
        }

        [Fact]
        public void SerialNumberFindsItsWorkOrder()
        {
            using (var station = new Station())
            {
                station.Open();
                // A serial number typed into the work order field is expected to be replaced by
                // its own work order.
                station.Enter("txtWO", "SN0003");
                Assert.Equal("WO-0001", station.Text("txtWO"));
                Assert.Equal("PN-1001", station.Text("labPN"));
            }
        }

        [Fact]
        public void OpenBoxOfTheStationIsResumed()
        {
            using (var station = new Station())
            {
                // An open box at station 1 that already holds SN0001 is expected to be taken up
                // again.
                Station.Exec("insert into mes.rt_packinnerbox (innerboxno, workorder, stationid, innerboxno_status) values ('BOX-OPEN', 'WO-0001', 1, 'N');" +
                             "update mes.rt_serialnumber set innerboxno = 'BOX-OPEN' where serialnumber = 'SN0001'");
                station.Open();
                station.Enter("txtWO", "WO-0001");
                Assert.Equal("BOX-OPEN", station.Text("txtInnerbox"));
                Assert.Equal("1", station.Text("labQty"));
                // Resuming is expected to record no new number.
                Assert.Equal("0", Station.Scalar("select count(*) from mes.rt_workorder_innerbox"));
            }
        }

        [Fact]
        public void InputByOperatorLeavesTheBoxToTheOperator()
        {
            using (var station = new Station())
            {
                SetNumberWay("Input By Operator");
                station.Open();
                station.Enter("txtWO", "WO-0001");
                Assert.Equal("", station.Text("txtInnerbox"));
                Assert.Equal("OK", station.Text("labMsg"));
                // No box is opened until the operator enters one.
                Assert.Equal("0", Station.Scalar("select count(*) from mes.rt_packinnerbox"));
            }
        }

        /// <summary>
        /// SN9001 is entered in the last two rows so that the module reaches WO-0002. A null in the
        /// last column then gives the pack specification error, and the unknown rule WR-NONE gives
        /// the coding rule error. The messages are expected exactly as they are spelled.
        /// </summary>
        [Theory]
        [InlineData("WO-NONE", "", "Work Order Error !!")]
        [InlineData("SN9001", "insert into mes.rt_workorder values ('WO-0002', 1, 'MODEL-X', 1, 'WR-STD', null)", "Pack Specifiaction Error !!")]
        [InlineData("SN9001", "insert into mes.rt_workorder values ('WO-0002', 1, 'MODEL-X', 1, 'WR-NONE', 1)", "Inner Box NO. Coding Rule Error !!")]
        public void WorkOrderErrorsAreShown(string entered, string workOrder, string message)
        {
            using (var station = new Station())
            {
                // An empty string means that no rows are added.
                if (workOrder != "")
                    Station.Exec(workOrder + "; insert into mes.rt_serialnumber (serialnumber, workorder) values ('SN9001', 'WO-0002')");
                station.Open();
                station.Enter("txtWO", entered);
                Assert.StartsWith(message, station.Text("labMsg"));
                Assert.Equal(1, station.Dialogs);
                Assert.Equal("", station.Text("txtInnerbox"));
            }
        }

        [Theory]
        [InlineData("mes.rt_workorder", "model_name")]
        [InlineData("mes.rt_serialnumber", "innerboxno")]
        public void CodingRuleQueryFailingOnTheServerGetsNoBox(string table, string column)
        {
            using (var station = new Station())
            {
                // Renaming a column makes the module's SQL fail in PostgreSQL. SocketClient
                // catches the error and marks the datagram Fail instead of throwing.
                Station.Exec("alter table " + table + " rename column " + column + " to gone");
                try
                {
                    station.Open();
                    station.Enter("txtWO", "WO-0001");
                }
                finally
                {
                    // The rename is undone in finally, so the column is back for the next test
                    // even if Open or Enter throws.
                    Station.Exec("alter table " + table + " rename column gone to " + column);
                }
                Assert.StartsWith("Inner Box NO. Coding Rule Error !!", station.Text("labMsg"));
                // Two message boxes are expected here, against one for the other errors.
                Assert.Equal(2, station.Dialogs);
                Assert.Equal("", station.Text("txtInnerbox"));
                // Nothing is recorded for the work order when the rule query fails.
                Assert.Equal("0", Station.Scalar("select count(*) from mes.rt_workorder_innerbox"));
            }
        }

        [Fact]
        public void NoneIsNoWayToGetABox()
        {
            using (var station = new Station())
            {
                SetNumberWay("None");
                station.Open();
                station.Enter("txtWO", "WO-0001");
                // With 'None' as the way, the module is expected to refuse to get a box and to
                // show one message box.
                Assert.StartsWith("Unknow How to Get New Inner Box NO. !!", station.Text("labMsg"));
                Assert.Equal(1, station.Dialogs);
            }
        }
    }
}
