namespace LanmeNia
{
    partial class frmBelmeRixService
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
            this.lstConfig = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // lstConfig
            // 
            this.lstConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstConfig.FormattingEnabled = true;
            this.lstConfig.Location = new System.Drawing.Point(0, 0);
            this.lstConfig.Name = "lstConfig";
            this.lstConfig.Size = new System.Drawing.Size(484, 261);
            this.lstConfig.TabIndex = 0;
            // 
            // frmBelmeRixService
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 261);
            this.Controls.Add(this.lstConfig);
            this.Name = "frmBelmeRixService";
            this.Text = "BelmeRix Service";
            this.Load += new System.EventHandler(this.frmBelmeRixService_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListBox lstConfig;
    }
}
