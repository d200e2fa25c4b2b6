namespace ShellPart
{
    partial class frmPrepare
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrepare));
            this.grpVisibility = new System.Windows.Forms.GroupBox();
            this.chkToggle = new System.Windows.Forms.CheckBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.numVisible = new System.Windows.Forms.NumericUpDown();
            this.grpReorder = new System.Windows.Forms.GroupBox();
            this.txtAngle = new System.Windows.Forms.TextBox();
            this.btnRotate = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnSelShaft = new System.Windows.Forms.Button();
            this.btnSelFace = new System.Windows.Forms.Button();
            this.btnFlip = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnPlane_1 = new System.Windows.Forms.Button();
            this.grpVisibility.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numVisible)).BeginInit();
            this.grpReorder.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpVisibility
            // 
            this.grpVisibility.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpVisibility.Controls.Add(this.chkToggle);
            this.grpVisibility.Controls.Add(this.btnReset);
            this.grpVisibility.Controls.Add(this.btnUpdate);
            this.grpVisibility.Controls.Add(this.label1);
            this.grpVisibility.Controls.Add(this.numVisible);
            this.grpVisibility.Enabled = false;
            this.grpVisibility.Location = new System.Drawing.Point(5, 217);
            this.grpVisibility.Name = "grpVisibility";
            this.grpVisibility.Padding = new System.Windows.Forms.Padding(2);
            this.grpVisibility.Size = new System.Drawing.Size(308, 102);
            this.grpVisibility.TabIndex = 0;
            this.grpVisibility.TabStop = false;
            this.grpVisibility.Text = "Nicht sichtbare Elemente entfernen";
            // 
            // chkToggle
            // 
            this.chkToggle.AutoSize = true;
            this.chkToggle.Enabled = false;
            this.chkToggle.Location = new System.Drawing.Point(36, 67);
            this.chkToggle.Name = "chkToggle";
            this.chkToggle.Size = new System.Drawing.Size(143, 17);
            this.chkToggle.TabIndex = 7;
            this.chkToggle.Text = "Zeige auszuschliessende";
            this.chkToggle.UseVisualStyleBackColor = true;
            this.chkToggle.CheckedChanged += new System.EventHandler(this.chkToggle_CheckedChanged);
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReset.Enabled = false;
            this.btnReset.Location = new System.Drawing.Point(212, 58);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(82, 32);
            this.btnReset.TabIndex = 6;
            this.btnReset.Text = "Zurücksetzen";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdate.Location = new System.Drawing.Point(212, 13);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(82, 32);
            this.btnUpdate.TabIndex = 5;
            this.btnUpdate.Text = "Aktualisieren";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(116, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Nicht-Sichtbarkeit in %";
            // 
            // numVisible
            // 
            this.numVisible.Location = new System.Drawing.Point(137, 19);
            this.numVisible.Minimum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.numVisible.Name = "numVisible";
            this.numVisible.Size = new System.Drawing.Size(62, 21);
            this.numVisible.TabIndex = 3;
            this.numVisible.Value = new decimal(new int[] {
            98,
            0,
            0,
            0});
            this.numVisible.ValueChanged += new System.EventHandler(this.numVisible_ValueChanged);
            // 
            // grpReorder
            // 
            this.grpReorder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpReorder.Controls.Add(this.btnPlane_1);
            this.grpReorder.Controls.Add(this.txtAngle);
            this.grpReorder.Controls.Add(this.btnRotate);
            this.grpReorder.Controls.Add(this.btnSelShaft);
            this.grpReorder.Controls.Add(this.btnSelFace);
            this.grpReorder.Controls.Add(this.btnFlip);
            this.grpReorder.Location = new System.Drawing.Point(5, 15);
            this.grpReorder.Name = "grpReorder";
            this.grpReorder.Padding = new System.Windows.Forms.Padding(2);
            this.grpReorder.Size = new System.Drawing.Size(308, 141);
            this.grpReorder.TabIndex = 7;
            this.grpReorder.TabStop = false;
            this.grpReorder.Text = "Nullpunkt + Ausrichtung: Schaft = Z-";
            // 
            // txtAngle
            // 
            this.txtAngle.Location = new System.Drawing.Point(226, 97);
            this.txtAngle.Name = "txtAngle";
            this.txtAngle.Size = new System.Drawing.Size(40, 21);
            this.txtAngle.TabIndex = 8;
            this.txtAngle.Text = "90";
            this.txtAngle.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtAngle.Visible = false;
            // 
            // btnRotate
            // 
            this.btnRotate.ImageIndex = 2;
            this.btnRotate.ImageList = this.imageList1;
            this.btnRotate.Location = new System.Drawing.Point(176, 85);
            this.btnRotate.Name = "btnRotate";
            this.btnRotate.Size = new System.Drawing.Size(42, 42);
            this.btnRotate.TabIndex = 7;
            this.btnRotate.UseVisualStyleBackColor = true;
            this.btnRotate.Visible = false;
            this.btnRotate.Click += new System.EventHandler(this.btnRotate_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "SelectF_32x32.bmp");
            this.imageList1.Images.SetKeyName(1, "SelectP_32x32.bmp");
            this.imageList1.Images.SetKeyName(2, "SelectS_32x32.bmp");
            this.imageList1.Images.SetKeyName(3, "SelectT_32x32.bmp");
            this.imageList1.Images.SetKeyName(4, "SelectR_32x32.bmp");
            this.imageList1.Images.SetKeyName(5, "Workplane_32x32.bmp");
            this.imageList1.Images.SetKeyName(6, "Assembly_32x32.bmp");
            this.imageList1.Images.SetKeyName(7, "SelectI_32x32.bmp");
            // 
            // btnSelShaft
            // 
            this.btnSelShaft.ImageIndex = 1;
            this.btnSelShaft.ImageList = this.imageList1;
            this.btnSelShaft.Location = new System.Drawing.Point(157, 24);
            this.btnSelShaft.Name = "btnSelShaft";
            this.btnSelShaft.Size = new System.Drawing.Size(42, 42);
            this.btnSelShaft.TabIndex = 6;
            this.btnSelShaft.UseVisualStyleBackColor = true;
            this.btnSelShaft.Visible = false;
            this.btnSelShaft.Click += new System.EventHandler(this.btnSelShaft_Click);
            // 
            // btnSelFace
            // 
            this.btnSelFace.ImageIndex = 0;
            this.btnSelFace.ImageList = this.imageList1;
            this.btnSelFace.Location = new System.Drawing.Point(102, 24);
            this.btnSelFace.Name = "btnSelFace";
            this.btnSelFace.Size = new System.Drawing.Size(42, 42);
            this.btnSelFace.TabIndex = 5;
            this.btnSelFace.UseVisualStyleBackColor = true;
            this.btnSelFace.Click += new System.EventHandler(this.btnSelFace_Click);
            // 
            // btnFlip
            // 
            this.btnFlip.Location = new System.Drawing.Point(212, 29);
            this.btnFlip.Name = "btnFlip";
            this.btnFlip.Size = new System.Drawing.Size(57, 32);
            this.btnFlip.TabIndex = 10;
            this.btnFlip.Text = "Flip Z";
            this.btnFlip.UseVisualStyleBackColor = true;
            this.btnFlip.Visible = false;
            this.btnFlip.Click += new System.EventHandler(this.btnFlip_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Enabled = false;
            this.btnNext.ImageList = this.imageList1;
            this.btnNext.Location = new System.Drawing.Point(231, 162);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(82, 32);
            this.btnNext.TabIndex = 12;
            this.btnNext.Text = "Weiter";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Enabled = false;
            this.btnSave.ImageList = this.imageList1;
            this.btnSave.Location = new System.Drawing.Point(231, 325);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(82, 32);
            this.btnSave.TabIndex = 13;
            this.btnSave.Text = "Weiter";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnPlane_1
            // 
            this.btnPlane_1.ImageIndex = 5;
            this.btnPlane_1.ImageList = this.imageList1;
            this.btnPlane_1.Location = new System.Drawing.Point(18, 51);
            this.btnPlane_1.Name = "btnPlane_1";
            this.btnPlane_1.Size = new System.Drawing.Size(42, 42);
            this.btnPlane_1.TabIndex = 11;
            this.btnPlane_1.UseVisualStyleBackColor = true;
            this.btnPlane_1.Click += new System.EventHandler(this.btnPlane_1_Click);
            // 
            // frmPrepare
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(318, 362);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.grpReorder);
            this.Controls.Add(this.grpVisibility);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPrepare";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowInTaskbar = false;
            this.Text = "Baugruppe vorbereiten";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPrepare_FormClosing);
            this.Load += new System.EventHandler(this.frmPrepare_Load);
            this.grpVisibility.ResumeLayout(false);
            this.grpVisibility.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numVisible)).EndInit();
            this.grpReorder.ResumeLayout(false);
            this.grpReorder.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpVisibility;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numVisible;
        private System.Windows.Forms.CheckBox chkToggle;
        private System.Windows.Forms.GroupBox grpReorder;
        private System.Windows.Forms.TextBox txtAngle;
        private System.Windows.Forms.Button btnRotate;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnSelShaft;
        private System.Windows.Forms.Button btnSelFace;
        private System.Windows.Forms.Button btnFlip;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnPlane_1;
    }
}
