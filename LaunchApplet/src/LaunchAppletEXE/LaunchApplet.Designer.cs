using System;
using System.Windows.Forms;

namespace LaunchAppletEXE
{
    partial class LaunchApplet
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Button buttonDiscover;
            System.Windows.Forms.Button buttonlaunch;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LaunchApplet));
            this.labelInsDiscovered = new System.Windows.Forms.Label();
            this.labelInstrumentsNumber = new System.Windows.Forms.Label();
            this.DiscoveredInstrumentList = new System.Windows.Forms.CheckedListBox();
            buttonDiscover = new System.Windows.Forms.Button();
            buttonlaunch = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonDiscover
            // 
            buttonDiscover.Location = new System.Drawing.Point(215, 9);
            buttonDiscover.Name = "buttonDiscover";
            buttonDiscover.Size = new System.Drawing.Size(86, 23);
            buttonDiscover.TabIndex = 2;
            buttonDiscover.Text = "Discover";
            buttonDiscover.UseVisualStyleBackColor = true;
            buttonDiscover.Click += new System.EventHandler(this.buttonDiscover_Click);
            // 
            // buttonlaunch
            // 
            buttonlaunch.Location = new System.Drawing.Point(215, 211);
            buttonlaunch.Name = "buttonlaunch";
            buttonlaunch.Size = new System.Drawing.Size(86, 23);
            buttonlaunch.TabIndex = 41;
            buttonlaunch.Text = "Launch Applet";
            buttonlaunch.UseVisualStyleBackColor = true;
            buttonlaunch.Click += new System.EventHandler(this.buttonlaunch_Click);
            // 
            // labelInsDiscovered
            // 
            this.labelInsDiscovered.AutoSize = true;
            this.labelInsDiscovered.Location = new System.Drawing.Point(12, 19);
            this.labelInsDiscovered.Name = "labelInsDiscovered";
            this.labelInsDiscovered.Size = new System.Drawing.Size(127, 13);
            this.labelInsDiscovered.TabIndex = 0;
            this.labelInsDiscovered.Text = "Instruments Discovered : ";
            // 
            // labelInstrumentsNumber
            // 
            this.labelInstrumentsNumber.AutoSize = true;
            this.labelInstrumentsNumber.Location = new System.Drawing.Point(137, 19);
            this.labelInstrumentsNumber.Name = "labelInstrumentsNumber";
            this.labelInstrumentsNumber.Size = new System.Drawing.Size(0, 13);
            this.labelInstrumentsNumber.TabIndex = 1;
            // 
            // DiscoveredInstrumentList
            // 
            this.DiscoveredInstrumentList.FormattingEnabled = true;
            this.DiscoveredInstrumentList.Location = new System.Drawing.Point(15, 47);
            this.DiscoveredInstrumentList.Name = "DiscoveredInstrumentList";
            this.DiscoveredInstrumentList.Size = new System.Drawing.Size(286, 154);
            this.DiscoveredInstrumentList.TabIndex = 42;
            // 
            // LaunchApplet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(317, 239);
            this.Controls.Add(this.DiscoveredInstrumentList);
            this.Controls.Add(buttonlaunch);
            this.Controls.Add(buttonDiscover);
            this.Controls.Add(this.labelInstrumentsNumber);
            this.Controls.Add(this.labelInsDiscovered);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LaunchApplet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Map Applet";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LaunchApplet_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

          private Label labelInsDiscovered;
        private Label labelInstrumentsNumber;
        private CheckedListBox DiscoveredInstrumentList;
    }
}
