/*
 * Runs a packing-station screen that puts scanned serial numbers into inner boxes for one work
 * order and prints the inner box label when a box is closed. When the form is shown it reads the
 * station id from MKTClient.cfg, loads the station's names and its print and numbering settings,
 * and enables the inputs only if that configuration loads. Scanning a work order, or a serial
 * number that belongs to one, loads the order data, then reuses an open box or gets a new box
 * number. Each serial scan is validated and packed by a stored procedure, and the box counters are
 * refreshed. Every database call follows the same pattern: build a ParameterCollection, add it to
 * a Datagram, send it through Socket.SendDatagram, and check Tag for Fail. ShowForm must set
 * Socket and Userdata before the form is shown, because every later step uses them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using SELRANEX;
using SELRANEX.APClient;
using SELRANEX.BaseObject;
using SELRANEX.PrintLabel;

namespace mPKOKPtoNewWOSN
{
    public class fMain : SELRANEX.SELRANEXChildForm
    {
        
        #region Variables

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labTitle;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labStation;
        private System.Windows.Forms.Label labProcess;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labLine;
        private System.Windows.Forms.Label labRoleName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtWO;
        private System.Windows.Forms.TextBox txtInnerbox;
        private System.Windows.Forms.TextBox txtSN;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label labTotal;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label labPN;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label labMsg;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label labBoxs;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label labPackSpec;
        private System.Windows.Forms.Label labWORule;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label labInnerBoxRule;
        /// <summary>
        /// Hidden control that holds the inner box coding rule. GetRuleData loads it, and the Auto
        /// Create path in GetNewBoxNO asks it to generate a box number.
        /// </summary>
        private Coding coding1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label labQty;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label labCustmer;
        /// <summary>
        /// Set only by ShowForm. Every query and stored procedure call in this form goes through
        /// it.
        /// </summary>
        private SocketClient Socket;
        /// <summary>
        /// Supplies UserID to the stored procedures and is set by ShowForm.
        /// </summary>
        private SELRANEXUser Userdata;
        /// <summary>
        /// Shared scratch collection. Each call site assigns a new instance before building a
        /// command, so no values carry over from one call to the next.
        /// </summary>
        private ParameterCollection p;

        private IContainer components = null;
        /// <summary>
        /// "0" means no station was found in the config file. GetStationCfg then returns false and
        /// fMain_Shown disables the inputs.
        /// </summary>
        private string stationid = "0";

        /// <summary>
        /// There is one LabelCenter per label type, and printlabel chooses the instance that
        /// matches the type it is given.
        /// </summary>
        private LabelCenter LabelInner = new LabelCenter();
        private LabelCenter LabelSSN = new LabelCenter();
        private LabelCenter LabelCarton = new LabelCenter();
        private LabelCenter LabelPallet = new LabelCenter();

        #endregion

        #region Public function

        /// <summary>
        /// Only builds the controls. Socket, Userdata and the DisplayData values stay unset until
        /// ShowForm assigns them.
        /// </summary>
        public fMain()
        {
            InitializeComponent();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Disposes the designer's component container, which owns imageList1, and then lets the
        /// base form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Besides layout, this wires the three Enter-key handlers, the close-box button, the
        /// labMsg color handler and the Shown handler that starts the station setup. labMsg.Text is
        /// assigned before its TextChanged handler is attached, so the initial ".." does not
        /// recolor it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fMain));
            this.panel1 = new System.Windows.Forms.Panel();
            this.labStation = new System.Windows.Forms.Label();
            this.labProcess = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labLine = new System.Windows.Forms.Label();
            this.labRoleName = new System.Windows.Forms.Label();
            this.labTitle = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtWO = new System.Windows.Forms.TextBox();
            this.txtInnerbox = new System.Windows.Forms.TextBox();
            this.txtSN = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.labTotal = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.labPN = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.labMsg = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.labBoxs = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.labPackSpec = new System.Windows.Forms.Label();
            this.labWORule = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.labInnerBoxRule = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.labQty = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.labCustmer = new System.Windows.Forms.Label();
            this.coding1 = new Coding();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Controls.Add(this.labStation);
            this.panel1.Controls.Add(this.labProcess);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.labLine);
            this.panel1.Controls.Add(this.labRoleName);
            this.panel1.Controls.Add(this.labTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(717, 46);
            this.panel1.TabIndex = 216;
            // 
            // labStation
            // 
            this.labStation.BackColor = System.Drawing.Color.Transparent;
            this.labStation.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labStation.Location = new System.Drawing.Point(469, 21);
            this.labStation.Name = "labStation";
            this.labStation.Size = new System.Drawing.Size(181, 19);
            this.labStation.TabIndex = 241;
            this.labStation.Text = "..";
            // 
            // labProcess
            // 
            this.labProcess.BackColor = System.Drawing.Color.Transparent;
            this.labProcess.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labProcess.Location = new System.Drawing.Point(286, 22);
            this.labProcess.Name = "labProcess";
            this.labProcess.Size = new System.Drawing.Size(119, 19);
            this.labProcess.TabIndex = 240;
            this.labProcess.Text = "..";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label3.Location = new System.Drawing.Point(412, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(51, 16);
            this.label3.TabIndex = 239;
            this.label3.Text = "Station";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label2.Location = new System.Drawing.Point(228, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 16);
            this.label2.TabIndex = 238;
            this.label2.Text = "Process";
            // 
            // labLine
            // 
            this.labLine.BackColor = System.Drawing.Color.Transparent;
            this.labLine.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labLine.Location = new System.Drawing.Point(81, 22);
            this.labLine.Name = "labLine";
            this.labLine.Size = new System.Drawing.Size(142, 19);
            this.labLine.TabIndex = 237;
            this.labLine.Text = "..";
            // 
            // labRoleName
            // 
            this.labRoleName.AutoSize = true;
            this.labRoleName.BackColor = System.Drawing.Color.Transparent;
            this.labRoleName.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labRoleName.Location = new System.Drawing.Point(6, 23);
            this.labRoleName.Name = "labRoleName";
            this.labRoleName.Size = new System.Drawing.Size(70, 16);
            this.labRoleName.TabIndex = 236;
            this.labRoleName.Text = "Line Name";
            // 
            // labTitle
            // 
            this.labTitle.AutoSize = true;
            this.labTitle.BackColor = System.Drawing.Color.Transparent;
            this.labTitle.Font = new System.Drawing.Font("微軟正黑體", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labTitle.ForeColor = System.Drawing.Color.White;
            this.labTitle.Location = new System.Drawing.Point(9, 2);
            this.labTitle.Name = "labTitle";
            this.labTitle.Size = new System.Drawing.Size(14, 17);
            this.labTitle.TabIndex = 14;
            this.labTitle.Text = "..";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Stage.png");
            this.imageList1.Images.SetKeyName(1, "Process2.png");
            this.imageList1.Images.SetKeyName(2, "Station1.png");
            this.imageList1.Images.SetKeyName(3, "Pack.png");
            this.imageList1.Images.SetKeyName(4, "QC.png");
            this.imageList1.Images.SetKeyName(5, "spanner_48.png");
            this.imageList1.Images.SetKeyName(6, "Shipping.png");
            this.imageList1.Images.SetKeyName(7, "RF2.png");
            this.imageList1.Images.SetKeyName(8, "computer.ico");
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label5.Location = new System.Drawing.Point(7, 51);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(104, 23);
            this.label5.TabIndex = 232;
            this.label5.Text = "Work Order";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label1.Location = new System.Drawing.Point(7, 211);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 23);
            this.label1.TabIndex = 257;
            this.label1.Text = "Inner Box";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label4.Location = new System.Drawing.Point(8, 300);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(103, 23);
            this.label4.TabIndex = 258;
            this.label4.Text = "Serial NO.";
            // 
            // txtWO
            // 
            this.txtWO.BackColor = System.Drawing.Color.LightYellow;
            this.txtWO.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.txtWO.Location = new System.Drawing.Point(117, 48);
            this.txtWO.Name = "txtWO";
            this.txtWO.Size = new System.Drawing.Size(366, 29);
            this.txtWO.TabIndex = 259;
            this.txtWO.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtWO_KeyDown);
            // 
            // txtInnerbox
            // 
            this.txtInnerbox.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.txtInnerbox.Location = new System.Drawing.Point(117, 208);
            this.txtInnerbox.Name = "txtInnerbox";
            this.txtInnerbox.Size = new System.Drawing.Size(366, 29);
            this.txtInnerbox.TabIndex = 260;
            this.txtInnerbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtInnerbox_KeyDown);
            // 
            // txtSN
            // 
            this.txtSN.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.txtSN.Location = new System.Drawing.Point(117, 298);
            this.txtSN.Name = "txtSN";
            this.txtSN.Size = new System.Drawing.Size(366, 29);
            this.txtSN.TabIndex = 261;
            this.txtSN.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSN_KeyDown);
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.button1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.button1.Location = new System.Drawing.Point(0, 238);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(111, 27);
            this.button1.TabIndex = 262;
            this.button1.Text = "Close Inner Box";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label9.Location = new System.Drawing.Point(114, 239);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(158, 23);
            this.label9.TabIndex = 263;
            this.label9.Text = "Inner Box Quantity";
            // 
            // labTotal
            // 
            this.labTotal.BackColor = System.Drawing.Color.Transparent;
            this.labTotal.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labTotal.Location = new System.Drawing.Point(453, 268);
            this.labTotal.Name = "labTotal";
            this.labTotal.Size = new System.Drawing.Size(93, 23);
            this.labTotal.TabIndex = 264;
            this.labTotal.Text = "0";
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label6.Location = new System.Drawing.Point(6, 80);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(112, 23);
            this.label6.TabIndex = 265;
            this.label6.Text = "Part Number";
            // 
            // labPN
            // 
            this.labPN.BackColor = System.Drawing.Color.Transparent;
            this.labPN.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labPN.Location = new System.Drawing.Point(113, 80);
            this.labPN.Name = "labPN";
            this.labPN.Size = new System.Drawing.Size(370, 23);
            this.labPN.TabIndex = 266;
            this.labPN.Text = "..";
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label8.Location = new System.Drawing.Point(8, 330);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(112, 23);
            this.label8.TabIndex = 267;
            this.label8.Text = "Message";
            // 
            // labMsg
            // 
            this.labMsg.BackColor = System.Drawing.Color.Transparent;
            this.labMsg.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labMsg.ForeColor = System.Drawing.Color.Blue;
            this.labMsg.Location = new System.Drawing.Point(113, 330);
            this.labMsg.Name = "labMsg";
            this.labMsg.Size = new System.Drawing.Size(370, 68);
            this.labMsg.TabIndex = 268;
            this.labMsg.Text = "..";
            this.labMsg.TextChanged += new System.EventHandler(this.labMsg_TextChanged);
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label11.Location = new System.Drawing.Point(113, 268);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(141, 23);
            this.label11.TabIndex = 269;
            this.label11.Text = "Packed Boxs";
            // 
            // labBoxs
            // 
            this.labBoxs.BackColor = System.Drawing.Color.Transparent;
            this.labBoxs.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labBoxs.Location = new System.Drawing.Point(264, 268);
            this.labBoxs.Name = "labBoxs";
            this.labBoxs.Size = new System.Drawing.Size(61, 23);
            this.labBoxs.TabIndex = 270;
            this.labBoxs.Text = "0";
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label7.Location = new System.Drawing.Point(6, 112);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(112, 23);
            this.label7.TabIndex = 271;
            this.label7.Text = "Pack Spec.";
            // 
            // labPackSpec
            // 
            this.labPackSpec.BackColor = System.Drawing.Color.Transparent;
            this.labPackSpec.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labPackSpec.Location = new System.Drawing.Point(113, 112);
            this.labPackSpec.Name = "labPackSpec";
            this.labPackSpec.Size = new System.Drawing.Size(370, 23);
            this.labPackSpec.TabIndex = 272;
            this.labPackSpec.Text = "..";
            // 
            // labWORule
            // 
            this.labWORule.BackColor = System.Drawing.Color.Transparent;
            this.labWORule.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labWORule.Location = new System.Drawing.Point(113, 144);
            this.labWORule.Name = "labWORule";
            this.labWORule.Size = new System.Drawing.Size(184, 23);
            this.labWORule.TabIndex = 274;
            this.labWORule.Text = "..";
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label12.Location = new System.Drawing.Point(6, 144);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(112, 23);
            this.label12.TabIndex = 273;
            this.label12.Text = "W/O Rule";
            // 
            // labInnerBoxRule
            // 
            this.labInnerBoxRule.BackColor = System.Drawing.Color.Transparent;
            this.labInnerBoxRule.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labInnerBoxRule.Location = new System.Drawing.Point(303, 144);
            this.labInnerBoxRule.Name = "labInnerBoxRule";
            this.labInnerBoxRule.Size = new System.Drawing.Size(184, 23);
            this.labInnerBoxRule.TabIndex = 275;
            this.labInnerBoxRule.Text = "..";
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label10.Location = new System.Drawing.Point(327, 268);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(120, 23);
            this.label10.TabIndex = 277;
            this.label10.Text = "Total Quantity";
            // 
            // labQty
            // 
            this.labQty.BackColor = System.Drawing.Color.Transparent;
            this.labQty.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labQty.Location = new System.Drawing.Point(265, 238);
            this.labQty.Name = "labQty";
            this.labQty.Size = new System.Drawing.Size(61, 23);
            this.labQty.TabIndex = 278;
            this.labQty.Text = "0";
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label13.Location = new System.Drawing.Point(5, 178);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(112, 23);
            this.label13.TabIndex = 279;
            this.label13.Text = "Customer";
            // 
            // labCustmer
            // 
            this.labCustmer.BackColor = System.Drawing.Color.Transparent;
            this.labCustmer.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labCustmer.Location = new System.Drawing.Point(114, 178);
            this.labCustmer.Name = "labCustmer";
            this.labCustmer.Size = new System.Drawing.Size(369, 23);
            this.labCustmer.TabIndex = 280;
            this.labCustmer.Text = "..";
            // 
            // coding1
            // 
            this.coding1.BackColor = System.Drawing.Color.White;
            this.coding1.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.coding1.Location = new System.Drawing.Point(520, 93);
            this.coding1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.coding1.Name = "coding1";
            this.coding1.Size = new System.Drawing.Size(455, 122);
            this.coding1.TabIndex = 276;
            this.coding1.Visible = false;
            // 
            // fMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(717, 410);
            this.Controls.Add(this.labCustmer);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.labQty);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.coding1);
            this.Controls.Add(this.labInnerBoxRule);
            this.Controls.Add(this.labWORule);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.labPackSpec);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.labBoxs);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.labMsg);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.labPN);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.labTotal);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txtSN);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtInnerbox);
            this.Controls.Add(this.txtWO);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.panel1);
            this.Name = "fMain";
            this.Text = "fMain";
            this.Shown += new System.EventHandler(this.fMain_Shown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Creates the form as an MDI child and records the language, the function id, the
        /// function's row and its module id in DisplayData. Later methods read the caption, the
        /// title and the module id from there. The function id must match a row in
        /// Userdata.ModuleFunction, because the first match is taken without checking the count.
        /// </summary>
        public static void ShowForm(ref System.Windows.Forms.Form parentform, ref object socket, ref SELRANEXUser Userdata, string functionid, SELRANEXLanguage Language)
        {
            fMain f = new fMain();
            f.Socket = socket as SocketClient;
            f.MdiParent = parentform;
            DisplayData.Language = Language;
            DisplayData.FunctionID = functionid;
            DisplayData.Row = Userdata.ModuleFunction.Select("FUNCTIONID = '" + functionid + "'")[0];
            DisplayData.ModuleID = int.Parse(DisplayData.Row["moduleid"].ToString());
            // Caption is the module name and the function name, each passed through
            // Language.Transmit, joined by a colon.
            f.Text = Language.Transmit(DisplayData.Row["module_name"].ToString(), 0) + ":" + Language.Transmit(DisplayData.Row["function_name"].ToString(), 0);
            f.Userdata = Userdata;
            // Applies Language.Transmit to the whole form using the module id just parsed, so the
            // row lookup above must succeed first.
            Language.Transmit(f, DisplayData.ModuleID);
            f.Show();
        }

        /// <summary>
        /// Rebuilds the caption and title the same way ShowForm and fMain_Shown do, then reapplies
        /// Language.Transmit to the controls. It can be called again after the shared language
        /// settings change.
        /// </summary>
        public override void RefreshChild(string[] param)
        {
            Text = DisplayData.Language.Transmit(DisplayData.Row["module_name"].ToString(), 0) + ":" + DisplayData.Language.Transmit(DisplayData.Row["function_name"].ToString(), 0);
            labTitle.Text = Text + "      " + DisplayData.Row["function_filename"].ToString();
            DisplayData.Language.Transmit(this, DisplayData.ModuleID);
        }

        #endregion

        #region Function

        #region Data

        /// <summary>
        /// Reads the client config as an XML DataSet from the startup folder. stationid changes
        /// only when a Packing_Station table with a StationID column exists, and then it takes the
        /// first row's value. Otherwise it stays "0". The method returns true whenever it does not
        /// throw.
        /// </summary>
        public bool GetStationID()
        {
            DataSet dataSet1 = new DataSet();
            dataSet1.ReadXml(System.IO.Path.Combine(Application.StartupPath, "MKTClient.cfg"));
            if (dataSet1.Tables.IndexOf("Packing_Station") >= 0)
                if (dataSet1.Tables["Packing_Station"].Columns.IndexOf("StationID") >= 0)
                    stationid = dataSet1.Tables["Packing_Station"].Rows[0]["StationID"].ToString();
            return true;
        }

        /// <summary>
        /// Looks up the producing group, process and station for stationid and shows the first row
        /// in the header labels. No matching row leaves the ".." placeholders. The method returns
        /// false only when the datagram itself fails.
        /// </summary>
        public bool GetStationData()
        {
            Datagram gram = new Datagram();
            string sqlstr = @"Select d.stageid, d.stage_code, d.stage_name, c.processid, c.process_name, c.process_code, " +
                             " b.stationid, b.station_name, c.process_type, b.station_type, a.producegroup " +
                             " From entiredba.bs_producegroup a, entiredba.bs_station b, entiredba.bs_process c, entiredba.bs_stage d " +
                             " where b.stationid = :ID " +
                             " and a.producegroupid = b.producegroupid " +
                             " and b.processid = c.processid " +
                             " and c.stageid = d.stageid" +
                             " Order by producegroup, process_code, station_name ";
            gram.ClearAllCollection();
            p = new ParameterCollection();
            p.CommandType = TCmdType.CMDText;
            p.CommandText = sqlstr;
            p.Add("ID", TDirection.Input, stationid);
            gram.CreateCommand(p);
            gram = Socket.SendDatagram(gram);
            if (gram.Tag == TResult.Fail)
            {
                MessageBox.Show(DisplayData.Language.Transmit(gram.Exception[0].Message, DisplayData.ModuleID));
                return false;
            }
            else
            {
                if ((gram[0].Value as DataTable).Rows.Count > 0)
                {
                    labLine.Text = (gram[0].Value as DataTable).Rows[0]["producegroup"].ToString();
                    labProcess.Text = (gram[0].Value as DataTable).Rows[0]["process_name"].ToString();
                    labStation.Text = (gram[0].Value as DataTable).Rows[0]["station_name"].ToString();
                }
                return true;
            }
        }

        /// <summary>
        /// All eight print and numbering ways are reset to empty first, so values from an earlier
        /// load never survive. A station id of "0" returns false, and fMain_Shown then locks the
        /// inputs.
        /// </summary>
        public bool GetStationCfg()
        {
            DisplayData.SSNPrintWay = "";
            DisplayData.InnerBoxPrintWay = "";
            DisplayData.CartonPrintWay = "";
            DisplayData.PalletPrintWay = "";
            DisplayData.SSNNumberWay = "";
            DisplayData.InnerBoxNumberWay = "";
            DisplayData.CartonNumberWay = "";
            DisplayData.PalletNumberWay = "";
            if (stationid == "0")
                return false;
            else
            {
                Datagram gram = new Datagram();
                string sqlstr = "Select param_subitem, param_value " +
                                " From entiredba.bs_module_cfg " +
                                " where module_name = 'PKO' " +
                                " and param_type = 'Station Configuration' " +
                                " and param_name = :ID ";
                gram.ClearAllCollection();
                p = new ParameterCollection();
                p.CommandType = TCmdType.CMDText;
                p.CommandText = sqlstr;
                p.Add("ID", TDirection.Input, stationid);
                gram.CreateCommand(p);
                gram = Socket.SendDatagram(gram);
                if (gram.Tag == TResult.Fail)
                {
                    MessageBox.Show(DisplayData.Language.Transmit(gram.Exception[0].Message, DisplayData.ModuleID));
                    return false;
                }
                else
                {
                    // Each row's param_subitem picks the setting to fill. Unknown subitems are
                    // ignored, and if a subitem repeats, the last row wins. With no rows at all
                    // the method still returns true: an empty number way later falls into the
                    // default case of GetNewBoxNO, and an empty print way makes printlabel skip
                    // printing.
                    for (int i = 0; i < (gram[0].Value as DataTable).Rows.Count; i++)
                        switch ((gram[0].Value as DataTable).Rows[i]["param_subitem"].ToString())
                        {
                            case "SSN Label Print Way":
                                DisplayData.SSNPrintWay = (gram[0].Value as DataTable).Rows[i]["param_value"].ToString();
                                break;
                            case "Inner Box Label Print Way":
                                DisplayData.InnerBoxPrintWay = (gram[0].Value as DataTable).Rows[i]["param_value"].ToString();
                                break;
                            case "Carton Label Print Way":
                                DisplayData.CartonPrintWay = (gram[0].Value as DataTable).Rows[i]["param_value"].ToString();
                                break;
                            case "Pallet Label Print Way":
                                DisplayData.PalletPrintWay = (gram[0].Value as DataTable).Rows[i]["param_value"].ToString();
                                break;
                            case "SSN Get Number":
                                DisplayData.SSNNumberWay = (gram[0].Value as DataTable).Rows[i]["param_value"].ToString();
                                break;
                            case "Inner Box Get Number":
                                DisplayData.InnerBoxNumberWay = (gram[0].Value as DataTable).Rows[i]["param_value"].ToString();
                                break;
                            case "Carton Get Number":
                                DisplayData.CartonNumberWay = (gram[0].Value as DataTable).Rows[i]["param_value"].ToString();
                                break;
                            case "Pallet Get Number":
                                DisplayData.PalletNumberWay = (gram[0].Value as DataTable).Rows[i]["param_value"].ToString();
                                break;
                        }
                    return true;
                }
            }
        }

        /// <summary>
        /// Loads the inner box coding rule linked to the work order's rule, shown in labWORule.
        /// GetWOData must therefore run first. Two commands go in one datagram, and their results
        /// come back in order as gram[0] (rule name, coding string, default string) and gram[1]
        /// (user-defined codes). The final result comes from coding1.GetStartNO for the current
        /// work order. The method returns false when the rule is missing.
        /// </summary>
        public bool GetRuleData()
        {
            Datagram gram = new Datagram();
            gram.ClearAllCollection();
            string sqlstr = "Select b.rule_name, b.coding_string , b.default_string " +
                            " from entiredba.bs_module_cfg a, entiredba.bs_codingrule b, entiredba.bs_codingrule_detail c " +
                            " where a.module_name = :MNAME and a.param_type = :PTYPE and a.param_name = :PNAME " +
                            " and a.param_subitem = 'Inner Box Coding Rule' and a.param_value = b.rule_name and b.rule_type = 'Inner Box' ";
            p = new ParameterCollection();
            p.CommandType = TCmdType.CMDText;
            p.CommandText = sqlstr;
            p.Add("MNAME", TDirection.Input, "PMG");
            p.Add("PTYPE", TDirection.Input, "WO Rule");
            p.Add("PNAME", TDirection.Input, labWORule.Text);
            gram.CreateCommand(p);

            sqlstr = "Select c.userdefine_code from entiredba.bs_module_cfg a, entiredba.bs_codingrule b, entiredba.bs_codingrule_detail c " +
                     " where a.module_name = :MNAME and a.param_type = :PTYPE and a.param_name = :PNAME " +
                     " and a.param_subitem = 'Inner Box Coding Rule' and a.param_value = b.rule_name and b.rule_type = 'Inner Box' " +
                     " and c.rule_name = b.rule_name and c.rule_type = 'Inner Box' ";
            p = new ParameterCollection();
            p.CommandType = TCmdType.CMDText;
            p.CommandText = sqlstr;
            p.Add("MNAME", TDirection.Input, "PMG");
            p.Add("PTYPE", TDirection.Input, "WO Rule");
            p.Add("PNAME", TDirection.Input, labWORule.Text);
            gram.CreateCommand(p);
            gram = Socket.SendDatagram(gram);

            if (gram.Tag == TResult.Fail)
            {
                MessageBox.Show(DisplayData.Language.Transmit(gram.Exception[0].Message, DisplayData.ModuleID));
                return false;
            }
            else
            {
                if ((gram[0].Value as DataTable).Rows.Count > 0)
                {
                    // Only the first rule row is used. The same rule name is shown to the operator
                    // and loaded into coding1.
                    labInnerBoxRule.Text = (gram[0].Value as DataTable).Rows[0]["rule_name"].ToString();
                    coding1.SetRuleName((gram[0].Value as DataTable).Rows[0]["rule_name"].ToString());
                    coding1.SetCodingString((gram[0].Value as DataTable).Rows[0]["coding_string"].ToString());
                    coding1.SetDefaultString((gram[0].Value as DataTable).Rows[0]["default_string"].ToString());

                    // The array is sized to the number of user-defined rows, so three rows give
                    // three codes in query order. With zero rows SetUserDefine is not called, and
                    // coding1 keeps whatever codes it held before.
                    string[] UserDefine = new string[(gram[1].Value as DataTable).Rows.Count];
                    if ((gram[1].Value as DataTable).Rows.Count > 0)
                    {
                        for (int i = 0; i < (gram[1].Value as DataTable).Rows.Count; i++)
                            UserDefine[i] = (gram[1].Value as DataTable).Rows[i]["userdefine_code"].ToString();
                        coding1.SetUserDefine(UserDefine);
                    }

                    return coding1.GetStartNO(ref Socket, txtWO.Text);
                }
                else
                    return false;
            }
        }

        #endregion

        #region Field

        /// <summary>
        /// Marks exactly one scan field as active. All three fields are reset to white, then the
        /// chosen one turns light yellow, its text is selected so the next scan replaces it, and it
        /// gets focus. An unrecognized name leaves all three white with focus unchanged. The method
        /// always returns true.
        /// </summary>
        private bool SetField(string Field)
        {
            txtWO.BackColor = Color.White;
            txtInnerbox.BackColor = Color.White;
            txtSN.BackColor = Color.White;
            switch (Field)
            {
                case "WO":
                    txtWO.BackColor = Color.LightYellow;
                    txtWO.SelectAll();
                    txtWO.Focus();
                    break;
                case "INNERBOX":
                    txtInnerbox.BackColor = Color.LightYellow;
                    txtInnerbox.SelectAll();
                    txtInnerbox.Focus();
                    break;
                case "SN":
                    txtSN.BackColor = Color.LightYellow;
                    txtSN.SelectAll();
                    txtSN.Focus();
                    break;

            }
            return true;
        }

        #endregion

        #region Clear

        /// <summary>
        /// Leaves txtWO untouched because GetWOData reads the scanned value right after this call.
        /// Setting labMsg back to ".." fires labMsg_TextChanged, which turns the message red.
        /// </summary>
        private bool ClearData()
        {
            txtInnerbox.Text = "";
            txtSN.Text = "";

            labBoxs.Text = "0";
            labTotal.Text = "0";
            labQty.Text = "0";
            labPN.Text = "";
            labPackSpec.Text = "";
            labWORule.Text = "";
            labInnerBoxRule.Text = "";
            labMsg.Text = "..";
            return true;
        }

        #endregion

        #region Access Web Service

        #region Inner Box

        /// <summary>
        /// Sends three counts for the current work order in one datagram. gram[0] counts serials
        /// that sit in any inner box, gram[1] counts serials in the box shown in txtInnerbox, and
        /// gram[2] counts closed boxes. The results fill labTotal, labQty and labBoxs, and labQty
        /// is then compared with the box capacity.
        /// </summary>
        private bool CountInnerBoxQty()
        {
            Datagram gram = new Datagram();
            gram.ClearAllCollection();
            // nvl turns a null box number into 'N/A', so serials with either a null or an 'N/A'
            // box are both excluded from the total.
            string sqlstr = "Select nvl(count(serialnumber),0) QTY from mes.rt_serialnumber where workorder = :WO and nvl(innerboxno,'N/A') <> 'N/A' ";
            p = new ParameterCollection();
            p.CommandType = TCmdType.CMDText;
            p.CommandText = sqlstr;
            p.Add("WO", TDirection.Input, txtWO.Text);
            gram.CreateCommand(p);

            sqlstr = "Select nvl(count(serialnumber),0) QTY from mes.rt_serialnumber where workorder = :WO and innerboxno = :CNO ";
            p = new ParameterCollection();
            p.CommandType = TCmdType.CMDText;
            p.CommandText = sqlstr;
            p.Add("WO", TDirection.Input, txtWO.Text);
            p.Add("CNO", TDirection.Input, txtInnerbox.Text);
            gram.CreateCommand(p);

            // The inner select returns one row per closed ('Y') box holding serials of this order,
            // and the outer count counts those rows. For example, box A with 10 serials and box B
            // with 4 serials gives 2.
            sqlstr = "select nvl(count(innerboxno),0) QTY from ( select a.innerboxno " +
                     "  from mes.rt_serialnumber a, mes.rt_packinnerbox b " +
                     " where a.workorder = :WO " +
                     " and a.innerboxno = b.innerboxno " +
                     " and b.innerboxno_status = 'Y' group by a.innerboxno) ";
            p = new ParameterCollection();
            p.CommandType = TCmdType.CMDText;
            p.CommandText = sqlstr;
            p.Add("WO", TDirection.Input, txtWO.Text);
            gram.CreateCommand(p);

            gram = Socket.SendDatagram(gram);

            if (gram.Tag == TResult.Fail)
            {
                labMsg.Text = DisplayData.Language.Transmit(gram.Exception[0].Message, DisplayData.ModuleID);
                MessageBox.Show(labMsg.Text);
                SetField("WO");
                return false;
            }
            else
            {
                labTotal.Text = ((gram[0].Value as DataTable).Rows.Count > 0 ? (gram[0].Value as DataTable).Rows[0]["QTY"].ToString() : "0");
                labQty.Text = (gram[1].Value as DataTable).Rows.Count > 0 ? (gram[1].Value as DataTable).Rows[0]["QTY"].ToString() : "0";
                labBoxs.Text = (gram[2].Value as DataTable).Rows.Count > 0 ? (gram[2].Value as DataTable).Rows[0]["QTY"].ToString() : "0";
                // With a capacity of 10, a box holding 10 serials shows "Inner Box Full !!" and
                // one holding 9 shows "OK". Reaching capacity only warns the operator; closing the
                // box happens in button1_Click.
                if (int.Parse(labQty.Text) >= DisplayData.InnerQty)
                {
                    labMsg.Text = DisplayData.Language.Transmit("Inner Box Full !!", DisplayData.ModuleID);
                    MessageBox.Show(labMsg.Text);
                }
                else
                    labMsg.Text = "OK";
                return true;
            }

        }

        /// <summary>
        /// Chooses the inner box to pack into. An unclosed ('N') box for this station and work
        /// order is reused first. Otherwise the coding rule is loaded and InnerBoxNumberWay decides
        /// how a new number is obtained. Once the switch is reached the method returns true
        /// whichever case ran, so callers learn the outcome only from labMsg and the focused field:
        /// SN or INNERBOX on success, WO on failure.
        /// </summary>
        private bool GetNewBoxNO()
        {
            //檢查Station有無未封箱資料
            string sqlstr = "Select innerboxno from mes.rt_packinnerbox where stationid = :STATIONID and workorder = :WO " +
                            "and innerboxno_status = 'N' and rownum = 1 ";
            Datagram gram = new Datagram();
            gram.ClearAllCollection();
            p = new ParameterCollection();
            p.CommandType = TCmdType.CMDText;
            p.CommandText = sqlstr;
            p.Add("STATIONID", TDirection.Input, stationid);
            p.Add("WO", TDirection.Input, txtWO.Text);
            gram.CreateCommand(p);
            gram = Socket.SendDatagram(gram);
            if (gram.Tag == TResult.Fail)
            {
                labMsg.Text = DisplayData.Language.Transmit(gram.Exception[0].Message, DisplayData.ModuleID);
                MessageBox.Show(labMsg.Text);
                SetField("WO");
                return false;
            }
            else
            {
                // rownum = 1 in the query means at most one open box comes back, even if several
                // are open.
                if ((gram[0].Value as DataTable).Rows.Count > 0)
                {
                    txtInnerbox.Text = (gram[0].Value as DataTable).Rows[0]["innerboxno"].ToString();
                    labMsg.Text = "OK";
                    CountInnerBoxQty();
                    SetField("SN");
                    return true;
                }
                else if (!GetRuleData())
                {
                    labMsg.Text = DisplayData.Language.Transmit("Inner Box NO. Coding Rule Error !!", DisplayData.ModuleID) + Environment.NewLine + DisplayData.Language.Transmit("Please Check W/O Data", DisplayData.ModuleID);
                    MessageBox.Show(labMsg.Text);
                    SetField("WO");
                    return false;
                }
                else
                    switch (DisplayData.InnerBoxNumberWay)
                    {
                        case "None":
                            {
                                labMsg.Text = DisplayData.Language.Transmit("Unknow How to Get New Inner Box NO. !!", DisplayData.ModuleID) + Environment.NewLine + DisplayData.Language.Transmit("Please Check Station Setup", DisplayData.ModuleID);
                                MessageBox.Show(labMsg.Text);
                                SetField("WO");
                                break;
                            }
                        // Asks the stored procedure for a box number first. When its result does
                        // not start with "OK", one number is generated from coding1, registered
                        // with SPMES_EXPANDINNERBOX, and then the same procedure is asked again.
                        case "Auto Create":
                            {
                                gram.ClearAllCollection();
                                p = new ParameterCollection();
                                p.CommandType = TCmdType.StoreProcedure;
                                p.CommandText = "MES.SPPKO_GETINNERBOXNO";
                                p.Add("ISSTATIONID", TDirection.Input, stationid);
                                p.Add("ISWO", TDirection.Input, txtWO.Text);
                                p.Add("ISUSERID", TDirection.Input, Userdata.UserID);
                                p.Add("OSINNERBOXNO", TDirection.Output);
                                p.Add("OSRESULT", TDirection.Output);
                                gram.CreateCommand(p);
                                gram = Socket.SendDatagram(gram);
                                if (gram.Tag == TResult.Fail)
                                {
                                    labMsg.Text = DisplayData.Language.Transmit(gram.Exception[0].Message, DisplayData.ModuleID);
                                    MessageBox.Show(labMsg.Text);
                                    SetField("WO");
                                    break;
                                }
                                else
                                {
                                    // Output parameters come back as columns of the first row of
                                    // gram[0]. The result must be at least two characters long for
                                    // the "OK" prefix test.
                                    if ((gram[0].Value as DataTable).Rows[0]["OSRESULT"].ToString().Substring(0, 2) == "OK")
                                    {
                                        txtInnerbox.Text = (gram[0].Value as DataTable).Rows[0]["osinnerboxno"].ToString();
                                        labMsg.Text = "OK";
                                        CountInnerBoxQty();
                                        SetField("SN");
                                        break;
                                    }
                                    else
                                    {
                                        // Requests exactly one generated number. Assigning the
                                        // array to Lines puts it in the text box, and Lines[0] is
                                        // the number sent for registration. On success the text is
                                        // later replaced with the procedure's osinnerboxno.
                                        coding1.SetQty(1);
                                        txtInnerbox.Lines = coding1.GetExpSN();
                                        // An empty array from GetExpSN means the rule produced no
                                        // number, which ends in the "Get New Inner Box NO. Fail"
                                        // branch below.
                                        if (txtInnerbox.Lines.Length > 0)
                                        {

                                            gram.ClearAllCollection();
                                            p = new ParameterCollection();
                                            p.CommandType = TCmdType.StoreProcedure;
                                            p.CommandText = "MES.SPMES_EXPANDINNERBOX";
                                            p.Add("ISWORKORDER", TDirection.Input, txtWO.Text);
                                            p.Add("ISSN", TDirection.Input, txtInnerbox.Lines[0]);
                                            p.Add("ISUSERNO", TDirection.Input, Userdata.UserID);
                                            p.Add("OSRESULT", TDirection.Output);
                                            gram.CreateCommand(p);
                                            gram = Socket.SendDatagram(gram);
                                            if (gram.Tag == TResult.Fail)
                                            {
                                                labMsg.Text = DisplayData.Language.Transmit(gram.Exception[0].Message, DisplayData.ModuleID);
                                                MessageBox.Show(labMsg.Text);
                                                SetField("WO");
                                                break;
                                            }
                                            else
                                            {
                                                if ((gram[0].Value as DataTable).Rows[0]["OSRESULT"].ToString().Substring(0, 2) != "OK")
                                                {
                                                    labMsg.Text = DisplayData.Language.Transmit((gram[0].Value as DataTable).Rows[0]["OSRESULT"].ToString(), DisplayData.ModuleID);
                                                    MessageBox.Show(labMsg.Text);
                                                    SetField("WO");
                                                    break;
                                                }
                                                else
                                                {
                                                    gram.ClearAllCollection();
                                                    p = new ParameterCollection();
                                                    p.CommandType = TCmdType.StoreProcedure;
                                                    p.CommandText = "MES.SPPKO_GETINNERBOXNO";
                                                    p.Add("ISSTATIONID", TDirection.Input, stationid);
                                                    p.Add("ISWO", TDirection.Input, txtWO.Text);
                                                    p.Add("ISUSERID", TDirection.Input, Userdata.UserID);
                                                    p.Add("OSINNERBOXNO", TDirection.Output);
                                                    p.Add("OSRESULT", TDirection.Output);
                                                    gram.CreateCommand(p);
                                                    gram = Socket.SendDatagram(gram);
                                                    if (gram.Tag == TResult.Fail)
                                                    {
                                                        labMsg.Text = DisplayData.Language.Transmit(gram.Exception[0].Message, DisplayData.ModuleID);
                                                        MessageBox.Show(labMsg.Text);
                                                        SetField("WO");
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        if ((gram[0].Value as DataTable).Rows[0]["OSRESULT"].ToString().Substring(0, 2) == "OK")
                                                        {
                                                            txtInnerbox.Text = (gram[0].Value as DataTable).Rows[0]["osinnerboxno"].ToString();
                                                            labMsg.Text = "OK";
                                                            CountInnerBoxQty();
                                                            SetField("SN");
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            labMsg.Text = DisplayData.Language.Transmit("Get New Inner Box NO. Fail", DisplayData.ModuleID);
                                                            MessageBox.Show(labMsg.Text);
                                                            SetField("WO");
                                                            break;
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                        else
                                        {
                                            labMsg.Text = DisplayData.Language.Transmit("Get New Inner Box NO. Fail", DisplayData.ModuleID);
                                            MessageBox.Show(labMsg.Text);
                                            SetField("WO");
                                            break;

                                        }

                                    }
                                }
                            }
                        // No number is fetched here. The operator scans a box number, and
                        // CheckInnerBoxNo validates it when Enter is pressed.
                        case "Input By Operator":
                            {
                                labMsg.Text = "OK";
                                SetField("INNERBOX");
                                break;
                            }
                        // Any other value, including the empty string left when the station has no
                        // such setting, gives the same message as "None".
                        default:
                            {
                                labMsg.Text = DisplayData.Language.Transmit("Unknow How to Get New Inner Box NO. !!", DisplayData.ModuleID) + Environment.NewLine + DisplayData.Language.Transmit("Please Check Station Setup", DisplayData.ModuleID);
                                MessageBox.Show(labMsg.Text);
                                SetField("WO");
                                break;
                            }
                    }
            }

            return true;
        }

        #endregion

        #region W/O

        /// <summary>
        /// Loads the work order. The scan may be either a work order or a serial number, because
        /// the query matches both columns against :WO. ClearData runs first so nothing from the
        /// previous order remains.
        /// </summary>
        private bool GetWOData()
        {
            ClearData();
            // The (+) outer joins keep the order even when it has no pack spec or customer. A
            // missing pack spec then reads as 'N/A' through nvl and is rejected below.
            string sqlstr = "Select b.workorder, c.part_number, b.workorder_rule, nvl(d.pack_spec,'N/A') pack_spec, d.innerbox_capa, d.carton_capa, d.pallet_capa, e.short_name " +
                            " from mes.rt_serialnumber a, mes.rt_workorder b, entiredba.bs_partnumber c, entiredba.bs_packspec d, entiredba.bs_customer e" +
                            " where (a.workorder = :WO or a.serialnumber = :WO ) and a.workorder = b.workorder and b.partid = c.partid and b.packspecid = d.packspecid(+) " +
                            " and b.customerid = e.customerid(+) and rownum = 1 ";

            Datagram gram = new Datagram();
            gram.ClearAllCollection();
            p = new ParameterCollection();
            p.CommandType = TCmdType.CMDText;
            p.CommandText = sqlstr;
            p.Add("WO", TDirection.Input, txtWO.Text);
            gram.CreateCommand(p);
            gram = Socket.SendDatagram(gram);
            if (gram.Tag == TResult.Fail)
            {
                labMsg.Text = DisplayData.Language.Transmit(gram.Exception[0].Message, DisplayData.ModuleID);
                MessageBox.Show(labMsg.Text);
                SetField("WO");
                return false;
            }
            else if ((gram[0].Value as DataTable).Rows.Count <= 0)
            {
                labMsg.Text = DisplayData.Language.Transmit("Work Order Error !!", DisplayData.ModuleID);
                MessageBox.Show(labMsg.Text);
                SetField("WO");
                return false;
            }
            else if ((gram[0].Value as DataTable).Rows[0]["pack_spec"].ToString() == "N/A")
            {
                labMsg.Text = DisplayData.Language.Transmit("Pack Specifiaction Error !!", DisplayData.ModuleID);
                MessageBox.Show(labMsg.Text);
                SetField("WO");
                return false;
            }
            else
            {
                // Writes the real work order back into the field. If a serial number was scanned,
                // every later query that reads txtWO then uses the order number.
                txtWO.Text = (gram[0].Value as DataTable).Rows[0]["workorder"].ToString();
                labPN.Text = (gram[0].Value as DataTable).Rows[0]["part_number"].ToString();

                labPackSpec.Text = (gram[0].Value as DataTable).Rows[0]["pack_spec"].ToString();
                labWORule.Text = (gram[0].Value as DataTable).Rows[0]["workorder_rule"].ToString();
                labCustmer.Text = (gram[0].Value as DataTable).Rows[0]["short_name"].ToString();

                // InnerQty sets the threshold for the box-full warning in CountInnerBoxQty.
                // int.Parse throws if the capacity column is empty or not numeric.
                DisplayData.InnerQty = int.Parse((gram[0].Value as DataTable).Rows[0]["innerbox_capa"].ToString());
                DisplayData.CartonQty = int.Parse((gram[0].Value as DataTable).Rows[0]["carton_capa"].ToString());
                DisplayData.PalletQty = int.Parse((gram[0].Value as DataTable).Rows[0]["pallet_capa"].ToString());

                // The result is ignored. Once the order data has loaded, this method returns true
                // regardless of whether a box was obtained.
                GetNewBoxNO();

                return true;
            }
        }

        #endregion

        #region Package Control

        /// <summary>
        /// Validates an operator-entered box number for this station, order and user through
        /// SPPKO_CHKINNERBOXNO. On "OK" it refreshes the counters and moves to serial entry.
        /// Otherwise the procedure's message is shown and focus stays on the box field.
        /// </summary>
        private bool CheckInnerBoxNo()
        {
            Datagram gram = new Datagram();
            gram.ClearAllCollection();
            p = new ParameterCollection();
            p.CommandType = TCmdType.StoreProcedure;
            p.CommandText = "MES.SPPKO_CHKINNERBOXNO";
            p.Add("ISSTATIONID", TDirection.Input, stationid);
            p.Add("ISWO", TDirection.Input, txtWO.Text);
            p.Add("ISINNERBOXNO", TDirection.Input, txtInnerbox.Text);
            p.Add("ISUSERID", TDirection.Input, Userdata.UserID);
            p.Add("OSRESULT", TDirection.Output);
            gram.CreateCommand(p);
            gram = Socket.SendDatagram(gram);
            if (gram.Tag == TResult.Fail)
            {
                labMsg.Text = DisplayData.Language.Transmit(gram.Exception[0].Message, DisplayData.ModuleID);
                MessageBox.Show(labMsg.Text);
                SetField("INNERBOX");
                return false;
            }
            else
            {
                if ((gram[0].Value as DataTable).Rows[0]["OSRESULT"].ToString().Substring(0, 2) == "OK")
                {
                    labMsg.Text = "OK";
                    CountInnerBoxQty();
                    SetField("SN");
                    return true;
                }
                else
                {
                    labMsg.Text = DisplayData.Language.Transmit((gram[0].Value as DataTable).Rows[0]["OSRESULT"].ToString(), DisplayData.ModuleID);
                    MessageBox.Show(labMsg.Text);
                    SetField("INNERBOX");
                    return false;
                }
            }

        }

        /// <summary>
        /// Packs the scanned serial into the current inner box through SPPKO_CHKPACKSN, in "WO"
        /// pack mode with pallet and carton passed as "N/A". On success only the counters refresh,
        /// so focus is left for the caller to set. A full box is not closed here.
        /// </summary>
        private bool CheckSerialNumber()
        {
            Datagram gram = new Datagram();
            gram.ClearAllCollection();
            p = new ParameterCollection();
            p.CommandType = TCmdType.StoreProcedure;
            p.CommandText = "MES.SPPKO_CHKPACKSN";
            p.Add("ISSTATIONID", TDirection.Input, stationid);
            p.Add("ISWO", TDirection.Input, txtWO.Text);
            p.Add("ISSN", TDirection.Input, txtSN.Text);
            p.Add("ISPALLETNO", TDirection.Input, "N/A");
            p.Add("ISCARTONNO", TDirection.Input, "N/A");
            p.Add("ISINNERBOX", TDirection.Input, txtInnerbox.Text);
            p.Add("ISUSERID", TDirection.Input, Userdata.UserID);
            p.Add("ISPACKMODE", TDirection.Input, "WO");
            p.Add("OSRESULT", TDirection.Output);
            gram.CreateCommand(p);
            gram = Socket.SendDatagram(gram);
            if (gram.Tag == TResult.Fail)
            {
                labMsg.Text = DisplayData.Language.Transmit(gram.Exception[0].Message, DisplayData.ModuleID);
                MessageBox.Show(labMsg.Text);
                return false;
            }
            else
            {
                if ((gram[0].Value as DataTable).Rows[0]["OSRESULT"].ToString().Substring(0, 2) == "OK")
                {
                    labMsg.Text = "OK";
                    CountInnerBoxQty();
                    return true;
                }
                else
                {
                    labMsg.Text = DisplayData.Language.Transmit((gram[0].Value as DataTable).Rows[0]["OSRESULT"].ToString(), DisplayData.ModuleID);
                    MessageBox.Show(labMsg.Text);
                    return false;
                }
            }
        }
        #endregion

        #region "Lable send"

        /// <summary>
        /// Prints one label. LabelCenter opens the sample for the print way and label type, given
        /// the string "workorder;customer;part number", and the reply must start with "OK". The
        /// queries that supply the label fields are then read from Label\&lt;LabelType&gt;.sql
        /// under the startup folder. Each query is bound to the same :ID value and all of them are
        /// sent in one datagram.
        /// </summary>
        private bool printlabelSend(LabelCenter LabCenter, string printway, string LabelType, string ID)
        {
            string ret = LabCenter.OpenSampleFile(printway, LabelType, txtWO.Text + ";" + labCustmer.Text + ";" + labPN.Text);
            if (ret.Substring(0, 2) != "OK")
            {
                MessageBox.Show(DisplayData.Language.Transmit(ret, DisplayData.ModuleID));
                return false;
            }
            else
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(System.IO.Path.Combine(Application.StartupPath, "Label", LabelType + ".sql"));
                if (!fi.Exists)
                {
                    MessageBox.Show(DisplayData.Language.Transmit("Label Sample File not Exists !!", DisplayData.ModuleID) + " \\Label\\" + LabelType + ".sql");
                    return false;
                }
                else
                {
                    Datagram gram = new Datagram();
                    gram.ClearAllCollection();
                    System.IO.StreamReader reader = fi.OpenText();
                    string line = reader.ReadToEnd();
                    reader.Close();
                    string sqlstr;
                    // Splits the file on the "[SQL]" marker. For example, "select a from t where x
                    // = :ID[SQL]select b from u where y = :ID" becomes two commands. Empty pieces,
                    // such as the text after a trailing marker, are skipped.
                    while (line.Length > 0)
                    {
                        if (line.Contains("[SQL]"))
                        {
                            sqlstr = line.Substring(0, line.IndexOf("[SQL]"));
                            // Skips the five characters of the marker itself and keeps the rest of
                            // the file for the next pass.
                            line = line.Substring(line.IndexOf("[SQL]") + 5, line.Length - line.IndexOf("[SQL]") - 5);
                        }
                        else
                        {
                            sqlstr = line;
                            line = "";
                        }
                        if (sqlstr.Length > 0)
                        {
                            // Line breaks become spaces so that a query written over several lines
                            // is sent as one statement.
                            sqlstr = sqlstr.Replace('\r', ' ');
                            sqlstr = sqlstr.Replace('\n', ' ');
                            sqlstr = sqlstr.Trim();
                            p = new ParameterCollection();
                            p.CommandType = TCmdType.CMDText;
                            p.CommandText = sqlstr;
                            p.Add("ID", TDirection.Input, ID);
                            gram.CreateCommand(p);

                        }
                    }

                    gram = Socket.SendDatagram(gram);
                    if (gram.Tag == TResult.Fail)
                    {
                        MessageBox.Show(DisplayData.Language.Transmit(gram.Exception[0].Message, DisplayData.ModuleID));
                        return false;
                    }
                    else
                    {
                        // Each result adds rows times columns to cc, which matches exactly the
                        // number of entries the loops below write. Results with zero rows
                        // contribute nothing to either.
                        int cc = 0;
                        for (int j = 0; j < gram.ResultCount; j++)
                            cc += (gram[j].Value as DataTable).Rows.Count * (gram[j].Value as DataTable).Columns.Count;
                        string[] str = new string[cc];
                        int k = 0;
                        for (int j = 0; j < gram.ResultCount; j++)
                            if ((gram[j].Value as DataTable).Rows.Count == 1)
                                for (int i = 0; i < (gram[j].Value as DataTable).Columns.Count; i++)
                                {
                                    // A single-row result gives "Caption;value" per column.
                                    str[k] = (gram[j].Value as DataTable).Columns[i].Caption + ";" + (gram[j].Value as DataTable).Rows[0][i].ToString();
                                    k++;
                                }
                            else if ((gram[j].Value as DataTable).Rows.Count > 1)
                                for (int l = 0; l < (gram[j].Value as DataTable).Rows.Count; l++)
                                    for (int i = 0; i < (gram[j].Value as DataTable).Columns.Count; i++)
                                    {
                                        // A multi-row result adds the row index to each caption,
                                        // row by row. For example, columns SN and QTY over two
                                        // rows give SN_0, QTY_0, SN_1, QTY_1.
                                        str[k] = (gram[j].Value as DataTable).Columns[i].Caption + "_" + l.ToString() + ";" + (gram[j].Value as DataTable).Rows[l][i].ToString();
                                        k++;
                                    }
                        LabCenter.PrintData(str);
                        return true;
                    }
                }
            }


        }

        /// <summary>
        /// Pairs the label type with its LabelCenter and configured print way. A way that is empty,
        /// "N/A" or "None" skips printing. The result of printlabelSend is ignored, so the method
        /// always returns true. This form calls it only with "InnerBox".
        /// </summary>
        private bool printlabel(string LabelType, string ID)
        {
            switch (LabelType)
            {
                case "SSN":
                    if (!string.IsNullOrEmpty(DisplayData.SSNPrintWay) && DisplayData.SSNPrintWay != "N/A" && DisplayData.SSNPrintWay != "None")
                        printlabelSend(LabelSSN, DisplayData.SSNPrintWay, LabelType, ID);
                    break;
                case "InnerBox":
                    if (!string.IsNullOrEmpty(DisplayData.InnerBoxPrintWay) && DisplayData.InnerBoxPrintWay != "N/A" && DisplayData.InnerBoxPrintWay != "None")
                        printlabelSend(LabelInner, DisplayData.InnerBoxPrintWay, LabelType, ID);
                    break;
                case "Carton":
                    if (!string.IsNullOrEmpty(DisplayData.CartonPrintWay) && DisplayData.CartonPrintWay != "N/A" && DisplayData.CartonPrintWay != "None")
                        printlabelSend(LabelCarton, DisplayData.CartonPrintWay, LabelType, ID);
                    break;
                case "Pallet":
                    if (!string.IsNullOrEmpty(DisplayData.PalletPrintWay) && DisplayData.PalletPrintWay != "N/A" && DisplayData.PalletPrintWay != "None")
                        printlabelSend(LabelPallet, DisplayData.PalletPrintWay, LabelType, ID);
                    break;
            }

            return true;
        }

        #endregion

        #endregion

        #endregion

        #region Event

        /// <summary>
        /// Runs the station setup once the form is visible. If GetStationData fails, neither branch
        /// below runs, so the inputs stay enabled and no field is highlighted. A failed
        /// configuration load, including the "0" station, greys out and disables all three inputs.
        /// </summary>
        private void fMain_Shown(object sender, EventArgs e)
        {
            labTitle.Text = Text + "      " + DisplayData.Row["function_filename"].ToString();
            labStation.Tag = "0";
            if (GetStationID())
                if (GetStationData())
                    if (!GetStationCfg())
                    {
                        txtWO.Enabled = false;
                        txtInnerbox.Enabled = false;
                        txtSN.Enabled = false;
                        txtWO.BackColor = Color.LightGray;
                        txtInnerbox.BackColor = Color.LightGray;
                        txtSN.BackColor = Color.LightGray;

                    }
                    else
                    {
                        SetField("WO");
                    }

        }

        /// <summary>
        /// Enter runs the whole work order load, which ends with the box selection in GetNewBoxNO.
        /// </summary>
        private void txtWO_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
                GetWOData();
        }

        private void txtInnerbox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
                CheckInnerBoxNo();
        }

        /// <summary>
        /// Focus returns to the serial field whether the check passed or failed, with its text
        /// selected so the next scan overwrites it.
        /// </summary>
        private void txtSN_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                CheckSerialNumber();
                SetField("SN");
            }
        }

        /// <summary>
        /// Anything that does not start with "OK" is shown in red, including the ".." placeholder
        /// set by ClearData.
        /// </summary>
        private void labMsg_TextChanged(object sender, EventArgs e)
        {
            if (labMsg.Text.Substring(0, 2) != "OK")
                labMsg.ForeColor = Color.Red;
            else
                labMsg.ForeColor = Color.Blue;
        }

        /// <summary>
        /// Closes the current box manually. The update matches on the box number alone and sets
        /// status 'Y', closed type 'Manual' and the database time. On success the inner box label
        /// is printed with the box number as :ID. GetNewBoxNO then runs, and because this box is no
        /// longer 'N' it gets or creates the next one.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            string sqlstr  = "update mes.rt_packinnerbox  set innerboxno_status = 'Y', closed_type = 'Manual', closed_date = sysdate  where innerboxno = :CNO ";
            
            Datagram gram = new Datagram();
            gram.ClearAllCollection();
            p = new ParameterCollection();
            p.CommandType = TCmdType.CMDText;
            p.CommandText = sqlstr;
            p.Add("CNO", TDirection.Input, txtInnerbox.Text);
            gram.CreateCommand(p);
            gram = Socket.SendDatagram(gram);
            if (gram.Tag == TResult.Fail)
            {
                labMsg.Text = DisplayData.Language.Transmit(gram.Exception[0].Message, DisplayData.ModuleID);
                MessageBox.Show(labMsg.Text);
                SetField("INNERBOX");
            }
            else
            {
                printlabel("InnerBox", txtInnerbox.Text);
                GetNewBoxNO();
            }
        }

        #endregion
    }
}
