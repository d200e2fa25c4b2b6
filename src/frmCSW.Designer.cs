namespace ShellPart
{
    partial class frmCSW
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCSW));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.grpUCS = new System.Windows.Forms.GroupBox();
            this.btnCSW = new System.Windows.Forms.Button();
            this.btnPlane_1 = new System.Windows.Forms.Button();
            this.grpColors = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbBaseColors = new System.Windows.Forms.ComboBox();
            this.cmbColors = new System.Windows.Forms.ComboBox();
            this.btnNoCut = new System.Windows.Forms.Button();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.lblProgress = new System.Windows.Forms.Label();
            this.lblFolder = new System.Windows.Forms.Label();
            this.btnFolder = new System.Windows.Forms.Button();
            this.dlgFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.grpFreigabe = new System.Windows.Forms.GroupBox();
            this.grpUCS.SuspendLayout();
            this.grpColors.SuspendLayout();
            this.grpFreigabe.SuspendLayout();
            this.SuspendLayout();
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
            // grpUCS
            // 
            this.grpUCS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpUCS.Controls.Add(this.btnCSW);
            this.grpUCS.Controls.Add(this.btnPlane_1);
            this.grpUCS.Location = new System.Drawing.Point(5, 5);
            this.grpUCS.Name = "grpUCS";
            this.grpUCS.Padding = new System.Windows.Forms.Padding(2);
            this.grpUCS.Size = new System.Drawing.Size(262, 78);
            this.grpUCS.TabIndex = 19;
            this.grpUCS.TabStop = false;
            this.grpUCS.Text = "Koordinatensysteme setzen";
            // 
            // btnCSW
            // 
            this.btnCSW.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCSW.Location = new System.Drawing.Point(127, 25);
            this.btnCSW.Name = "btnCSW";
            this.btnCSW.Size = new System.Drawing.Size(125, 40);
            this.btnCSW.TabIndex = 20;
            this.btnCSW.Text = "UCS setzen";
            this.btnCSW.UseVisualStyleBackColor = true;
            this.btnCSW.Click += new System.EventHandler(this.btnCSW_Click);
            // 
            // btnPlane_1
            // 
            this.btnPlane_1.ImageIndex = 5;
            this.btnPlane_1.ImageList = this.imageList1;
            this.btnPlane_1.Location = new System.Drawing.Point(15, 24);
            this.btnPlane_1.Name = "btnPlane_1";
            this.btnPlane_1.Size = new System.Drawing.Size(42, 42);
            this.btnPlane_1.TabIndex = 19;
            this.btnPlane_1.UseVisualStyleBackColor = true;
            this.btnPlane_1.Click += new System.EventHandler(this.btnPlane_1_Click);
            // 
            // grpColors
            // 
            this.grpColors.Controls.Add(this.label1);
            this.grpColors.Controls.Add(this.cmbBaseColors);
            this.grpColors.Controls.Add(this.cmbColors);
            this.grpColors.Controls.Add(this.btnNoCut);
            this.grpColors.Location = new System.Drawing.Point(5, 89);
            this.grpColors.Name = "grpColors";
            this.grpColors.Size = new System.Drawing.Size(262, 98);
            this.grpColors.TabIndex = 25;
            this.grpColors.TabStop = false;
            this.grpColors.Text = "Flächen einfärben";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Grundfarbe:";
            // 
            // cmbBaseColors
            // 
            this.cmbBaseColors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBaseColors.FormattingEnabled = true;
            this.cmbBaseColors.Location = new System.Drawing.Point(15, 59);
            this.cmbBaseColors.Name = "cmbBaseColors";
            this.cmbBaseColors.Size = new System.Drawing.Size(105, 21);
            this.cmbBaseColors.TabIndex = 8;
            this.cmbBaseColors.SelectedIndexChanged += new System.EventHandler(this.cmbBaseColors_SelectedIndexChanged);
            // 
            // cmbColors
            // 
            this.cmbColors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColors.Enabled = false;
            this.cmbColors.FormattingEnabled = true;
            this.cmbColors.Location = new System.Drawing.Point(139, 18);
            this.cmbColors.Name = "cmbColors";
            this.cmbColors.Size = new System.Drawing.Size(113, 21);
            this.cmbColors.TabIndex = 7;
            this.cmbColors.SelectedIndexChanged += new System.EventHandler(this.cmbColors_SelectedIndexChanged);
            // 
            // btnNoCut
            // 
            this.btnNoCut.Enabled = false;
            this.btnNoCut.Location = new System.Drawing.Point(138, 48);
            this.btnNoCut.Name = "btnNoCut";
            this.btnNoCut.Size = new System.Drawing.Size(114, 40);
            this.btnNoCut.TabIndex = 6;
            this.btnNoCut.Text = "Flächen wählen";
            this.btnNoCut.UseVisualStyleBackColor = true;
            this.btnNoCut.Click += new System.EventHandler(this.btnNoCut_Click);
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveAs.Location = new System.Drawing.Point(115, 302);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(152, 40);
            this.btnSaveAs.TabIndex = 26;
            this.btnSaveAs.Text = "Neutralformate erstellen";
            this.btnSaveAs.UseVisualStyleBackColor = true;
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // lblProgress
            // 
            this.lblProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProgress.AutoSize = true;
            this.lblProgress.Location = new System.Drawing.Point(17, 280);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(42, 13);
            this.lblProgress.TabIndex = 27;
            this.lblProgress.Text = "Status:";
            // 
            // lblFolder
            // 
            this.lblFolder.Location = new System.Drawing.Point(117, 24);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(136, 34);
            this.lblFolder.TabIndex = 29;
            this.lblFolder.Text = "\\";
            // 
            // btnFolder
            // 
            this.btnFolder.Location = new System.Drawing.Point(10, 24);
            this.btnFolder.Name = "btnFolder";
            this.btnFolder.Size = new System.Drawing.Size(101, 34);
            this.btnFolder.TabIndex = 28;
            this.btnFolder.Text = "Ordner wählen";
            this.btnFolder.UseVisualStyleBackColor = true;
            this.btnFolder.Click += new System.EventHandler(this.btnFolder_Click);
            // 
            // grpFreigabe
            // 
            this.grpFreigabe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpFreigabe.Controls.Add(this.btnFolder);
            this.grpFreigabe.Controls.Add(this.lblFolder);
            this.grpFreigabe.Enabled = false;
            this.grpFreigabe.Location = new System.Drawing.Point(5, 193);
            this.grpFreigabe.Name = "grpFreigabe";
            this.grpFreigabe.Size = new System.Drawing.Size(261, 74);
            this.grpFreigabe.TabIndex = 30;
            this.grpFreigabe.TabStop = false;
            this.grpFreigabe.Text = "Freigabemodell Speicherort";
            // 
            // frmCSW
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(272, 347);
            this.Controls.Add(this.grpFreigabe);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.btnSaveAs);
            this.Controls.Add(this.grpColors);
            this.Controls.Add(this.grpUCS);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCSW";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowInTaskbar = false;
            this.Text = "Koordinatensysteme und Farben";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCSW_FormClosing);
            this.Load += new System.EventHandler(this.frmCSW_Load);
            this.grpUCS.ResumeLayout(false);
            this.grpColors.ResumeLayout(false);
            this.grpColors.PerformLayout();
            this.grpFreigabe.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.GroupBox grpUCS;
        private System.Windows.Forms.Button btnCSW;
        private System.Windows.Forms.Button btnPlane_1;
        private System.Windows.Forms.GroupBox grpColors;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbBaseColors;
        private System.Windows.Forms.ComboBox cmbColors;
        private System.Windows.Forms.Button btnNoCut;
        private System.Windows.Forms.Button btnSaveAs;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.Label lblFolder;
        private System.Windows.Forms.Button btnFolder;
        private System.Windows.Forms.FolderBrowserDialog dlgFolder;
        private System.Windows.Forms.GroupBox grpFreigabe;
    }
}
