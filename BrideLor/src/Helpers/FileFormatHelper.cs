/*
 * Works out an image file's extension for each platform and checks it against fixed lists of image
 * formats. Each check method goes through GetFileFormat.
 */
using System;
using System.IO;
using System.Linq;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;

namespace BrideLor.Helpers
{
    public static class FileFormatHelper
    {
        /// <summary>
        /// Entries are lower-case only, matching what GetFileFormat yields.
        /// </summary>
        private static string[] _fileformats =
        {
            "jpg",
            "jpeg",
            "png",
            "bmp",
            "heic",
            "heif"
        };

        public static bool IsSupportedFileFormat(MediaFile file)
        {
            // Errors from GetFileFormat, such as a null file, become false here, while IsPngOrJpg
            // and IsJpg let them propagate.
            try
            {
                var format = GetFileFormat(file);
                return _fileformats.Contains(format);
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                return false;
            }
        }

        // Returns the file format. Defaults formats to lower case
        public static string GetFileFormat(MediaFile file)
        {
            var format = string.Empty;

            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    if (file.AlbumPath != null)
                    {
                        // The extension is the text after the last "&ext=", so "...&ext=HEIC"
                        // gives "heic". With no marker, the whole lower-cased path comes back and
                        // fails every check.
                        var actualPath = file.AlbumPath.ToLower().Split("&ext=");
                        format = actualPath[actualPath.Length - 1].ToLower();
                    }
                    else
                    {
                        // With no album path, the file is treated as JPEG.
                        format = "jpg";
                    }

                    break;
                case Device.Android:
                    // For example, "IMG_01.PNG" gives "png". On any other platform the format
                    // stays empty, so no format matches.
                    format = Path.GetExtension(file.Path).Trim('.').ToLower();
                    break;
            }

            return format;
        }

        public static bool IsPngOrJpg(MediaFile file)
        {
            var format = GetFileFormat(file);
            if (format == "jpg" || format == "jpeg"
                                || format == "png")
            {
                return true;
            }

            return false;
        }

        public static bool IsJpg(MediaFile file)
        {
            var format = GetFileFormat(file);
            if (format == "jpg" || format == "jpeg")
            {
                return true;
            }

            return false;
        }
    }
}
