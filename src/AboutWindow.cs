/*
 * Shows a fixed-size About dialog with an image, a short description and a link that opens in the
 * default browser. Its labels start with placeholder text, which is replaced with the OS version,
 * the runtime version and the processor architecture when the window is first shown.
 */
namespace ProxySwitch
{
    using ProxySwitch.Properties;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    public class AboutWindow : Form
    {
        private IContainer components = null;
        private Label OSLabel;
        private Label VersionLabel;
        private Label ArchLabel;
        private PictureBox pictureBox1;
        private Label AppTitle;
        private LinkLabel linkLabel1;
        private Label label1;

        public AboutWindow()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AboutWindow));
            this.OSLabel = new Label();
            this.VersionLabel = new Label();
            this.ArchLabel = new Label();
            this.pictureBox1 = new PictureBox();
            this.AppTitle = new Label();
            this.linkLabel1 = new LinkLabel();
            this.label1 = new Label();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            base.SuspendLayout();
            this.OSLabel.AutoSize = true;
            this.OSLabel.Location = new Point(40, 0x7c);
            this.OSLabel.Name = "OSLabel";
            this.OSLabel.Size = new Size(0x16, 13);
            this.OSLabel.TabIndex = 0;
            this.OSLabel.Text = "OS";
            this.VersionLabel.AutoSize = true;
            this.VersionLabel.Location = new Point(0xf2, 0x7c);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new Size(0x37, 13);
            this.VersionLabel.TabIndex = 1;
            this.VersionLabel.Text = "VERSION";
            this.ArchLabel.AutoSize = true;
            this.ArchLabel.Location = new Point(12, 0x7c);
            this.ArchLabel.Name = "ArchLabel";
            this.ArchLabel.Size = new Size(0x16, 13);
            this.ArchLabel.TabIndex = 2;
            this.ArchLabel.Text = "AR";
            this.pictureBox1.Image = Resources.ProxySwitchLarge;
            this.pictureBox1.Location = new Point(11, 9);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(0x68, 0x63);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            this.AppTitle.AutoSize = true;
            this.AppTitle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.AppTitle.Location = new Point(0x79, 9);
            this.AppTitle.Name = "AppTitle";
            this.AppTitle.Size = new Size(80, 13);
            this.AppTitle.TabIndex = 4;
            this.AppTitle.Text = "Proxy Switch";
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new Point(0x79, 0x5f);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new Size(0xa7, 13);
            this.linkLabel1.TabIndex = 5;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "http://tray-tool.example/";
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0x79, 0x21);
            this.label1.Name = "label1";
            this.label1.Size = new Size(170, 0x34);
            this.label1.TabIndex = 6;
            this.label1.Text = "Proxy switch is a program which \r\nallows the user to easily switch\r\nbetween a configured proxy server\r\nand a home network. \r\n";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x135, 0x92);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.linkLabel1);
            base.Controls.Add(this.AppTitle);
            base.Controls.Add(this.pictureBox1);
            base.Controls.Add(this.ArchLabel);
            base.Controls.Add(this.VersionLabel);
            base.Controls.Add(this.OSLabel);
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MaximumSize = new Size(0x145, 0xb8);
            base.MinimumSize = new Size(0x145, 0xb8);
            base.Name = "AboutWindow";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "About Proxy Switch";
            ((ISupportInitialize)this.pictureBox1).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://tray-tool.example/");
        }

        /// <summary>
        /// This runs once the form is first displayed, so the placeholder texts set in
        /// InitializeComponent are visible only until then.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            this.OSLabel.Text = Environment.OSVersion.ToString();
            this.VersionLabel.Text = Environment.Version.ToString();
            this.ArchLabel.Text = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
        }
    }
}
