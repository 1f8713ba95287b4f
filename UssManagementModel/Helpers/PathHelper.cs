/*
 * Returns the last path segment, with its extension, via Path.GetFileName.
 */
using System.IO;

namespace UssManagement.Helpers
{
    public static class PathHelper
    {
        public static string GetFileNameWithExtension(string path)
        {
            return Path.GetFileName(path);
        }
    }
}
