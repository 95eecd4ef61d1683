namespace ProxySwitch.Tests
{
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// Drives the program's forms as a user would: reads the designer's private fields and
    /// answers the message box that a menu click shows.
    /// </summary>
    internal static class FormDriver
    {
        public static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// Clicks the item and returns the title of the message box it shows, which a timer closes
        /// from inside the box's own message loop.
        /// </summary>
        public static string ClickAndCloseMessage(ToolStripItem item)
        {
            string title = null;
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal)
                    {
                        timer.Stop();
                        title = form.Text;
                        form.Close();
                        return;
                    }
                }
            };
            timer.Start();
            item.PerformClick();
            timer.Dispose();
            return title;
        }
    }
}
