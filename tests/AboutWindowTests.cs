/*
 * Checks that two clicks on the About menu item open two separate About windows. Each window must
 * be visible and show the OS version, runtime version, processor architecture and an image. The
 * windows are collected from the open forms before the main window is disposed, and tear-down
 * closes them after each test.
 */
namespace ProxySwitch.Tests
{
    using NUnit.Framework;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    [TestFixture]
    public class AboutWindowTests
    {
        /// <summary>
        /// Holds the About windows a test opened, so tear-down can close them even after the main
        /// window has been disposed.
        /// </summary>
        private List<AboutWindow> windows = new List<AboutWindow>();

        [TearDown]
        public void TearDown()
        {
            foreach (AboutWindow window in this.windows)
            {
                window.Close();
            }
            this.windows.Clear();
        }

        [Test]
        public void EachClickOpensAnAboutWindowThatShowsTheSystem()
        {
            using (MainWindow window = new MainWindow())
            {
                ToolStripMenuItem about = FormDriver.Field<ToolStripMenuItem>(window, "aboutProxySwitchToolStripMenuItem1");
                about.PerformClick();
                about.PerformClick();
                // Lets pending window messages run before the open forms are inspected.
                Application.DoEvents();
                foreach (Form form in Application.OpenForms)
                {
                    if (form is AboutWindow)
                    {
                        this.windows.Add((AboutWindow)form);
                    }
                }
            }
            // Two clicks must give two windows, not one reused window.
            Assert.AreEqual(2, this.windows.Count);
            foreach (AboutWindow window in this.windows)
            {
                Assert.IsTrue(window.Visible);
                Assert.AreEqual(Environment.OSVersion.ToString(), FormDriver.Field<Label>(window, "OSLabel").Text);
                Assert.AreEqual(Environment.Version.ToString(), FormDriver.Field<Label>(window, "VersionLabel").Text);
                // The label is expected to be empty when the environment variable is absent.
                Assert.AreEqual(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") ?? string.Empty, FormDriver.Field<Label>(window, "ArchLabel").Text);
                Assert.IsNotNull(FormDriver.Field<PictureBox>(window, "pictureBox1").Image);
            }
        }
    }
}
