namespace mPKOKPtoNewWOSN
{
    partial class Coding
    {
        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.labName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtStart = new System.Windows.Forms.TextBox();
            this.labStartNo = new System.Windows.Forms.Label();
            this.labDefaultString = new System.Windows.Forms.Label();
            this.labCodingString = new System.Windows.Forms.Label();
            this.labRuleName = new System.Windows.Forms.Label();
            this.txtQty = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labName
            // 
            this.labName.AutoSize = true;
            this.labName.Location = new System.Drawing.Point(3, -1);
            this.labName.Name = "labName";
            this.labName.Size = new System.Drawing.Size(116, 16);
            this.labName.TabIndex = 0;
            this.labName.Text = "Coding Rule Name";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Coding String";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 16);
            this.label2.TabIndex = 17;
            this.label2.Text = "Default String";
            // 
            // txtStart
            // 
            this.txtStart.Location = new System.Drawing.Point(119, 63);
            this.txtStart.Name = "txtStart";
            this.txtStart.Size = new System.Drawing.Size(331, 23);
            this.txtStart.TabIndex = 20;
            // 
            // labStartNo
            // 
            this.labStartNo.AutoSize = true;
            this.labStartNo.Location = new System.Drawing.Point(3, 67);
            this.labStartNo.Name = "labStartNo";
            this.labStartNo.Size = new System.Drawing.Size(60, 16);
            this.labStartNo.TabIndex = 19;
            this.labStartNo.Text = "Start NO.";
            // 
            // labDefaultString
            // 
            this.labDefaultString.AutoSize = true;
            this.labDefaultString.Location = new System.Drawing.Point(119, 43);
            this.labDefaultString.Name = "labDefaultString";
            this.labDefaultString.Size = new System.Drawing.Size(14, 16);
            this.labDefaultString.TabIndex = 23;
            this.labDefaultString.Text = "..";
            // 
            // labCodingString
            // 
            this.labCodingString.AutoSize = true;
            this.labCodingString.Location = new System.Drawing.Point(119, 20);
            this.labCodingString.Name = "labCodingString";
            this.labCodingString.Size = new System.Drawing.Size(14, 16);
            this.labCodingString.TabIndex = 22;
            this.labCodingString.Text = "..";
            // 
            // labRuleName
            // 
            this.labRuleName.AutoSize = true;
            this.labRuleName.Location = new System.Drawing.Point(119, -1);
            this.labRuleName.Name = "labRuleName";
            this.labRuleName.Size = new System.Drawing.Size(14, 16);
            this.labRuleName.TabIndex = 21;
            this.labRuleName.Text = "..";
            // 
            // txtQty
            // 
            this.txtQty.Location = new System.Drawing.Point(119, 90);
            this.txtQty.Name = "txtQty";
            this.txtQty.Size = new System.Drawing.Size(77, 23);
            this.txtQty.TabIndex = 25;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(3, 93);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(101, 16);
            this.label7.TabIndex = 24;
            this.label7.Text = "Expand Number";
            // 
            // Coding
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.txtQty);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.labDefaultString);
            this.Controls.Add(this.labCodingString);
            this.Controls.Add(this.labRuleName);
            this.Controls.Add(this.txtStart);
            this.Controls.Add(this.labStartNo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labName);
            this.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "Coding";
            this.Size = new System.Drawing.Size(455, 122);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtStart;
        private System.Windows.Forms.Label labStartNo;
        private System.Windows.Forms.Label labDefaultString;
        private System.Windows.Forms.Label labCodingString;
        private System.Windows.Forms.Label labRuleName;
        private System.Windows.Forms.TextBox txtQty;
        private System.Windows.Forms.Label label7;
    }
}
