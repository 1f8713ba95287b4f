using System.IO;

namespace UssManagement.Localization.Images
{
    /// <summary>
    /// Status images of the download packages, as PNG bytes.
    /// No art exists for them yet: each one is a blank placeholder image.
    /// </summary>
    public static class Images
    {
        public static byte[] update_status_active
        {
            get { return GetImage("update_status_active.png"); }
        }

        public static byte[] update_status_reserved
        {
            get { return GetImage("update_status_reserved.png"); }
        }

        public static byte[] update_status_invalid
        {
            get { return GetImage("update_status_invalid.png"); }
        }

        private static byte[] GetImage(string fileName)
        {
            using (var stream = typeof(Images).Assembly.GetManifestResourceStream("UssManagement.Localization.Images." + fileName))
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
