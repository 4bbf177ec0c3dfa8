namespace Pelrevan.CONEXPSD
{
    partial class MainControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label labelX;
        private System.Windows.Forms.Label labelXValue;
        private System.Windows.Forms.Label labelY;
        private System.Windows.Forms.Label labelYValue;
        private System.Windows.Forms.Label labelPower;
        private System.Windows.Forms.Label labelPowerValue;
        private System.Windows.Forms.Label labelState;
        private System.Windows.Forms.Label labelStateValue;
        private System.Windows.Forms.Label labelError;
        private System.Windows.Forms.Label labelErrorValue;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Panel panelChart;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Timer timerRefresh;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelX = new System.Windows.Forms.Label();
            this.labelXValue = new System.Windows.Forms.Label();
            this.labelY = new System.Windows.Forms.Label();
            this.labelYValue = new System.Windows.Forms.Label();
            this.labelPower = new System.Windows.Forms.Label();
            this.labelPowerValue = new System.Windows.Forms.Label();
            this.labelState = new System.Windows.Forms.Label();
            this.labelStateValue = new System.Windows.Forms.Label();
            this.labelError = new System.Windows.Forms.Label();
            this.labelErrorValue = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.panelChart = new System.Windows.Forms.Panel();
            this.buttonReset = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.timerRefresh = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // labelX
            // 
            this.labelX.Location = new System.Drawing.Point(12, 12);
            this.labelX.Name = "labelX";
            this.labelX.Size = new System.Drawing.Size(80, 17);
            this.labelX.TabIndex = 0;
            this.labelX.Text = "X :";
            this.labelX.ForeColor = System.Drawing.Color.Red;
            // 
            // labelXValue
            // 
            this.labelXValue.Location = new System.Drawing.Point(95, 12);
            this.labelXValue.Name = "labelXValue";
            this.labelXValue.Size = new System.Drawing.Size(80, 17);
            this.labelXValue.TabIndex = 1;
            this.labelXValue.Text = "";
            // 
            // labelY
            // 
            this.labelY.Location = new System.Drawing.Point(12, 34);
            this.labelY.Name = "labelY";
            this.labelY.Size = new System.Drawing.Size(80, 17);
            this.labelY.TabIndex = 2;
            this.labelY.Text = "Y :";
            this.labelY.ForeColor = System.Drawing.Color.Blue;
            // 
            // labelYValue
            // 
            this.labelYValue.Location = new System.Drawing.Point(95, 34);
            this.labelYValue.Name = "labelYValue";
            this.labelYValue.Size = new System.Drawing.Size(80, 17);
            this.labelYValue.TabIndex = 3;
            this.labelYValue.Text = "";
            // 
            // labelPower
            // 
            this.labelPower.Location = new System.Drawing.Point(12, 56);
            this.labelPower.Name = "labelPower";
            this.labelPower.Size = new System.Drawing.Size(80, 17);
            this.labelPower.TabIndex = 4;
            this.labelPower.Text = "Laser power :";
            // 
            // labelPowerValue
            // 
            this.labelPowerValue.Location = new System.Drawing.Point(95, 56);
            this.labelPowerValue.Name = "labelPowerValue";
            this.labelPowerValue.Size = new System.Drawing.Size(80, 17);
            this.labelPowerValue.TabIndex = 5;
            this.labelPowerValue.Text = "";
            // 
            // labelState
            // 
            this.labelState.Location = new System.Drawing.Point(230, 12);
            this.labelState.Name = "labelState";
            this.labelState.Size = new System.Drawing.Size(55, 17);
            this.labelState.TabIndex = 6;
            this.labelState.Text = "State :";
            // 
            // labelStateValue
            // 
            this.labelStateValue.Location = new System.Drawing.Point(290, 12);
            this.labelStateValue.Name = "labelStateValue";
            this.labelStateValue.Size = new System.Drawing.Size(150, 17);
            this.labelStateValue.TabIndex = 7;
            this.labelStateValue.Text = "";
            // 
            // labelError
            // 
            this.labelError.Location = new System.Drawing.Point(230, 34);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(55, 17);
            this.labelError.TabIndex = 8;
            this.labelError.Text = "Error :";
            // 
            // labelErrorValue
            // 
            this.labelErrorValue.Location = new System.Drawing.Point(290, 34);
            this.labelErrorValue.Name = "labelErrorValue";
            this.labelErrorValue.Size = new System.Drawing.Size(150, 17);
            this.labelErrorValue.TabIndex = 9;
            this.labelErrorValue.Text = "";
            // 
            // labelStatus
            // 
            this.labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelStatus.Location = new System.Drawing.Point(12, 337);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(200, 17);
            this.labelStatus.TabIndex = 10;
            // 
            // panelChart
            // 
            this.panelChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelChart.BackColor = System.Drawing.Color.White;
            this.panelChart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelChart.Location = new System.Drawing.Point(12, 80);
            this.panelChart.Name = "panelChart";
            this.panelChart.Size = new System.Drawing.Size(434, 246);
            this.panelChart.TabIndex = 11;
            this.panelChart.Paint += new System.Windows.Forms.PaintEventHandler(this.panelChart_Paint);
            // 
            // buttonReset
            // 
            this.buttonReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReset.Location = new System.Drawing.Point(290, 332);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(75, 23);
            this.buttonReset.TabIndex = 12;
            this.buttonReset.Text = "Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Location = new System.Drawing.Point(371, 332);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 13;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // timerRefresh
            // 
            this.timerRefresh.Interval = 200;
            this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
            // 
            // MainControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelX);
            this.Controls.Add(this.labelXValue);
            this.Controls.Add(this.labelY);
            this.Controls.Add(this.labelYValue);
            this.Controls.Add(this.labelPower);
            this.Controls.Add(this.labelPowerValue);
            this.Controls.Add(this.labelState);
            this.Controls.Add(this.labelStateValue);
            this.Controls.Add(this.labelError);
            this.Controls.Add(this.labelErrorValue);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.panelChart);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.buttonSave);
            this.Name = "MainControl";
            this.Size = new System.Drawing.Size(458, 363);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
