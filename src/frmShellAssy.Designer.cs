namespace ShellPart {
    partial class frmShellAssy {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.btnStart = new System.Windows.Forms.Button();
            this.lblName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnAssyStructure = new System.Windows.Forms.Button();
            this.btnSimplify = new System.Windows.Forms.Button();
            this.btnColors = new System.Windows.Forms.Button();
            this.grpJob = new System.Windows.Forms.GroupBox();
            this.radKatalog = new System.Windows.Forms.RadioButton();
            this.radFreigabe = new System.Windows.Forms.RadioButton();
            this.grpJob.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(11, 114);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(190, 39);
            this.btnStart.TabIndex = 8;
            this.btnStart.Text = "Ausrichtung und Bilder";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(90, 15);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(0, 13);
            this.lblName.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Ausgabename:";
            // 
            // btnAssyStructure
            // 
            this.btnAssyStructure.Enabled = false;
            this.btnAssyStructure.Location = new System.Drawing.Point(11, 164);
            this.btnAssyStructure.Name = "btnAssyStructure";
            this.btnAssyStructure.Size = new System.Drawing.Size(190, 39);
            this.btnAssyStructure.TabIndex = 11;
            this.btnAssyStructure.Text = "Assembly Struktur";
            this.btnAssyStructure.UseVisualStyleBackColor = true;
            this.btnAssyStructure.Click += new System.EventHandler(this.btnAssyStructure_Click);
            // 
            // btnSimplify
            // 
            this.btnSimplify.Enabled = false;
            this.btnSimplify.Location = new System.Drawing.Point(11, 214);
            this.btnSimplify.Name = "btnSimplify";
            this.btnSimplify.Size = new System.Drawing.Size(190, 39);
            this.btnSimplify.TabIndex = 12;
            this.btnSimplify.Text = "Geometrie-Vereinfachung";
            this.btnSimplify.UseVisualStyleBackColor = true;
            this.btnSimplify.Click += new System.EventHandler(this.btnSimplify_Click);
            // 
            // btnColors
            // 
            this.btnColors.Enabled = false;
            this.btnColors.Location = new System.Drawing.Point(11, 264);
            this.btnColors.Name = "btnColors";
            this.btnColors.Size = new System.Drawing.Size(190, 39);
            this.btnColors.TabIndex = 13;
            this.btnColors.Text = "UCS, Farben und speichern";
            this.btnColors.UseVisualStyleBackColor = true;
            this.btnColors.Click += new System.EventHandler(this.btnColors_Click);
            // 
            // grpJob
            // 
            this.grpJob.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpJob.Controls.Add(this.radKatalog);
            this.grpJob.Controls.Add(this.radFreigabe);
            this.grpJob.Location = new System.Drawing.Point(5, 43);
            this.grpJob.Name = "grpJob";
            this.grpJob.Size = new System.Drawing.Size(204, 55);
            this.grpJob.TabIndex = 14;
            this.grpJob.TabStop = false;
            this.grpJob.Text = "Job auswählen";
            // 
            // radKatalog
            // 
            this.radKatalog.AutoSize = true;
            this.radKatalog.Checked = true;
            this.radKatalog.Location = new System.Drawing.Point(19, 23);
            this.radKatalog.Name = "radKatalog";
            this.radKatalog.Size = new System.Drawing.Size(61, 17);
            this.radKatalog.TabIndex = 3;
            this.radKatalog.TabStop = true;
            this.radKatalog.Text = "Katalog";
            this.radKatalog.UseVisualStyleBackColor = true;
            // 
            // radFreigabe
            // 
            this.radFreigabe.AutoSize = true;
            this.radFreigabe.Location = new System.Drawing.Point(89, 23);
            this.radFreigabe.Name = "radFreigabe";
            this.radFreigabe.Size = new System.Drawing.Size(97, 17);
            this.radFreigabe.TabIndex = 10;
            this.radFreigabe.Text = "Freigabemodell";
            this.radFreigabe.UseVisualStyleBackColor = true;
            // 
            // frmShellAssy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(214, 313);
            this.Controls.Add(this.grpJob);
            this.Controls.Add(this.btnColors);
            this.Controls.Add(this.btnSimplify);
            this.Controls.Add(this.btnAssyStructure);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnStart);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmShellAssy";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowInTaskbar = false;
            this.Text = "OBREREN Shell Assy 2023";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmShellAssy_FormClosing);
            this.Load += new System.EventHandler(this.frmShellAssy_Load);
            this.VisibleChanged += new System.EventHandler(this.frmShellAssy_VisibleChanged);
            this.grpJob.ResumeLayout(false);
            this.grpJob.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnAssyStructure;
        private System.Windows.Forms.Button btnSimplify;
        private System.Windows.Forms.Button btnColors;
        private System.Windows.Forms.GroupBox grpJob;
        private System.Windows.Forms.RadioButton radKatalog;
        private System.Windows.Forms.RadioButton radFreigabe;
    }
}
