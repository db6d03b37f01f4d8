/*
 * Checks the Coding numbering rule against the sample database. Expand builds a rule from a coding
 * string, default characters of the same length and optional user-defined sets, then lets the rule
 * read the work order's starting number through a SocketClient and expands it to the given
 * quantity. Each test creates a Station only to reload the sample data and count message boxes,
 * and some first record numbers as used so that the starting point moves.
 */
using mPKOKPtoNewWOSN;
using SELRANEX;
using SELRANEX.APClient;
using Xunit;

namespace Tests
{
    // The Coding control's numbering, on the sample work order WO-0001 (customer ACME, PN-1001, MODEL-X).
    public class CodingTests
    {
        /// <summary>
        /// Coding and default strings line up character by character, as the expected values show:
        /// in "AASS" with "BX00" the two A places keep "BX" and the two S places hold the sequence.
        /// GetStartNO must return true before the quantity is set, or the test fails at once.
        /// </summary>
        private static string[] Expand(string coding, string defaults, int quantity, params string[] userDefine)
        {
            DisplayData.Language = new SELRANEXLanguage();
            var rule = new Coding();
            rule.SetCodingString(coding);
            rule.SetDefaultString(defaults);
            rule.SetUserDefine(userDefine);
            SocketClient socket = (SocketClient)Example.Program.NewSocket();
            Assert.True(rule.GetStartNO(ref socket, "WO-0001"));
            rule.SetQty(quantity);
            return rule.GetExpSN();
        }

        [Fact]
        public void DateAndFieldLetters()
        {
            // The date letters are compared with PostgreSQL's to_char of the same pattern, so the
            // expected value follows the day the test runs. After the date, CCCC is expected as
            // ACME, PPPP as the last four characters of PN-1001, LL as "-X" from MODEL-X, A as the
            // default Z and S as 0.
            using (new Station())
                Assert.Equal(new[] { Station.Scalar("select to_char(localtimestamp, 'YYMMDDWW')") + "ACME1001-XZ0" },
                    Expand("YYMMDDWWCCCCPPPPLLAS", "000000000000000000Z0", 1));
        }

        [Fact]
        public void DecimalSequenceCarriesOnFromTheHighestUsed()
        {
            using (new Station())
            {
                // BX09 recorded as used for WO-0001 moves the start, so SS continues at 10: BX10,
                // BX11.
                Station.Exec("insert into mes.rt_workorder_innerbox (innerboxno, workorder) values ('BX09', 'WO-0001')");
                Assert.Equal(new[] { "BX10", "BX11" }, Expand("AASS", "BX00", 2));
            }
        }

        [Fact]
        public void HexadecimalSequence()
        {
            using (new Station())
            {
                // The used number here comes from the innerboxno of a serial number row, not from
                // the inner box table. HH counts in hexadecimal, so 09 is followed by 0A and 0B.
                Station.Exec("insert into mes.rt_serialnumber (serialnumber, workorder, innerboxno) values ('SN9001', 'WO-0001', 'HX09')");
                Assert.Equal(new[] { "HX0A", "HX0B" }, Expand("AAHH", "HX00", 2));
            }
        }

        [Fact]
        public void UserDefinedSequence()
        {
            using (new Station())
            {
                string day = "IB" + Station.Scalar("select to_char(localtimestamp, 'YYMMDD')");
                // X takes its letters from "X:ABC" and counts fastest, carrying into SS after C:
                // 01A, 01B, 01C, then 02A.
                Assert.Equal(new[] { day + "01A", day + "01B", day + "01C", day + "02A" }, Expand("AAYYMMDDSSX", "IB000000000", 4, "X:ABC"));
            }
        }

        [Fact]
        public void NumberWrapsBackToTheStart()
        {
            using (new Station())
            {
                Station.Exec("insert into mes.rt_workorder_innerbox (innerboxno, workorder) values ('WR9', 'WO-0001')");
                // After WR9 the single S digit would need 10, so the number is expected to wrap
                // back to WR0.
                Assert.Equal(new[] { "WR0" }, Expand("AAS", "WR0", 1));
            }
        }

        [Fact]
        public void DuplicateIsRefused()
        {
            using (var station = new Station())
            {
                // Eleven numbers do not fit in one decimal digit, so a number would repeat. The
                // rule is expected to give null and to show exactly one message box.
                Assert.Null(Expand("AAS", "DP0", 11));
                Assert.Equal(1, station.Dialogs);
            }
        }
    }
}
