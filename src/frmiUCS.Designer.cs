namespace ShellPart
{
    partial class frmiUCS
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmiUCS));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabRound = new System.Windows.Forms.TabPage();
            this.btnFlip = new System.Windows.Forms.Button();
            this.btnUCS = new System.Windows.Forms.Button();
            this.txtAngle = new System.Windows.Forms.TextBox();
            this.btnRotate = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnSelShaft = new System.Windows.Forms.Button();
            this.btnSelFace = new System.Windows.Forms.Button();
            this.tabSquare = new System.Windows.Forms.TabPage();
            this.btnFlip2 = new System.Windows.Forms.Button();
            this.txtRotZ = new System.Windows.Forms.TextBox();
            this.btnRotZ = new System.Windows.Forms.Button();
            this.btnZ = new System.Windows.Forms.Button();
            this.btnPoint = new System.Windows.Forms.Button();
            this.btnUCS_2 = new System.Windows.Forms.Button();
            this.cmbUCS = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabRound.SuspendLayout();
            this.tabSquare.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabRound);
            this.tabControl1.Controls.Add(this.tabSquare);
            this.tabControl1.Location = new System.Drawing.Point(5, 47);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(240, 153);
            this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl1.TabIndex = 0;
            // 
            // tabRound
            // 
            this.tabRound.Controls.Add(this.btnFlip);
            this.tabRound.Controls.Add(this.btnUCS);
            this.tabRound.Controls.Add(this.txtAngle);
            this.tabRound.Controls.Add(this.btnRotate);
            this.tabRound.Controls.Add(this.btnSelShaft);
            this.tabRound.Controls.Add(this.btnSelFace);
            this.tabRound.Location = new System.Drawing.Point(4, 22);
            this.tabRound.Name = "tabRound";
            this.tabRound.Padding = new System.Windows.Forms.Padding(3);
            this.tabRound.Size = new System.Drawing.Size(232, 127);
            this.tabRound.TabIndex = 0;
            this.tabRound.Text = "Runder Schaft";
            this.tabRound.UseVisualStyleBackColor = true;
            // 
            // btnFlip
            // 
            this.btnFlip.Location = new System.Drawing.Point(177, 15);
            this.btnFlip.Name = "btnFlip";
            this.btnFlip.Size = new System.Drawing.Size(42, 38);
            this.btnFlip.TabIndex = 12;
            this.btnFlip.Text = "Flip Z";
            this.btnFlip.UseVisualStyleBackColor = true;
            this.btnFlip.Visible = false;
            this.btnFlip.Click += new System.EventHandler(this.btnFlip_Click);
            // 
            // btnUCS
            // 
            this.btnUCS.Location = new System.Drawing.Point(16, 15);
            this.btnUCS.Name = "btnUCS";
            this.btnUCS.Size = new System.Drawing.Size(121, 38);
            this.btnUCS.TabIndex = 11;
            this.btnUCS.Text = "neues UCS setzen";
            this.btnUCS.UseVisualStyleBackColor = true;
            this.btnUCS.Click += new System.EventHandler(this.btnUCS_Click);
            // 
            // txtAngle
            // 
            this.txtAngle.Location = new System.Drawing.Point(129, 82);
            this.txtAngle.Name = "txtAngle";
            this.txtAngle.Size = new System.Drawing.Size(42, 21);
            this.txtAngle.TabIndex = 10;
            this.txtAngle.Text = "90";
            this.txtAngle.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtAngle.Visible = false;
            // 
            // btnRotate
            // 
            this.btnRotate.ImageIndex = 7;
            this.btnRotate.ImageList = this.imageList1;
            this.btnRotate.Location = new System.Drawing.Point(177, 70);
            this.btnRotate.Name = "btnRotate";
            this.btnRotate.Size = new System.Drawing.Size(42, 42);
            this.btnRotate.TabIndex = 9;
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
            this.imageList1.Images.SetKeyName(5, "SelectWP_32x32.bmp");
            this.imageList1.Images.SetKeyName(6, "SelectZ_32x32.bmp");
            this.imageList1.Images.SetKeyName(7, "RotZ_32x32.bmp");
            // 
            // btnSelShaft
            // 
            this.btnSelShaft.ImageIndex = 1;
            this.btnSelShaft.ImageList = this.imageList1;
            this.btnSelShaft.Location = new System.Drawing.Point(64, 70);
            this.btnSelShaft.Name = "btnSelShaft";
            this.btnSelShaft.Size = new System.Drawing.Size(42, 42);
            this.btnSelShaft.TabIndex = 8;
            this.btnSelShaft.UseVisualStyleBackColor = true;
            this.btnSelShaft.Visible = false;
            this.btnSelShaft.Click += new System.EventHandler(this.btnSelShaft_Click);
            // 
            // btnSelFace
            // 
            this.btnSelFace.ImageIndex = 0;
            this.btnSelFace.ImageList = this.imageList1;
            this.btnSelFace.Location = new System.Drawing.Point(9, 70);
            this.btnSelFace.Name = "btnSelFace";
            this.btnSelFace.Size = new System.Drawing.Size(42, 42);
            this.btnSelFace.TabIndex = 7;
            this.btnSelFace.UseVisualStyleBackColor = true;
            this.btnSelFace.Visible = false;
            this.btnSelFace.Click += new System.EventHandler(this.btnSelFace_Click);
            // 
            // tabSquare
            // 
            this.tabSquare.Controls.Add(this.btnFlip2);
            this.tabSquare.Controls.Add(this.txtRotZ);
            this.tabSquare.Controls.Add(this.btnRotZ);
            this.tabSquare.Controls.Add(this.btnZ);
            this.tabSquare.Controls.Add(this.btnPoint);
            this.tabSquare.Controls.Add(this.btnUCS_2);
            this.tabSquare.Location = new System.Drawing.Point(4, 22);
            this.tabSquare.Name = "tabSquare";
            this.tabSquare.Padding = new System.Windows.Forms.Padding(3);
            this.tabSquare.Size = new System.Drawing.Size(232, 127);
            this.tabSquare.TabIndex = 1;
            this.tabSquare.Text = "Eckiger Schaft";
            this.tabSquare.UseVisualStyleBackColor = true;
            // 
            // btnFlip2
            // 
            this.btnFlip2.Location = new System.Drawing.Point(177, 15);
            this.btnFlip2.Name = "btnFlip2";
            this.btnFlip2.Size = new System.Drawing.Size(42, 38);
            this.btnFlip2.TabIndex = 17;
            this.btnFlip2.Text = "Flip Z";
            this.btnFlip2.UseVisualStyleBackColor = true;
            this.btnFlip2.Visible = false;
            this.btnFlip2.Click += new System.EventHandler(this.btnFlip2_Click);
            // 
            // txtRotZ
            // 
            this.txtRotZ.Location = new System.Drawing.Point(129, 82);
            this.txtRotZ.Name = "txtRotZ";
            this.txtRotZ.Size = new System.Drawing.Size(42, 21);
            this.txtRotZ.TabIndex = 16;
            this.txtRotZ.Text = "90";
            this.txtRotZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtRotZ.Visible = false;
            // 
            // btnRotZ
            // 
            this.btnRotZ.ImageIndex = 7;
            this.btnRotZ.ImageList = this.imageList1;
            this.btnRotZ.Location = new System.Drawing.Point(177, 70);
            this.btnRotZ.Name = "btnRotZ";
            this.btnRotZ.Size = new System.Drawing.Size(42, 42);
            this.btnRotZ.TabIndex = 15;
            this.btnRotZ.UseVisualStyleBackColor = true;
            this.btnRotZ.Visible = false;
            this.btnRotZ.Click += new System.EventHandler(this.btnRotZ_Click);
            // 
            // btnZ
            // 
            this.btnZ.ImageIndex = 6;
            this.btnZ.ImageList = this.imageList1;
            this.btnZ.Location = new System.Drawing.Point(64, 70);
            this.btnZ.Name = "btnZ";
            this.btnZ.Size = new System.Drawing.Size(42, 42);
            this.btnZ.TabIndex = 14;
            this.btnZ.UseVisualStyleBackColor = true;
            this.btnZ.Visible = false;
            this.btnZ.Click += new System.EventHandler(this.btnZ_Click);
            // 
            // btnPoint
            // 
            this.btnPoint.ImageIndex = 5;
            this.btnPoint.ImageList = this.imageList1;
            this.btnPoint.Location = new System.Drawing.Point(9, 70);
            this.btnPoint.Name = "btnPoint";
            this.btnPoint.Size = new System.Drawing.Size(42, 42);
            this.btnPoint.TabIndex = 13;
            this.btnPoint.UseVisualStyleBackColor = true;
            this.btnPoint.Visible = false;
            this.btnPoint.Click += new System.EventHandler(this.btnPoint_Click);
            // 
            // btnUCS_2
            // 
            this.btnUCS_2.Location = new System.Drawing.Point(16, 15);
            this.btnUCS_2.Name = "btnUCS_2";
            this.btnUCS_2.Size = new System.Drawing.Size(121, 38);
            this.btnUCS_2.TabIndex = 12;
            this.btnUCS_2.Text = "neues UCS setzen";
            this.btnUCS_2.UseVisualStyleBackColor = true;
            this.btnUCS_2.Click += new System.EventHandler(this.btnUCS_2_Click);
            // 
            // cmbUCS
            // 
            this.cmbUCS.FormattingEnabled = true;
            this.cmbUCS.Location = new System.Drawing.Point(116, 10);
            this.cmbUCS.Name = "cmbUCS";
            this.cmbUCS.Size = new System.Drawing.Size(125, 21);
            this.cmbUCS.TabIndex = 2;
            this.cmbUCS.SelectedIndexChanged += new System.EventHandler(this.cmbUCS_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(70, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(25, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Typ";
            // 
            // frmiUCS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(250, 205);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbUCS);
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmiUCS";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowInTaskbar = false;
            this.Text = "OBREREN iUCS";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmiUCS_FormClosing);
            this.Load += new System.EventHandler(this.frmiUCS_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabRound.ResumeLayout(false);
            this.tabRound.PerformLayout();
            this.tabSquare.ResumeLayout(false);
            this.tabSquare.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabRound;
        private System.Windows.Forms.TabPage tabSquare;
        private System.Windows.Forms.TextBox txtAngle;
        private System.Windows.Forms.Button btnRotate;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnSelShaft;
        private System.Windows.Forms.Button btnSelFace;
        private System.Windows.Forms.Button btnUCS;
        private System.Windows.Forms.Button btnUCS_2;
        private System.Windows.Forms.Button btnPoint;
        private System.Windows.Forms.Button btnZ;
        private System.Windows.Forms.TextBox txtRotZ;
        private System.Windows.Forms.Button btnRotZ;
        private System.Windows.Forms.Button btnFlip;
        private System.Windows.Forms.Button btnFlip2;
        private System.Windows.Forms.ComboBox cmbUCS;
        private System.Windows.Forms.Label label1;
    }
}
