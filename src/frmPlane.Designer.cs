namespace ShellPart
{
    partial class frmPlane
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPlane));
            this.btnSel = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lblDist = new System.Windows.Forms.Label();
            this.txtDist = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnSel
            // 
            this.btnSel.ImageIndex = 8;
            this.btnSel.ImageList = this.imageList1;
            this.btnSel.Location = new System.Drawing.Point(148, 19);
            this.btnSel.Name = "btnSel";
            this.btnSel.Size = new System.Drawing.Size(42, 42);
            this.btnSel.TabIndex = 8;
            this.btnSel.UseVisualStyleBackColor = true;
            this.btnSel.Click += new System.EventHandler(this.btnSel_Click);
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
            this.imageList1.Images.SetKeyName(8, "Workplane_32x32.bmp");
            // 
            // lblDist
            // 
            this.lblDist.AutoSize = true;
            this.lblDist.Location = new System.Drawing.Point(28, 19);
            this.lblDist.Name = "lblDist";
            this.lblDist.Size = new System.Drawing.Size(94, 13);
            this.lblDist.TabIndex = 9;
            this.lblDist.Text = "Abstand eingeben";
            // 
            // txtDist
            // 
            this.txtDist.Location = new System.Drawing.Point(46, 40);
            this.txtDist.Name = "txtDist";
            this.txtDist.Size = new System.Drawing.Size(60, 21);
            this.txtDist.TabIndex = 10;
            this.txtDist.Text = "0";
            this.txtDist.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // frmPlane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(214, 81);
            this.Controls.Add(this.txtDist);
            this.Controls.Add(this.lblDist);
            this.Controls.Add(this.btnSel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPlane";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Text = "OBREREN iPlane";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPlane_FormClosing);
            this.Load += new System.EventHandler(this.frmPlane_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnSel;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label lblDist;
        private System.Windows.Forms.TextBox txtDist;
    }
}
