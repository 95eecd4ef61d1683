namespace ProxySwitch.Tests
{
    using Microsoft.Win32;
    using NUnit.Framework;
    using System;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    [TestFixture]
    public class MainWindowTests
    {
        private const string KeyName = "Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings";
        private string directory;

        /// <summary>
        /// Each test gets the key, as stubs/internet-settings makes it, holding a home network
        /// setting, and a working directory of its own.
        /// </summary>
        [SetUp]
        public void SetUp()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyName))
            {
                key.SetValue("ProxyEnable", 0);
                key.SetValue("ProxyServer", "home");
            }
            this.directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(this.directory);
            Environment.CurrentDirectory = this.directory;
        }

        [TearDown]
        public void TearDown()
        {
            Environment.CurrentDirectory = Path.GetTempPath();
            Directory.Delete(this.directory, true);
        }

        [Test, Timeout(60000)]
        public void StartShowsOnlyTheTrayIconAndExitEndsTheProgram()
        {
            bool hidden = false;
            NotifyIcon icon = null;
            string menu = null;
            Exception error = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 500;
            timer.Tick += delegate
            {
                timer.Stop();
                try
                {
                    MainWindow window = (MainWindow)Application.OpenForms[0];
                    hidden = !window.Visible;
                    icon = FormDriver.Field<NotifyIcon>(window, "NotifyIcon");
                    foreach (ToolStripItem item in icon.ContextMenuStrip.Items)
                    {
                        menu += (item is ToolStripSeparator ? "-" : item.Text) + "|";
                    }
                    FormDriver.Field<ToolStripMenuItem>(window, "exitToolStripMenuItem").PerformClick();
                }
                catch (Exception e)
                {
                    error = e;
                    Application.Exit();
                }
            };
            timer.Start();
            typeof(MainWindow).Assembly.EntryPoint.Invoke(null, null);
            timer.Dispose();
            Assert.IsNull(error);
            Assert.IsTrue(hidden);
            Assert.AreEqual("Proxy Switch", icon.Text);
            Assert.AreEqual("Set Proxy Server|Remove Proxy Server|-|About Proxy Switch|Exit|", menu);
        }
    }
}
