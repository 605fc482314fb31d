// Typed access to Properties/Resources.resx (the main window's blank background placeholder).
namespace seltetor.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("seltetor.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap aa
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("aa"); }
        }
    }
}
