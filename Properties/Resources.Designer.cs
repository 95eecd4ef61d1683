namespace ProxySwitch.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to Properties/Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (Resources.resourceMan == null)
                {
                    Resources.resourceMan = new ResourceManager("ProxySwitch.Properties.Resources", typeof(Resources).Assembly);
                }
                return Resources.resourceMan;
            }
        }

        internal static Bitmap ProxySwitchLarge
        {
            get
            {
                return (Bitmap)Resources.ResourceManager.GetObject("ProxySwitchLarge");
            }
        }
    }
}
