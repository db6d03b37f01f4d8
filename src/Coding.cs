/*
 * Builds inner box serial numbers from a coding pattern, with one pattern letter per character
 * position. GetStartNO reads the work order's part number, model, customer short name and a date
 * code from the database. It fills the default string with those values and the lowest value of
 * each counter position, then finds the highest number already used with the same prefix and steps
 * past it. GetNextNO advances a number like an odometer over the counter positions, and GetExpSN
 * calls it repeatedly to expand the quantity into a list. The Set methods must run before
 * GetStartNO, and GetStartNO before GetExpSN, because each reads the labels and text boxes the
 * earlier calls fill.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SELRANEX.APClient;
using SELRANEX.BaseObject;

namespace mPKOKPtoNewWOSN
{
    public partial class Coding : UserControl
    {
        /// <summary>
        /// Taken from GetStartNO's argument; both of its queries are sent through it.
        /// </summary>
        private SocketClient Socket;
        /// <summary>
        /// Replaced with a new collection before each command is built.
        /// </summary>
        private ParameterCollection p;

        /// <summary>
        /// Pattern letters GetNextNO treats as fixed: a position holding one of these never changes
        /// when a number is advanced, and every other letter marks a counter position.
        /// </summary>
        private string sFix = "YMDWKCPLA";
        /// <summary>
        /// Digit order for S positions; stepping takes the character at the next index, and '9'
        /// wraps back to '0'.
        /// </summary>
        private string sSeq10 = "0123456789";
        /// <summary>
        /// Digit order for H positions; 'F' wraps back to '0'.
        /// </summary>
        private string sSeq16 = "0123456789ABCDEF";

        /// <summary>
        /// Entries for the other pattern letters: the first character is the letter, and the
        /// trimmed text after the first ':' is the ordered set of characters that position cycles
        /// through. Needed only when the pattern uses letters outside the built-in ones.
        /// </summary>
        private string[] UserDefineCode;

        /// <summary>
        /// Work order values read by GetStartNO; datecode holds ten characters: year, month, day
        /// and week.
        /// </summary>
        string pn = "", model = "", customer = "", datecode = "";
        /// <summary>
        /// After GetStartNO, the index of the leftmost counter position, or the pattern length if
        /// there is none; the characters before it form the prefix for the database lookup.
        /// </summary>
        int istartsnidx = 0;
        string[] ExpSN;
        public Coding()
        {
            InitializeComponent();
        }

        public void SetRuleName(string rulename)
        {
            this.labRuleName.Text = rulename;
        }

        public void SetCodingString(string CodingString)
        {
            this.labCodingString.Text = CodingString;
        }

        public void SetDefaultString(string DefaultString)
        {
            this.labDefaultString.Text = DefaultString;
        }

        public void SetUserDefine(string[] UserDefine)
        {
            UserDefineCode = UserDefine;
        }

        /// <summary>
        /// GetExpSN parses this text box, so any value typed over it must also be an integer.
        /// </summary>
        public void SetQty(int Qty)
        {
            this.txtQty.Text = Qty.ToString();
        }

        /// <summary>
        /// Returns the number after sn. Positions are scanned from the right, and each counter
        /// position is stepped to its next character. If it wraps to the first character, the carry
        /// moves to the next counter on the left, skipping fixed positions. For pattern "PPSSS",
        /// "X7099" becomes "X7100". When every counter wraps ("X7999"), a character is not in its
        /// cycle, or sn is empty, the start number stored in labStartNo.Tag is returned instead. So
        /// GetStartNO must run first, and sn must be at least as long as the pattern.
        /// </summary>
        public string GetNextNO(string sn)
        {
            // Set only when a position was stepped without wrapping; it decides between returning
            // the new number and returning the stored start.
            bool isAdd=false;
            if (!String.IsNullOrEmpty(sn))
            {
                for (int i = this.labCodingString.Text.Length - 1; i >= 0; i--)
                {
                    if (sFix.IndexOf(this.labCodingString.Text.Substring(i, 1)) < 0)
                    {
                        if (this.labCodingString.Text.Substring(i, 1) == "S")
                        {
                            int j = sSeq10.IndexOf(sn.Substring(i, 1));
                            // A character outside the digit set stops the scan with no step, so
                            // the stored start number is returned.
                            if (j < 0) { MessageBox.Show(DisplayData.Language.Transmit("Get Start NO. Error !!", DisplayData.ModuleID)); break; }
                            // Below the last digit the position is stepped and the scan stops;
                            // otherwise the else branch writes '0' and the loop carries into the
                            // next position on the left.
                            if (j < 9)
                            {
                                sn = sn.Substring(0, i) + sSeq10.Substring(j + 1, 1) + sn.Substring(i + 1, sn.Length - 1 - i);
                                isAdd = true;
                                break;
                            }
                            else
                                sn = sn.Substring(0, i) + sSeq10.Substring(0, 1) + sn.Substring(i + 1, sn.Length - 1 - i);
                        }
                        else if (this.labCodingString.Text.Substring(i, 1) == "H")
                        {
                            int j = sSeq16.IndexOf(sn.Substring(i, 1));
                            if (j < 0) { MessageBox.Show(DisplayData.Language.Transmit("Get Start NO. Error !!", DisplayData.ModuleID)); break; }
                            if (j < 15)
                            {
                                sn = sn.Substring(0, i) + sSeq16.Substring(j + 1, 1) + sn.Substring(i + 1, sn.Length - 1 - i);
                                isAdd = true;
                                break;
                            }
                            else
                                sn = sn.Substring(0, i) + sSeq16.Substring(0, 1) + sn.Substring(i + 1, sn.Length - 1 - i);
                        }
                        else
                        {
                            bool IsFind = false;
                            #region User Define
                            // Every entry whose first character matches the pattern letter is
                            // applied; a wrap leaves isAdd false so the scan carries left.
                            for (int j = 0; j < UserDefineCode.Length; j++)
                            {
                                if (UserDefineCode[j].Substring(0, 1) == this.labCodingString.Text.Substring(i, 1))
                                {
                                    string CodeSubString = UserDefineCode[j];
                                    // Keeps the text after the first ':' as the cycle, so "X: ABC"
                                    // gives "ABC", and 'C' wraps to 'A'.
                                    CodeSubString = CodeSubString.Substring(CodeSubString.IndexOf(':') + 1, CodeSubString.Length - CodeSubString.IndexOf(':') - 1).Trim();
                                    int k = CodeSubString.IndexOf(sn.Substring(i, 1));
                                    if (k < 0) { MessageBox.Show(DisplayData.Language.Transmit("Get Start NO. Error !!", DisplayData.ModuleID)); break; }
                                    IsFind = true;
                                    if (k < CodeSubString.Length - 1)
                                    {
                                        sn = sn.Substring(0, i) + CodeSubString.Substring(k + 1, 1) + sn.Substring(i + 1, sn.Length - 1 - i);
                                        isAdd = true;
                                        break;
                                    }
                                    else
                                        sn = sn.Substring(0, i) + CodeSubString.Substring(0, 1) + sn.Substring(i + 1, sn.Length - 1 - i);
                                }
                            }
                            #endregion
                            // The break inside the entry loop leaves only that loop, so the outer
                            // scan is stopped here once a step was made.
                            if (isAdd)
                                break;
                            // No entry defines this letter, so the number cannot be stepped.
                            if (!IsFind)
                            {
                                MessageBox.Show(DisplayData.Language.Transmit("Get Start NO. Error !!", DisplayData.ModuleID));
                                break;
                            }
                        }
                    }
                }
                if (isAdd)
                    return sn;
                else
                    return this.labStartNo.Tag.ToString();
            }
            else
                return this.labStartNo.Tag.ToString();
        }

        /// <summary>
        /// Computes the first free number for work order WO and puts it in txtStart. After showing
        /// a message, it returns false when a query fails, the work order is not found or a pattern
        /// letter has no rule. txtStart starts as the default string, and each pattern position is
        /// overwritten from right to left. The default string must therefore be at least as long as
        /// the pattern.
        /// </summary>
        public bool GetStartNO(ref SocketClient socket, string WO)
        {
            this.txtStart.Text = this.labDefaultString.Text;
            Socket = socket;
            // The 'YYYYMMDDWW' format yields ten characters: four of year, two of month, two of
            // day, two of week. The outer join keeps work orders that have no customer.
            string Command = "Select b.part_number, a.model_name, c.short_name, to_char(sysdate,'YYYYMMDDWW') ymd " +
                               "  from mes.rt_workorder a, entiredba.bs_partnumber b, entiredba.bs_customer c " +
                               "where a.workorder = :WO  and a.partid = b.partid  and a.customerid = c.customerid(+) ";
            Datagram datagram = new Datagram();
            datagram.ClearAllCollection();
            p = new ParameterCollection();
            p.CommandType = TCmdType.CMDText;
            p.CommandText = Command;
            p.Add("WO", TDirection.Input, WO);
            datagram.CreateCommand(p);
            datagram = Socket.SendDatagram(datagram);
            if (datagram.Tag == TResult.Fail)
            {
                MessageBox.Show(DisplayData.Language.Transmit(datagram.Exception[0].Message, DisplayData.ModuleID));
                return false;
            }
            else
            {
                if ((datagram[0].Value as DataTable).Rows.Count > 0)
                {
                    pn = (datagram[0].Value as DataTable).Rows[0]["part_number"].ToString();
                    model = (datagram[0].Value as DataTable).Rows[0]["model_name"].ToString();
                    customer = (datagram[0].Value as DataTable).Rows[0]["short_name"].ToString();
                    datecode = (datagram[0].Value as DataTable).Rows[0]["ymd"].ToString();
                }
                else
                {
                    MessageBox.Show(DisplayData.Language.Transmit("Get WO Data Error !!", DisplayData.ModuleID));
                    return false;
                }
            }

            // Each count records how many positions of its letter are already filled, so
            // characters are taken from the right end of their source.
            int iYear = 0, iMonth = 0, iDay = 0, iWeek = 0, iCustomer = 0, iPart_No = 0, iModel = 0, iS = 0, iH = 0;
            // Stays at the pattern length when the pattern has no counter position.
            istartsnidx = this.labCodingString.Text.Length;
            for (int i = this.labCodingString.Text.Length - 1; i >= 0; i--)
            {
                bool IsFind;
                int idx;
                switch (this.labCodingString.Text.Substring(i, 1))
                {
                    case "Y":
                        string sY = "0";
                        // The rightmost Y gets the last year digit and the next Y to the left the
                        // digit before it; from the fifth Y on, '0' is written.
                        if (iYear <= 3) sY = datecode.Substring(3-iYear, 1);
                        this.txtStart.Text = this.txtStart.Text.Substring(0, i) + sY + this.txtStart.Text.Substring(i + 1, this.txtStart.Text.Length - 1 - i);
                        iYear = iYear + 1;
                        break;
                    case "M":
                        string sM = "0";
                        // M, D and W work the same way over their two-character parts of the date
                        // code, writing '0' beyond two positions.
                        if (iMonth <= 1) sM = datecode.Substring(5 - iMonth, 1);
                        this.txtStart.Text = this.txtStart.Text.Substring(0, i) + sM + this.txtStart.Text.Substring(i + 1, this.txtStart.Text.Length - 1 - i);
                        iMonth = iMonth + 1;
                        break;
                    case "D":
                        string sD = "0";
                        if (iDay <= 1) sD = datecode.Substring(7 - iDay, 1);
                        this.txtStart.Text = this.txtStart.Text.Substring(0, i) + sD + this.txtStart.Text.Substring(i + 1, this.txtStart.Text.Length - 1 - i);
                        iDay = iDay + 1;
                        break;
                    case "W":
                        string sW = "0";
                        if (iWeek <= 1) sW = datecode.Substring(9 - iWeek, 1);
                        this.txtStart.Text = this.txtStart.Text.Substring(0, i) + sW + this.txtStart.Text.Substring(i + 1, this.txtStart.Text.Length - 1 - i);
                        iWeek = iWeek + 1;
                        break;
                    case "C":
                        string sC="0";
                        // C, P and L copy the customer, part number and model right-aligned and
                        // padded with '0': customer "AB" under pattern "CCC" gives "0AB".
                        if (iCustomer <= customer.Length - 1 ) sC = customer.Substring(customer.Length - 1 - iCustomer, 1);
                        this.txtStart.Text = this.txtStart.Text.Substring(0, i) + sC + this.txtStart.Text.Substring(i + 1, this.txtStart.Text.Length - 1 - i);
                        iCustomer = iCustomer + 1;
                        break;
                    case "P":
                        string sP = "0";
                        if (iPart_No <= pn.Length - 1) sP = pn.Substring(pn.Length - 1 - iPart_No, 1);
                        this.txtStart.Text = this.txtStart.Text.Substring(0, i) + sP + this.txtStart.Text.Substring(i + 1, this.txtStart.Text.Length - 1 - i);
                        iPart_No = iPart_No + 1;
                        break;
                    case "L":
                        string sA = "0";
                        if (iModel <= model.Length - 1) sA = model.Substring(model.Length - 1 - iModel, 1);
                        this.txtStart.Text = this.txtStart.Text.Substring(0, i) + sA + this.txtStart.Text.Substring(i + 1, this.txtStart.Text.Length - 1 - i);
                        iModel = iModel + 1;
                        break;
                    // Keeps the character taken from the default string.
                    case "A":
                        break;
                    // Counter positions are reset here. The first S gets '0' when no counter
                    // position lies to its right and '1' when an H or user-defined one does; later
                    // S positions get '0'. sC is the variable declared in the C section, since
                    // switch sections share one scope.
                    case "S":
                        bool IsSFind;
                        if (iS == 0)
                            IsSFind = (istartsnidx == this.labCodingString.Text.Length);
                        else
                            IsSFind = true;

                        if (!IsSFind) 
                            sC = "1";
                        else
                            sC = "0";
                        this.txtStart.Text = this.txtStart.Text.Substring(0, i) + sC + this.txtStart.Text.Substring(i + 1, this.txtStart.Text.Length - 1 - i);
                        istartsnidx = i;
                        iS = iS + 1;
                        break;
                    // Same rule as S, applied to H positions.
                    case "H":
                        bool IsHFind;
                        if (iH==0)
                            IsHFind = (istartsnidx == this.labCodingString.Text.Length);
                        else
                            IsHFind = true;

                        if (!IsHFind)
                            sC = "1";
                        else
                            sC = "0";
                        this.txtStart.Text = this.txtStart.Text.Substring(0, i) + sC + this.txtStart.Text.Substring(i + 1, this.txtStart.Text.Length - 1 - i);
                        istartsnidx = i;
                        iH = iH + 1;
                        break;

                    // Any other letter must be defined in UserDefineCode; its position starts at
                    // the first character of its cycle.
                    default:
                        IsFind = false;
                        #region User Define
                        for (idx = 0; idx < UserDefineCode.Length; idx++)
                        {
                            if (UserDefineCode[idx].Substring(0, 1) == this.labCodingString.Text.Substring(i, 1))
                            {
                                string CodeSubString = UserDefineCode[idx];
                                CodeSubString = CodeSubString.Substring(CodeSubString.IndexOf(':') + 1, CodeSubString.Length - CodeSubString.IndexOf(':') - 1).Trim();
                                string sSeq = CodeSubString.Substring(0, 1);
                                this.txtStart.Text = this.txtStart.Text.Substring(0, i) + sSeq + this.txtStart.Text.Substring(i + 1, this.txtStart.Text.Length - 1 - i);
                                // Also marks a counter position, which feeds the prefix and the S
                                // and H rule.
                                istartsnidx = i;
                                IsFind = true;
                            }
                        }
                        #endregion
                        if (!IsFind)
                        {
                            MessageBox.Show(DisplayData.Language.Transmit("Get Start NO. Error !!", DisplayData.ModuleID));
                            return false;
                        }
                        break;
                }
            }

            // Kept as the fallback GetNextNO returns when it cannot step a number.
            this.labStartNo.Tag = this.txtStart.Text;

            // Finds the highest number already used in either table that shares the prefix before
            // the leftmost counter position. A max aggregate gives one row even with no match, and
            // its null turns into an empty string, which GetNextNO answers with the start number.
            Command = "select max(innerboxno) innerboxno " +
                                      " from ( select max(innerboxno) innerboxno from mes.rt_workorder_innerbox where innerboxno like :NO " +
                                      "        union all select max(innerboxno) innerboxno from mes.rt_serialnumber where innerboxno like :NO" + 
                                      "      ) ";
            datagram = new Datagram();
            datagram.ClearAllCollection();
            p = new ParameterCollection();
            p.CommandType = TCmdType.CMDText;
            p.CommandText = Command;
            // With pattern "PPSSS" and part number "AX7", the start is "X7000" and the parameter
            // is "X7%".
            p.Add("NO", TDirection.Input, this.txtStart.Text.Substring(0, istartsnidx) + "%");
            datagram.CreateCommand(p);
            datagram = Socket.SendDatagram(datagram);
            if (datagram.Tag == TResult.Fail)
            {
                MessageBox.Show(DisplayData.Language.Transmit(datagram.Exception[0].Message, DisplayData.ModuleID));
                return false;
            }
            else
            {
                if ((datagram[0].Value as DataTable).Rows.Count > 0)
                    this.txtStart.Text = GetNextNO((datagram[0].Value as DataTable).Rows[0]["innerboxno"].ToString());
            }
            return true;
        }

        /// <summary>
        /// Expands the quantity in txtQty into consecutive numbers starting at txtStart. Because
        /// GetNextNO falls back to the start number once all counters wrap, a long run can repeat
        /// an earlier number. The first repeat shows a message and returns null. A quantity of 0
        /// gives an empty array, and non-numeric text makes int.Parse throw.
        /// </summary>
        public string[] GetExpSN()
        {
            ExpSN = new string[int.Parse(this.txtQty.Text)];
            string sn = this.txtStart.Text;
            for (int i = 0; i < ExpSN.Length; i++)
            {
                if (i > 0)
                    sn = GetNextNO(sn);
                // Slots not yet filled are null, so the search can match only numbers already
                // produced.
                if (Array.IndexOf(ExpSN, sn) < 0)
                    ExpSN[i] = sn;
                else
                {
                    MessageBox.Show(DisplayData.Language.Transmit("Expand Inner Box NO. Duplicate !!", DisplayData.ModuleID) + sn);
                    return null;
                }
            }
            return ExpSN;
        }

        public string[] GetUserDefine()
        {
            return UserDefineCode;
        }
    }
}
