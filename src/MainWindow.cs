/*
 * Runs as a tray icon whose context menu switches the current user's Internet Settings between a
 * proxy and a direct connection, opens the About dialog or exits. The main form starts minimized
 * and hides itself, so the tray menu is the only interface. Setting the proxy reads a config file
 * on a worker thread that records its outcome in a static flag, and the menu handler joins that
 * thread before reading the flag. Removing the proxy only clears ProxyEnable and leaves the stored
 * server address in place.
 */
namespace ProxySwitch
{
    using Microsoft.Win32;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    public class MainWindow : Form
    {
        private IContainer components = null;
        private NotifyIcon NotifyIcon;
        private ContextMenuStrip TrayMenuStrip;
        private ToolStripMenuItem setProxyServerToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem aboutProxySwitchToolStripMenuItem1;
        private ToolStripMenuItem removeProxyServerToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        /// <summary>
        /// ThreadJobTray writes this flag and the set-proxy handler reads it only after Join, so
        /// the read sees the worker's final value.
        /// </summary>
        private static bool configured;

        public MainWindow()
        {
            this.InitializeComponent();
        }

        private void aboutProxySwitchToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            new AboutWindow().Show();
        }

        private void exitToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            Application.Exit();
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
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainWindow));
            this.NotifyIcon = new NotifyIcon(this.components);
            this.TrayMenuStrip = new ContextMenuStrip(this.components);
            this.setProxyServerToolStripMenuItem = new ToolStripMenuItem();
            this.removeProxyServerToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.aboutProxySwitchToolStripMenuItem1 = new ToolStripMenuItem();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.TrayMenuStrip.SuspendLayout();
            base.SuspendLayout();
            this.NotifyIcon.ContextMenuStrip = this.TrayMenuStrip;
            this.NotifyIcon.Icon = (Icon)resources.GetObject("NotifyIcon.Icon");
            this.NotifyIcon.Text = "Proxy Switch";
            this.NotifyIcon.Visible = true;
            this.TrayMenuStrip.Items.AddRange(new ToolStripItem[] { this.setProxyServerToolStripMenuItem, this.removeProxyServerToolStripMenuItem, this.toolStripSeparator2, this.aboutProxySwitchToolStripMenuItem1, this.exitToolStripMenuItem });
            this.TrayMenuStrip.Name = "TrayMenuStrip";
            this.TrayMenuStrip.Size = new Size(0xb9, 120);
            this.setProxyServerToolStripMenuItem.Name = "setProxyServerToolStripMenuItem";
            this.setProxyServerToolStripMenuItem.Size = new Size(0xb8, 0x16);
            this.setProxyServerToolStripMenuItem.Text = "Set Proxy Server";
            this.setProxyServerToolStripMenuItem.Click += new EventHandler(this.setProxyServerToolStripMenuItem_Click);
            this.removeProxyServerToolStripMenuItem.Name = "removeProxyServerToolStripMenuItem";
            this.removeProxyServerToolStripMenuItem.Size = new Size(0xb8, 0x16);
            this.removeProxyServerToolStripMenuItem.Text = "Remove Proxy Server";
            this.removeProxyServerToolStripMenuItem.Click += new EventHandler(this.removeProxyServerToolStripMenuItem_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(0xb5, 6);
            this.aboutProxySwitchToolStripMenuItem1.Name = "aboutProxySwitchToolStripMenuItem1";
            this.aboutProxySwitchToolStripMenuItem1.Size = new Size(0xb8, 0x16);
            this.aboutProxySwitchToolStripMenuItem1.Text = "About Proxy Switch";
            this.aboutProxySwitchToolStripMenuItem1.Click += new EventHandler(this.aboutProxySwitchToolStripMenuItem1_Click);
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new Size(0xb8, 0x16);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new EventHandler(this.exitToolStripMenuItem_Click_1);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x11c, 0xac);
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MaximumSize = new Size(300, 210);
            base.MinimumSize = new Size(300, 210);
            base.Name = "MainWindow";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Proxy Switch";
            base.WindowState = FormWindowState.Minimized;
            base.Resize += new EventHandler(this.MainWindow_Resize);
            this.TrayMenuStrip.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Minimizing hides the form, and because it is not shown in the taskbar, only the tray
        /// icon remains.
        /// </summary>
        private void MainWindow_Resize(object sender, EventArgs e)
        {
            if (FormWindowState.Minimized == base.WindowState)
            {
                base.Hide();
            }
        }

        private void removeProxyServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings", true);
            key.SetValue("ProxyEnable", 0);
            key.Close();
            MessageBox.Show("Internet settings have now been configured for a home network!", "Successful!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void setProxyServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Registry writes run on a worker thread. The message below waits for that thread and
            // reports success only when it set the proxy.
            Thread thread = new Thread(new ThreadStart(MainWindow.ThreadJobTray));
            thread.Start();
            thread.Join();
            // The loop body runs exactly once, so each click shows one message box; on failure the
            // UI thread then blocks for another second after the box closes.
            int num = 0;
            while (num < 1)
            {
                if (MainWindow.configured)
                {
                    MessageBox.Show("Internet settings have now been configured for a proxy!", "Successful!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show("The configuration file could not be found! Please contact the system administrator", "Oh dear!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Thread.Sleep(1000);
                }
                num++;
            }
        }

        private static void ThreadJobTray()
        {
            // The flag is reset first so that a failed run does not report the result of an
            // earlier successful one.
            MainWindow.configured = false;
            for (int i = 0; i < 1; i++)
            {
                // The file lies beside the program, whatever the working directory.
                if (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.prsw")))
                {
                    string line;
                    StreamReader reader = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.prsw"));
                    // Each line reopens the key and overwrites ProxyServer, so with several lines
                    // the last one wins; an empty file sets nothing and leaves configured false.
                    while ((line = reader.ReadLine()) != null)
                    {
                        RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings", true);
                        key.SetValue("ProxyEnable", 1);
                        key.SetValue("ProxyServer", line);
                        key.Close();
                        MainWindow.configured = true;
                    }
                    reader.Close();
                }
                else
                {
                    // When the file is missing, the worker waits a second, and through Join the
                    // clicking UI thread waits with it.
                    Thread.Sleep(1000);
                }
            }
        }
    }
}
