namespace ProDeletorGUI
{
    partial class ProDeletorGUI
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProDeletorGUI));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.serviceStatus = new System.Windows.Forms.TextBox();
            this.inProduction = new System.Windows.Forms.Button();
            this.stopService = new System.Windows.Forms.Button();
            this.startService = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.openPlan = new System.Windows.Forms.Button();
            this.newPlan = new System.Windows.Forms.Button();
            this.savePlan = new System.Windows.Forms.Button();
            this.newTask = new System.Windows.Forms.Button();
            this.removeTask = new System.Windows.Forms.Button();
            this.about = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listBox1);
            this.groupBox1.Controls.Add(this.propertyGrid1);
            this.groupBox1.Location = new System.Drawing.Point(12, 96);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(784, 322);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Tasks and Settings";
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(6, 19);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(376, 290);
            this.listBox1.TabIndex = 4;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Location = new System.Drawing.Point(388, 19);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid1.Size = new System.Drawing.Size(390, 290);
            this.propertyGrid1.TabIndex = 5;
            this.propertyGrid1.ToolbarVisible = false;
            this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.serviceStatus);
            this.groupBox2.Controls.Add(this.inProduction);
            this.groupBox2.Controls.Add(this.stopService);
            this.groupBox2.Controls.Add(this.startService);
            this.groupBox2.Location = new System.Drawing.Point(400, 13);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(390, 78);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Service control";
            // 
            // serviceStatus
            // 
            this.serviceStatus.Location = new System.Drawing.Point(6, 19);
            this.serviceStatus.Name = "serviceStatus";
            this.serviceStatus.ReadOnly = true;
            this.serviceStatus.Size = new System.Drawing.Size(157, 20);
            this.serviceStatus.TabIndex = 10;
            this.serviceStatus.TabStop = false;
            // 
            // inProduction
            // 
            this.inProduction.BackColor = System.Drawing.Color.Red;
            this.inProduction.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.inProduction.ForeColor = System.Drawing.Color.Yellow;
            this.inProduction.Location = new System.Drawing.Point(169, 19);
            this.inProduction.Name = "inProduction";
            this.inProduction.Size = new System.Drawing.Size(215, 49);
            this.inProduction.TabIndex = 7;
            this.inProduction.Text = "Export current plan to production";
            this.inProduction.UseVisualStyleBackColor = false;
            this.inProduction.Click += new System.EventHandler(this.inProduction_Click);
            // 
            // stopService
            // 
            this.stopService.Location = new System.Drawing.Point(88, 45);
            this.stopService.Name = "stopService";
            this.stopService.Size = new System.Drawing.Size(75, 23);
            this.stopService.TabIndex = 9;
            this.stopService.Text = "Stop";
            this.stopService.UseVisualStyleBackColor = true;
            this.stopService.Click += new System.EventHandler(this.stopService_Click);
            // 
            // startService
            // 
            this.startService.Location = new System.Drawing.Point(6, 45);
            this.startService.Name = "startService";
            this.startService.Size = new System.Drawing.Size(75, 23);
            this.startService.TabIndex = 8;
            this.startService.Text = "Start";
            this.startService.UseVisualStyleBackColor = true;
            this.startService.Click += new System.EventHandler(this.startService_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.openPlan);
            this.groupBox3.Controls.Add(this.newPlan);
            this.groupBox3.Controls.Add(this.savePlan);
            this.groupBox3.Location = new System.Drawing.Point(12, 13);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(306, 48);
            this.groupBox3.TabIndex = 14;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Plans";
            // 
            // openPlan
            // 
            this.openPlan.Location = new System.Drawing.Point(104, 16);
            this.openPlan.Name = "openPlan";
            this.openPlan.Size = new System.Drawing.Size(93, 23);
            this.openPlan.TabIndex = 2;
            this.openPlan.Text = "Open plan";
            this.openPlan.UseVisualStyleBackColor = true;
            this.openPlan.Click += new System.EventHandler(this.openPlan_Click);
            // 
            // newPlan
            // 
            this.newPlan.Location = new System.Drawing.Point(6, 16);
            this.newPlan.Name = "newPlan";
            this.newPlan.Size = new System.Drawing.Size(93, 23);
            this.newPlan.TabIndex = 1;
            this.newPlan.Text = "New plan";
            this.newPlan.UseVisualStyleBackColor = true;
            this.newPlan.Click += new System.EventHandler(this.newPlan_Click);
            // 
            // savePlan
            // 
            this.savePlan.Location = new System.Drawing.Point(203, 16);
            this.savePlan.Name = "savePlan";
            this.savePlan.Size = new System.Drawing.Size(93, 23);
            this.savePlan.TabIndex = 5;
            this.savePlan.Text = "Save plan";
            this.savePlan.UseVisualStyleBackColor = true;
            this.savePlan.Click += new System.EventHandler(this.savePlan_Click);
            // 
            // newTask
            // 
            this.newTask.Location = new System.Drawing.Point(18, 68);
            this.newTask.Name = "newTask";
            this.newTask.Size = new System.Drawing.Size(93, 23);
            this.newTask.TabIndex = 3;
            this.newTask.Text = "New task";
            this.newTask.UseVisualStyleBackColor = true;
            this.newTask.Click += new System.EventHandler(this.newTask_Click);
            // 
            // removeTask
            // 
            this.removeTask.Location = new System.Drawing.Point(116, 68);
            this.removeTask.Name = "removeTask";
            this.removeTask.Size = new System.Drawing.Size(93, 23);
            this.removeTask.TabIndex = 6;
            this.removeTask.Text = "Remove task";
            this.removeTask.UseVisualStyleBackColor = true;
            this.removeTask.Click += new System.EventHandler(this.removeTask_Click);
            // 
            // about
            // 
            this.about.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.about.Location = new System.Drawing.Point(341, 29);
            this.about.Name = "about";
            this.about.Size = new System.Drawing.Size(22, 23);
            this.about.TabIndex = 15;
            this.about.Text = "?";
            this.about.UseVisualStyleBackColor = true;
            this.about.Click += new System.EventHandler(this.about_Click);
            // 
            // ProDeletorGUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(808, 431);
            this.Controls.Add(this.about);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.removeTask);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.newTask);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ProDeletorGUI";
            this.Text = "ProDeletor - Task Manager";
            this.Load += new System.EventHandler(this.ProDeletorGUI_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox serviceStatus;
        private System.Windows.Forms.Button stopService;
        private System.Windows.Forms.Button startService;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button inProduction;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button openPlan;
        private System.Windows.Forms.Button newPlan;
        private System.Windows.Forms.Button savePlan;
        private System.Windows.Forms.Button newTask;
        private System.Windows.Forms.Button removeTask;
        private System.Windows.Forms.Button about;
    }
}
