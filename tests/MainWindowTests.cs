/*
 * Tests the tray program against the current user's Internet Settings registry key and a
 * config.prsw file beside the test assembly. One test runs the real entry point and drives it from
 * a timer inside its message loop. The others build a main window, click a menu item through
 * FormDriver, which answers the message box, and then read the key back.
 */
namespace ProxySwitch.Tests
{
    using Microsoft.Win32;
    using NUnit.Framework;
    using System;
    using System.IO;
    using System.Windows.Forms;

    [TestFixture]
    public class MainWindowTests
    {
        private const string KeyName = "Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings";
        private string directory;
        private string configuration = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.prsw");

        /// <summary>
        /// Each test gets the key, holding a home network setting, no configuration beside the
        /// program, and an empty working directory of its own.
        /// </summary>
        [SetUp]
        public void SetUp()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(MainWindowTests.KeyName))
            {
                key.SetValue("ProxyEnable", 0);
                key.SetValue("ProxyServer", "home");
            }
            this.directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(this.directory);
            Environment.CurrentDirectory = this.directory;
            // File.Delete does nothing when the file is missing, so this also works on the first
            // run.
            File.Delete(this.configuration);
        }

        [TearDown]
        public void TearDown()
        {
            // Moves out of the test directory first, since Windows will not delete a process's
            // current directory.
            Environment.CurrentDirectory = Path.GetTempPath();
            Directory.Delete(this.directory, true);
            File.Delete(this.configuration);
        }

        /// <summary>
        /// The timeout ends the test if the entry point's message loop never returns.
        /// </summary>
        [Test, Timeout(60000)]
        public void StartShowsOnlyTheTrayIconAndExitEndsTheProgram()
        {
            bool hidden = false;
            NotifyIcon icon = null;
            string menu = null;
            Exception error = null;
            // Fires once inside the entry point's message loop, records the window's state, then
            // clicks Exit so that loop returns.
            Timer timer = new Timer();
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
                        // Joins the item texts with "|", using "-" for a separator; menu starts
                        // null, and null concatenates as empty.
                        menu += (item is ToolStripSeparator ? "-" : item.Text) + "|";
                    }
                    FormDriver.Field<ToolStripMenuItem>(window, "exitToolStripMenuItem").PerformClick();
                }
                catch (Exception e)
                {
                    // Stores the failure for the assertion below and exits the application, so the
                    // entry point still returns.
                    error = e;
                    Application.Exit();
                }
            };
            timer.Start();
            // Calls Main through reflection; this blocks until the message loop ends.
            typeof(MainWindow).Assembly.EntryPoint.Invoke(null, null);
            timer.Dispose();
            Assert.IsNull(error);
            Assert.IsTrue(hidden);
            Assert.AreEqual("Proxy Switch", icon.Text);
            Assert.AreEqual("Set Proxy Server|Remove Proxy Server|-|About Proxy Switch|Exit|", menu);
        }

        [Test]
        public void SetProxyServerEnablesTheLastLineOfTheConfiguration()
        {
            // Writes two lines, so the test shows that the last line, not the first, becomes the
            // proxy server.
            File.WriteAllLines(this.configuration, new string[] { "first.example:3128", "proxy.example:8080" });
            using (MainWindow window = new MainWindow())
            {
                Assert.AreEqual("Successful!", FormDriver.ClickAndCloseMessage(FormDriver.Field<ToolStripMenuItem>(window, "setProxyServerToolStripMenuItem")));
            }
            Assert.AreEqual("proxy.example:8080", MainWindowTests.Value("ProxyServer"));
            Assert.AreEqual(1, MainWindowTests.Value("ProxyEnable"));
        }

        [Test]
        public void SetProxyServerWithoutConfigurationChangesNothing()
        {
            using (MainWindow window = new MainWindow())
            {
                // Without a configuration file, the box is titled "Oh dear!" and the key keeps its
                // set-up values.
                Assert.AreEqual("Oh dear!", FormDriver.ClickAndCloseMessage(FormDriver.Field<ToolStripMenuItem>(window, "setProxyServerToolStripMenuItem")));
            }
            Assert.AreEqual(0, MainWindowTests.Value("ProxyEnable"));
            Assert.AreEqual("home", MainWindowTests.Value("ProxyServer"));
        }

        [Test]
        public void RemoveProxyServerDisablesTheProxyAndKeepsItsAddress()
        {
            File.WriteAllText(this.configuration, "proxy.example:8080");
            using (MainWindow window = new MainWindow())
            {
                // Sets the proxy first so removal has an enabled proxy to turn off; this box's
                // title is not checked.
                FormDriver.ClickAndCloseMessage(FormDriver.Field<ToolStripMenuItem>(window, "setProxyServerToolStripMenuItem"));
                Assert.AreEqual("Successful!", FormDriver.ClickAndCloseMessage(FormDriver.Field<ToolStripMenuItem>(window, "removeProxyServerToolStripMenuItem")));
            }
            Assert.AreEqual(0, MainWindowTests.Value("ProxyEnable"));
            Assert.AreEqual("proxy.example:8080", MainWindowTests.Value("ProxyServer"));
        }

        /// <summary>
        /// Reads the value fresh from the key. ProxyEnable comes back as a boxed int, so the
        /// asserts compare it with int literals.
        /// </summary>
        private static object Value(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(MainWindowTests.KeyName))
            {
                return key.GetValue(name);
            }
        }
    }
}
