/*
 * Lazily creates one ResourceManager over the assembly's embedded resource set and exposes each
 * named entry as a typed static property. Every getter goes through ResourceManager, looks the
 * entry up by its name with resourceCulture, and casts the result to Icon or Bitmap.
 * resourceCulture is never assigned here, so it stays null and each lookup uses the current UI
 * culture. Nothing is cached apart from the manager, so each property read asks the manager again.
 */
namespace WormGearAndWormDesign.Properties
{
    /// <summary>
    /// Typed access to the embedded resources (Resources.resx, manifest
    /// WormGearAndWormDesign.Properties.Resources.resources).
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Null until the first read of ResourceManager; after that the same manager serves every
        /// property.
        /// </summary>
        private static System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Passed to every GetObject call; while it is null, GetObject falls back to the current UI
        /// culture.
        /// </summary>
        private static System.Globalization.CultureInfo resourceCulture;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Built on first use from the manifest name and this type's assembly, then reused.
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("WormGearAndWormDesign.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// The only property cast to Icon; all the others are cast to Bitmap.
        /// </summary>
        internal static System.Drawing.Icon mdico
        {
            // A name missing from the resource set yields null, which the cast passes through; an
            // entry of another type makes the cast throw InvalidCastException.
            get { return (System.Drawing.Icon)ResourceManager.GetObject("mdico", resourceCulture); }
        }

        internal static System.Drawing.Bitmap g3_1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("g3_1", resourceCulture); }
        }

        internal static System.Drawing.Bitmap PictureBox3
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("PictureBox3", resourceCulture); }
        }

        internal static System.Drawing.Bitmap g1_2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("g1_2", resourceCulture); }
        }

        internal static System.Drawing.Bitmap g1_3
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("g1_3", resourceCulture); }
        }

        internal static System.Drawing.Bitmap g1_4
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("g1_4", resourceCulture); }
        }

        internal static System.Drawing.Bitmap picInteralM
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("picInteralM", resourceCulture); }
        }

        internal static System.Drawing.Bitmap picInternalD
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("picInternalD", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Calcurate
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Calcurate", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Video_32px
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Video_32px", resourceCulture); }
        }

        /// <summary>
        /// Returned by GearDesign.Icon as the plug-in's icon.
        /// </summary>
        internal static System.Drawing.Bitmap gear1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("gear1", resourceCulture); }
        }

        internal static System.Drawing.Bitmap gear2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("gear2", resourceCulture); }
        }

        internal static System.Drawing.Bitmap gear4
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("gear4", resourceCulture); }
        }

        internal static System.Drawing.Bitmap PlayerStop
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("PlayerStop", resourceCulture); }
        }

        internal static System.Drawing.Bitmap settings
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("settings", resourceCulture); }
        }

        internal static System.Drawing.Bitmap fx
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("fx", resourceCulture); }
        }
    }
}
