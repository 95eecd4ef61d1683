namespace ProxySwitch.Tests
{
    using System;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// Drives the program's forms as a user would: reads the designer's private fields.
    /// </summary>
    internal static class FormDriver
    {
        public static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }
    }
}
