using System.IO;
using System.Threading.Tasks;

namespace BrideLor.Interfaces
{
    /// <summary>
    /// CheckFileExists returns a path string rather than a bool, so callers check that string, not
    /// a flag.
    /// </summary>
    public interface IFileLoader
    {
        /// <summary>
        /// Save a locally stored file to the device.
        /// </summary>
        /// <param name="stream">The file stream.</param>
        /// <param name="fileName">File name.</param>
        /// <returns>Return file path.</returns>
        Task<string> SaveFile(Stream stream, string fileName);

        /// <summary>
        /// Check if the loaded file exists on the device.
        /// </summary>
        /// <param name="fileName">The name of the local file.</param>
        /// <returns>Local file path.</returns>
        string CheckFileExists(string fileName);
    }
}
