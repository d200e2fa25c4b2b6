namespace ShellPart
{
    partial class frmAssySimplify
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAssySimplify));
            this.grpIF = new System.Windows.Forms.GroupBox();
            this.btnLogo_New = new System.Windows.Forms.Button();
            this.cmbLogos = new System.Windows.Forms.ComboBox();
            this.grpComponent = new System.Windows.Forms.GroupBox();
            this.lblFiles = new System.Windows.Forms.Label();
            this.cmbIPTs = new System.Windows.Forms.ComboBox();
            this.grpSimple = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtDistance = new System.Windows.Forms.TextBox();
            this.btnSelectThick = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnSelectRegion = new System.Windows.Forms.Button();
            this.btnSelectFace = new System.Windows.Forms.Button();
            this.lblFaces = new System.Windows.Forms.Label();
            this.btnDeletFaces = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.grpIF.SuspendLayout();
            this.grpComponent.SuspendLayout();
            this.grpSimple.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpIF
            // 
            this.grpIF.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpIF.Controls.Add(this.btnLogo_New);
            this.grpIF.Controls.Add(this.cmbLogos);
            this.grpIF.Enabled = false;
            this.grpIF.Location = new System.Drawing.Point(5, 291);
            this.grpIF.Name = "grpIF";
            this.grpIF.Padding = new System.Windows.Forms.Padding(2);
            this.grpIF.Size = new System.Drawing.Size(217, 64);
            this.grpIF.TabIndex = 16;
            this.grpIF.TabStop = false;
            this.grpIF.Text = "OBREREN Logo";
            this.grpIF.Visible = false;
            // 
            // btnLogo_New
            // 
            this.btnLogo_New.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLogo_New.Location = new System.Drawing.Point(117, 19);
            this.btnLogo_New.Name = "btnLogo_New";
            this.btnLogo_New.Size = new System.Drawing.Size(91, 32);
            this.btnLogo_New.TabIndex = 3;
            this.btnLogo_New.Text = "Logo setzen";
            this.btnLogo_New.UseVisualStyleBackColor = true;
            this.btnLogo_New.Click += new System.EventHandler(this.btnLogo_New_Click);
            // 
            // cmbLogos
            // 
            this.cmbLogos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLogos.FormattingEnabled = true;
            this.cmbLogos.Location = new System.Drawing.Point(15, 26);
            this.cmbLogos.Name = "cmbLogos";
            this.cmbLogos.Size = new System.Drawing.Size(89, 21);
            this.cmbLogos.TabIndex = 2;
            // 
            // grpComponent
            // 
            this.grpComponent.Controls.Add(this.lblFiles);
            this.grpComponent.Controls.Add(this.cmbIPTs);
            this.grpComponent.Location = new System.Drawing.Point(5, 5);
            this.grpComponent.Name = "grpComponent";
            this.grpComponent.Size = new System.Drawing.Size(217, 64);
            this.grpComponent.TabIndex = 25;
            this.grpComponent.TabStop = false;
            this.grpComponent.Text = "Komponente wählen";
            // 
            // lblFiles
            // 
            this.lblFiles.AutoSize = true;
            this.lblFiles.Location = new System.Drawing.Point(171, 31);
            this.lblFiles.Name = "lblFiles";
            this.lblFiles.Size = new System.Drawing.Size(11, 13);
            this.lblFiles.TabIndex = 1;
            this.lblFiles.Text = "-";
            // 
            // cmbIPTs
            // 
            this.cmbIPTs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIPTs.FormattingEnabled = true;
            this.cmbIPTs.Location = new System.Drawing.Point(15, 26);
            this.cmbIPTs.Name = "cmbIPTs";
            this.cmbIPTs.Size = new System.Drawing.Size(146, 21);
            this.cmbIPTs.Sorted = true;
            this.cmbIPTs.TabIndex = 0;
            this.cmbIPTs.SelectedIndexChanged += new System.EventHandler(this.cmbIPTs_SelectedIndexChanged);
            // 
            // grpSimple
            // 
            this.grpSimple.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpSimple.Controls.Add(this.label1);
            this.grpSimple.Controls.Add(this.txtDistance);
            this.grpSimple.Controls.Add(this.btnSelectThick);
            this.grpSimple.Controls.Add(this.btnSelectRegion);
            this.grpSimple.Controls.Add(this.btnSelectFace);
            this.grpSimple.Enabled = false;
            this.grpSimple.Location = new System.Drawing.Point(5, 75);
            this.grpSimple.Name = "grpSimple";
            this.grpSimple.Size = new System.Drawing.Size(217, 109);
            this.grpSimple.TabIndex = 26;
            this.grpSimple.TabStop = false;
            this.grpSimple.Text = "Geometrie vereinfachen";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 81);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Abstand:";
            // 
            // txtDistance
            // 
            this.txtDistance.Location = new System.Drawing.Point(85, 78);
            this.txtDistance.Name = "txtDistance";
            this.txtDistance.Size = new System.Drawing.Size(45, 21);
            this.txtDistance.TabIndex = 14;
            this.txtDistance.Text = "1";
            this.txtDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnSelectThick
            // 
            this.btnSelectThick.ImageIndex = 3;
            this.btnSelectThick.ImageList = this.imageList1;
            this.btnSelectThick.Location = new System.Drawing.Point(154, 23);
            this.btnSelectThick.Name = "btnSelectThick";
            this.btnSelectThick.Size = new System.Drawing.Size(42, 42);
            this.btnSelectThick.TabIndex = 13;
            this.btnSelectThick.UseVisualStyleBackColor = true;
            this.btnSelectThick.Click += new System.EventHandler(this.btnSelectThick_Click);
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
            // 
            // btnSelectRegion
            // 
            this.btnSelectRegion.ImageIndex = 4;
            this.btnSelectRegion.ImageList = this.imageList1;
            this.btnSelectRegion.Location = new System.Drawing.Point(85, 23);
            this.btnSelectRegion.Name = "btnSelectRegion";
            this.btnSelectRegion.Size = new System.Drawing.Size(42, 42);
            this.btnSelectRegion.TabIndex = 12;
            this.btnSelectRegion.UseVisualStyleBackColor = true;
            this.btnSelectRegion.Click += new System.EventHandler(this.btnSelectRegion_Click);
            // 
            // btnSelectFace
            // 
            this.btnSelectFace.ImageIndex = 0;
            this.btnSelectFace.ImageList = this.imageList1;
            this.btnSelectFace.Location = new System.Drawing.Point(19, 23);
            this.btnSelectFace.Name = "btnSelectFace";
            this.btnSelectFace.Size = new System.Drawing.Size(42, 42);
            this.btnSelectFace.TabIndex = 11;
            this.btnSelectFace.UseVisualStyleBackColor = true;
            this.btnSelectFace.Click += new System.EventHandler(this.btnSelectFace_Click);
            // 
            // lblFaces
            // 
            this.lblFaces.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFaces.AutoSize = true;
            this.lblFaces.Enabled = false;
            this.lblFaces.Location = new System.Drawing.Point(12, 197);
            this.lblFaces.Name = "lblFaces";
            this.lblFaces.Size = new System.Drawing.Size(153, 13);
            this.lblFaces.TabIndex = 28;
            this.lblFaces.Text = "Anzahl Flächen zum löschen: 0";
            // 
            // btnDeletFaces
            // 
            this.btnDeletFaces.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeletFaces.Enabled = false;
            this.btnDeletFaces.Location = new System.Drawing.Point(65, 223);
            this.btnDeletFaces.Name = "btnDeletFaces";
            this.btnDeletFaces.Size = new System.Drawing.Size(148, 42);
            this.btnDeletFaces.TabIndex = 27;
            this.btnDeletFaces.Text = "Innere Flächen löschen";
            this.btnDeletFaces.UseVisualStyleBackColor = true;
            this.btnDeletFaces.Click += new System.EventHandler(this.btnDeletFaces_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Enabled = false;
            this.btnNext.ImageList = this.imageList1;
            this.btnNext.Location = new System.Drawing.Point(140, 293);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(82, 32);
            this.btnNext.TabIndex = 29;
            this.btnNext.Text = "Weiter";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // frmAssySimplify
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(227, 330);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.lblFaces);
            this.Controls.Add(this.btnDeletFaces);
            this.Controls.Add(this.grpSimple);
            this.Controls.Add(this.grpComponent);
            this.Controls.Add(this.grpIF);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAssySimplify";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowInTaskbar = false;
            this.Text = "Geometrien vereinfachen";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAssySimplify_FormClosing);
            this.Load += new System.EventHandler(this.frmAssySimplify_Load);
            this.grpIF.ResumeLayout(false);
            this.grpComponent.ResumeLayout(false);
            this.grpComponent.PerformLayout();
            this.grpSimple.ResumeLayout(false);
            this.grpSimple.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox grpIF;
        private System.Windows.Forms.Button btnLogo_New;
        private System.Windows.Forms.ComboBox cmbLogos;
        private System.Windows.Forms.GroupBox grpComponent;
        private System.Windows.Forms.ComboBox cmbIPTs;
        private System.Windows.Forms.Label lblFiles;
        private System.Windows.Forms.GroupBox grpSimple;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtDistance;
        private System.Windows.Forms.Button btnSelectThick;
        private System.Windows.Forms.Button btnSelectRegion;
        private System.Windows.Forms.Button btnSelectFace;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label lblFaces;
        private System.Windows.Forms.Button btnDeletFaces;
        private System.Windows.Forms.Button btnNext;
    }
}
