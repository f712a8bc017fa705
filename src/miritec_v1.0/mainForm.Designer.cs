namespace miritec
{
    partial class mainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.metroStyleManager1 = new MetroFramework.Components.MetroStyleManager(this.components);
            this.directoryEntry1 = new System.DirectoryServices.DirectoryEntry();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.gridIplist = new System.Windows.Forms.DataGridView();
            this.btnDevList = new MetroFramework.Controls.MetroTile();
            this.txtIpMin = new MetroFramework.Controls.MetroTextBox();
            this.txtIpMax = new MetroFramework.Controls.MetroTextBox();
            this.button3 = new System.Windows.Forms.Button();
            this.metroLabel1 = new MetroFramework.Controls.MetroLabel();
            this.metroProgressBar1 = new MetroFramework.Controls.MetroProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.metroStyleManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridIplist)).BeginInit();
            this.SuspendLayout();
            // 
            // metroStyleManager1
            // 
            this.metroStyleManager1.Owner = this;
            this.metroStyleManager1.Style = MetroFramework.MetroColorStyle.Silver;
            this.metroStyleManager1.Theme = MetroFramework.MetroThemeStyle.Light;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(377, 21);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Soket Open";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(458, 21);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 1;
            this.button2.Text = "Soket Close";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // gridIplist
            // 
            this.gridIplist.AllowUserToAddRows = false;
            this.gridIplist.AllowUserToDeleteRows = false;
            this.gridIplist.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.gridIplist.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridIplist.Location = new System.Drawing.Point(23, 141);
            this.gridIplist.Name = "gridIplist";
            this.gridIplist.ReadOnly = true;
            this.gridIplist.Size = new System.Drawing.Size(389, 298);
            this.gridIplist.TabIndex = 2;
            this.gridIplist.Click += new System.EventHandler(this.gridIplist_Click);
            // 
            // btnDevList
            // 
            this.btnDevList.Location = new System.Drawing.Point(306, 88);
            this.btnDevList.Name = "btnDevList";
            this.btnDevList.Size = new System.Drawing.Size(106, 30);
            this.btnDevList.TabIndex = 3;
            this.btnDevList.Text = "Find Device(s)";
            this.btnDevList.Click += new System.EventHandler(this.btnDevList_Click);
            // 
            // txtIpMin
            // 
            this.txtIpMin.Location = new System.Drawing.Point(23, 92);
            this.txtIpMin.Name = "txtIpMin";
            this.txtIpMin.Size = new System.Drawing.Size(111, 23);
            this.txtIpMin.TabIndex = 4;
            this.txtIpMin.Text = "192.168.2.0";
            this.txtIpMin.Click += new System.EventHandler(this.txtIpMin_Click);
            // 
            // txtIpMax
            // 
            this.txtIpMax.Location = new System.Drawing.Point(164, 91);
            this.txtIpMax.Name = "txtIpMax";
            this.txtIpMax.Size = new System.Drawing.Size(111, 23);
            this.txtIpMax.TabIndex = 5;
            this.txtIpMax.Text = "192.168.2.200";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(439, 50);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 6;
            this.button3.Text = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Visible = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // metroLabel1
            // 
            this.metroLabel1.AutoSize = true;
            this.metroLabel1.Location = new System.Drawing.Point(141, 92);
            this.metroLabel1.Name = "metroLabel1";
            this.metroLabel1.Size = new System.Drawing.Size(15, 19);
            this.metroLabel1.TabIndex = 7;
            this.metroLabel1.Text = "-";
            // 
            // metroProgressBar1
            // 
            this.metroProgressBar1.Location = new System.Drawing.Point(438, 79);
            this.metroProgressBar1.Name = "metroProgressBar1";
            this.metroProgressBar1.Size = new System.Drawing.Size(95, 23);
            this.metroProgressBar1.TabIndex = 8;
            this.metroProgressBar1.Visible = false;
            // 
            // mainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(429, 462);
            this.Controls.Add(this.metroProgressBar1);
            this.Controls.Add(this.metroLabel1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.txtIpMax);
            this.Controls.Add(this.txtIpMin);
            this.Controls.Add(this.btnDevList);
            this.Controls.Add(this.gridIplist);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Name = "mainForm";
            this.Text = "Velveza Device Finder";
            this.Load += new System.EventHandler(this.mainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.metroStyleManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridIplist)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private MetroFramework.Components.MetroStyleManager metroStyleManager1;
        private System.DirectoryServices.DirectoryEntry directoryEntry1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.DataGridView gridIplist;
        private MetroFramework.Controls.MetroTextBox txtIpMin;
        private MetroFramework.Controls.MetroTile btnDevList;
        private MetroFramework.Controls.MetroTextBox txtIpMax;
        private System.Windows.Forms.Button button3;
        private MetroFramework.Controls.MetroLabel metroLabel1;
        private MetroFramework.Controls.MetroProgressBar metroProgressBar1;
    }
}
