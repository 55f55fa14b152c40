namespace Match
{
    partial class Pulsar2
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMouse = new System.Windows.Forms.Label();
            this.cmbMouse = new System.Windows.Forms.ComboBox();
            this.lblReceiver = new System.Windows.Forms.Label();
            this.cmbReceiver = new System.Windows.Forms.ComboBox();
            this.btnPair = new System.Windows.Forms.Button();
            this.btnWritePairId = new System.Windows.Forms.Button();
            this.btnRead = new System.Windows.Forms.Button();
            this.cmbBoardCmd = new System.Windows.Forms.ComboBox();
            this.btnBoardTest = new System.Windows.Forms.Button();
            this.numRfValue = new System.Windows.Forms.NumericUpDown();
            this.btnRfTest = new System.Windows.Forms.Button();
            this.lblResult = new System.Windows.Forms.Label();
            this.txtInfo = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.numRfValue)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMouse
            // 
            this.lblMouse.AutoSize = true;
            this.lblMouse.Location = new System.Drawing.Point(12, 16);
            this.lblMouse.Name = "lblMouse";
            this.lblMouse.Text = "鼠标 PID:VID";
            // 
            // cmbMouse
            // 
            this.cmbMouse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMouse.Location = new System.Drawing.Point(110, 12);
            this.cmbMouse.Name = "cmbMouse";
            this.cmbMouse.Size = new System.Drawing.Size(110, 21);
            this.cmbMouse.SelectedIndexChanged += new System.EventHandler(this.cmbMouse_SelectedIndexChanged);
            // 
            // lblReceiver
            // 
            this.lblReceiver.AutoSize = true;
            this.lblReceiver.Location = new System.Drawing.Point(236, 16);
            this.lblReceiver.Name = "lblReceiver";
            this.lblReceiver.Text = "接收器 PID:VID";
            // 
            // cmbReceiver
            // 
            this.cmbReceiver.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbReceiver.Location = new System.Drawing.Point(338, 12);
            this.cmbReceiver.Name = "cmbReceiver";
            this.cmbReceiver.Size = new System.Drawing.Size(110, 21);
            this.cmbReceiver.SelectedIndexChanged += new System.EventHandler(this.cmbReceiver_SelectedIndexChanged);
            // 
            // btnPair
            // 
            this.btnPair.Location = new System.Drawing.Point(12, 48);
            this.btnPair.Name = "btnPair";
            this.btnPair.Size = new System.Drawing.Size(140, 30);
            this.btnPair.Text = "对频";
            this.btnPair.Click += new System.EventHandler(this.btnPair_Click);
            // 
            // btnWritePairId
            // 
            this.btnWritePairId.Location = new System.Drawing.Point(160, 48);
            this.btnWritePairId.Name = "btnWritePairId";
            this.btnWritePairId.Size = new System.Drawing.Size(140, 30);
            this.btnWritePairId.Text = "写入配对ID到接收器";
            this.btnWritePairId.Click += new System.EventHandler(this.btnWritePairId_Click);
            // 
            // btnRead
            // 
            this.btnRead.Location = new System.Drawing.Point(308, 48);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(140, 30);
            this.btnRead.Text = "读取版本/ID/电量";
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // cmbBoardCmd
            // 
            this.cmbBoardCmd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBoardCmd.Items.AddRange(new object[] { "红色", "绿色", "蓝色", "白色", "关灯", "WHITE", "RESET" });
            this.cmbBoardCmd.Location = new System.Drawing.Point(12, 94);
            this.cmbBoardCmd.Name = "cmbBoardCmd";
            this.cmbBoardCmd.Size = new System.Drawing.Size(110, 21);
            // 
            // btnBoardTest
            // 
            this.btnBoardTest.Location = new System.Drawing.Point(130, 90);
            this.btnBoardTest.Name = "btnBoardTest";
            this.btnBoardTest.Size = new System.Drawing.Size(100, 30);
            this.btnBoardTest.Text = "板测";
            this.btnBoardTest.Click += new System.EventHandler(this.btnBoardTest_Click);
            // 
            // numRfValue
            // 
            this.numRfValue.Location = new System.Drawing.Point(12, 136);
            this.numRfValue.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numRfValue.Name = "numRfValue";
            this.numRfValue.Size = new System.Drawing.Size(110, 20);
            // 
            // btnRfTest
            // 
            this.btnRfTest.Location = new System.Drawing.Point(130, 132);
            this.btnRfTest.Name = "btnRfTest";
            this.btnRfTest.Size = new System.Drawing.Size(100, 30);
            this.btnRfTest.Text = "RF测试";
            this.btnRfTest.Click += new System.EventHandler(this.btnRfTest_Click);
            // 
            // lblResult
            // 
            this.lblResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold);
            this.lblResult.Location = new System.Drawing.Point(248, 90);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(200, 72);
            this.lblResult.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtInfo
            // 
            this.txtInfo.Location = new System.Drawing.Point(12, 176);
            this.txtInfo.Multiline = true;
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.ReadOnly = true;
            this.txtInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtInfo.Size = new System.Drawing.Size(436, 180);
            // 
            // Pulsar2
            // 
            this.ClientSize = new System.Drawing.Size(460, 368);
            this.Controls.Add(this.lblMouse);
            this.Controls.Add(this.cmbMouse);
            this.Controls.Add(this.lblReceiver);
            this.Controls.Add(this.cmbReceiver);
            this.Controls.Add(this.btnPair);
            this.Controls.Add(this.btnWritePairId);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.cmbBoardCmd);
            this.Controls.Add(this.btnBoardTest);
            this.Controls.Add(this.numRfValue);
            this.Controls.Add(this.btnRfTest);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.txtInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Pulsar2";
            ((System.ComponentModel.ISupportInitialize)(this.numRfValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblMouse;
        private System.Windows.Forms.ComboBox cmbMouse;
        private System.Windows.Forms.Label lblReceiver;
        private System.Windows.Forms.ComboBox cmbReceiver;
        private System.Windows.Forms.Button btnPair;
        private System.Windows.Forms.Button btnWritePairId;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.ComboBox cmbBoardCmd;
        private System.Windows.Forms.Button btnBoardTest;
        private System.Windows.Forms.NumericUpDown numRfValue;
        private System.Windows.Forms.Button btnRfTest;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.TextBox txtInfo;
    }
}
