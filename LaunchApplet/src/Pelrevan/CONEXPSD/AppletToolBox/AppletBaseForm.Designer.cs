namespace Pelrevan.CONEXPSD.AppletToolBox
{
    partial class AppletBaseForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected System.Windows.Forms.ListBox listBoxStatus;
        protected System.Windows.Forms.Label labelStatusBar;

        protected System.Windows.Forms.OpenFileDialog openFileDialogSendFileCmd;
        protected System.Windows.Forms.ContextMenuStrip contextMenuStripHideCntrls;
        protected System.Windows.Forms.ToolStripMenuItem MenuItemHideStatusBar;
        protected System.Windows.Forms.ToolStripMenuItem MenuItemHideStatusBox;
        protected System.Windows.Forms.Button buttonClearListBox;
        protected System.Windows.Forms.TabPage tabPageAbout;
        protected System.Windows.Forms.ListView listViewAbout;
        protected System.Windows.Forms.ColumnHeader columnHeaderProperty;
        protected System.Windows.Forms.ColumnHeader columnHeaderValue;
        protected System.Windows.Forms.TextBox textBoxAboutHeader;
        protected System.Windows.Forms.TabPage tabPageSetUp;
        protected System.Windows.Forms.Button buttonSetupSave;
        protected System.Windows.Forms.Panel panelSetUp;
        protected System.Windows.Forms.TabControl tabControl;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppletBaseForm));
            this.listBoxStatus = new System.Windows.Forms.ListBox();
            this.labelStatusBar = new System.Windows.Forms.Label();
            this.openFileDialogSendFileCmd = new System.Windows.Forms.OpenFileDialog();
            this.contextMenuStripHideCntrls = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItemHideStatusBox = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemHideStatusBar = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonClearListBox = new System.Windows.Forms.Button();
            this.tabPageAbout = new System.Windows.Forms.TabPage();
            this.listViewAbout = new System.Windows.Forms.ListView();
            this.columnHeaderProperty = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderValue = new System.Windows.Forms.ColumnHeader();
            this.textBoxAboutHeader = new System.Windows.Forms.TextBox();
            this.tabPageSetUp = new System.Windows.Forms.TabPage();
            this.buttonSetupSave = new System.Windows.Forms.Button();
            this.panelSetUp = new System.Windows.Forms.Panel();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.contextMenuStripHideCntrls.SuspendLayout();
            this.tabPageAbout.SuspendLayout();
            this.tabPageSetUp.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBoxStatus
            // 
            this.listBoxStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listBoxStatus.FormattingEnabled = true;
            this.listBoxStatus.HorizontalScrollbar = true;
            this.listBoxStatus.Location = new System.Drawing.Point(7, 372);
            this.listBoxStatus.Name = "listBoxStatus";
            this.listBoxStatus.Size = new System.Drawing.Size(421, 80);
            this.listBoxStatus.TabIndex = 9;
            // 
            // labelStatusBar
            // 
            this.labelStatusBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelStatusBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelStatusBar.Location = new System.Drawing.Point(7, 459);
            this.labelStatusBar.Name = "labelStatusBar";
            this.labelStatusBar.Size = new System.Drawing.Size(450, 23);
            this.labelStatusBar.TabIndex = 10;
            this.labelStatusBar.Text = "Status";
            // 
            // contextMenuStripHideCntrls
            // 
            this.contextMenuStripHideCntrls.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemHideStatusBox,
            this.MenuItemHideStatusBar});
            this.contextMenuStripHideCntrls.Name = "contextMenuStripHideCntrls";
            this.contextMenuStripHideCntrls.Size = new System.Drawing.Size(161, 48);
            // 
            // MenuItemHideStatusBox
            // 
            this.MenuItemHideStatusBox.Checked = true;
            this.MenuItemHideStatusBox.CheckOnClick = true;
            this.MenuItemHideStatusBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItemHideStatusBox.Name = "MenuItemHideStatusBox";
            this.MenuItemHideStatusBox.Size = new System.Drawing.Size(160, 22);
            this.MenuItemHideStatusBox.Text = "Show Status Box";
            this.MenuItemHideStatusBox.Click += new System.EventHandler(this.MenuItemHideStatusBox_Click);
            // 
            // MenuItemHideStatusBar
            // 
            this.MenuItemHideStatusBar.Checked = true;
            this.MenuItemHideStatusBar.CheckOnClick = true;
            this.MenuItemHideStatusBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItemHideStatusBar.Name = "MenuItemHideStatusBar";
            this.MenuItemHideStatusBar.Size = new System.Drawing.Size(160, 22);
            this.MenuItemHideStatusBar.Text = "Show Status Bar";
            this.MenuItemHideStatusBar.Click += new System.EventHandler(this.MenuItemHideStatusBar_Click);
            // 
            // buttonClearListBox
            // 
            this.buttonClearListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClearListBox.Location = new System.Drawing.Point(436, 371);
            this.buttonClearListBox.Name = "buttonClearListBox";
            this.buttonClearListBox.Size = new System.Drawing.Size(21, 80);
            this.buttonClearListBox.TabIndex = 12;
            this.buttonClearListBox.Text = "C\r\nL\r\nE\r\nA\r\nR";
            this.buttonClearListBox.UseVisualStyleBackColor = true;
            this.buttonClearListBox.Click += new System.EventHandler(this.buttonClearListBox_Click);
            // 
            // tabPageAbout
            // 
            this.tabPageAbout.BackColor = System.Drawing.Color.Transparent;
            this.tabPageAbout.Controls.Add(this.listViewAbout);
            this.tabPageAbout.Controls.Add(this.textBoxAboutHeader);
            this.tabPageAbout.Location = new System.Drawing.Point(4, 22);
            this.tabPageAbout.Name = "tabPageAbout";
            this.tabPageAbout.Size = new System.Drawing.Size(445, 339);
            this.tabPageAbout.TabIndex = 3;
            this.tabPageAbout.Text = "About";
            this.tabPageAbout.UseVisualStyleBackColor = true;
            // 
            // listViewAbout
            // 
            this.listViewAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewAbout.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderProperty,
            this.columnHeaderValue});
            this.listViewAbout.Location = new System.Drawing.Point(3, 72);
            this.listViewAbout.Name = "listViewAbout";
            this.listViewAbout.Size = new System.Drawing.Size(439, 265);
            this.listViewAbout.TabIndex = 5;
            this.listViewAbout.UseCompatibleStateImageBehavior = false;
            this.listViewAbout.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderProperty
            // 
            this.columnHeaderProperty.Text = "Property";
            this.columnHeaderProperty.Width = 170;
            // 
            // columnHeaderValue
            // 
            this.columnHeaderValue.Text = "Value";
            this.columnHeaderValue.Width = 231;
            // 
            // textBoxAboutHeader
            // 
            this.textBoxAboutHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAboutHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxAboutHeader.Location = new System.Drawing.Point(3, 3);
            this.textBoxAboutHeader.Multiline = true;
            this.textBoxAboutHeader.Name = "textBoxAboutHeader";
            this.textBoxAboutHeader.ReadOnly = true;
            this.textBoxAboutHeader.Size = new System.Drawing.Size(439, 63);
            this.textBoxAboutHeader.TabIndex = 0;
            // 
            // tabPageSetUp
            // 
            this.tabPageSetUp.BackColor = System.Drawing.Color.Transparent;
            this.tabPageSetUp.Controls.Add(this.buttonSetupSave);
            this.tabPageSetUp.Controls.Add(this.panelSetUp);
            this.tabPageSetUp.Location = new System.Drawing.Point(4, 22);
            this.tabPageSetUp.Name = "tabPageSetUp";
            this.tabPageSetUp.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSetUp.Size = new System.Drawing.Size(453, 335);
            this.tabPageSetUp.TabIndex = 0;
            this.tabPageSetUp.Text = "Configuration";
            this.tabPageSetUp.UseVisualStyleBackColor = true;
            // 
            // buttonSetupSave
            // 
            this.buttonSetupSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSetupSave.Location = new System.Drawing.Point(361, 307);
            this.buttonSetupSave.Name = "buttonSetupSave";
            this.buttonSetupSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSetupSave.TabIndex = 4;
            this.buttonSetupSave.Text = "Save";
            this.buttonSetupSave.UseVisualStyleBackColor = true;
            // 
            // panelSetUp
            // 
            this.panelSetUp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSetUp.BackColor = System.Drawing.SystemColors.Control;
            this.panelSetUp.Location = new System.Drawing.Point(3, 3);
            this.panelSetUp.Name = "panelSetUp";
            this.panelSetUp.Size = new System.Drawing.Size(447, 298);
            this.panelSetUp.TabIndex = 3;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabPageSetUp);
            this.tabControl.Controls.Add(this.tabPageAbout);
            this.tabControl.Location = new System.Drawing.Point(6, 4);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(453, 365);
            this.tabControl.TabIndex = 5;
            // 
            // AppletBaseForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(463, 488);
            this.ContextMenuStrip = this.contextMenuStripHideCntrls;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.listBoxStatus);
            this.Controls.Add(this.labelStatusBar);
            this.Controls.Add(this.buttonClearListBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "AppletBaseForm";
            this.contextMenuStripHideCntrls.ResumeLayout(false);
            this.tabPageAbout.ResumeLayout(false);
            this.tabPageAbout.PerformLayout();
            this.tabPageSetUp.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
