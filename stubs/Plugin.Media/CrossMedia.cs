// Stand-in for Plugin.Media (Xam.Plugin.Media): camera and gallery are available; taking or picking a photo returns the image file named by BRIDELOR_MEDIA_FILE, or null (cancelled) when it is unset.
using System;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    public enum CameraDevice
    {
        Rear,
        Front
    }

    public enum PhotoSize
    {
        Small,
        Medium,
        Large,
        Full,
        Custom,
        MaxWidthHeight
    }

    public class StoreCameraMediaOptions
    {
        public bool SaveToAlbum { get; set; }
        public CameraDevice DefaultCamera { get; set; }
        public bool AllowCropping { get; set; }
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
        public bool RotateImage { get; set; } = true;
        public bool SaveMetaData { get; set; } = true;
    }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
    }

    public class MediaFile
    {
        public MediaFile(string path, string albumPath = null)
        {
            Path = path;
            AlbumPath = albumPath;
        }

        public string Path { get; }
        public string AlbumPath { get; }
    }

    public interface IMedia
    {
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        bool IsPickPhotoSupported { get; }
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        static readonly IMedia current = new DeviceMedia();

        public static IMedia Current
        {
            get { return current; }
        }
    }

    class DeviceMedia : IMedia
    {
        /// <summary>
        /// Always true here; the plugin reports whether the device has a camera.
        /// </summary>
        public bool IsCameraAvailable
        {
            get { return true; }
        }

        public bool IsTakePhotoSupported
        {
            get { return true; }
        }

        public bool IsPickPhotoSupported
        {
            get { return true; }
        }

        /// <summary>
        /// Options are ignored: the file is returned as named, with no resizing, rotation, cropping
        /// or album copy, and nothing checks that it exists.
        /// </summary>
        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            return Task.FromResult(ChosenFile());
        }

        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
        {
            return Task.FromResult(ChosenFile());
        }

        static MediaFile ChosenFile()
        {
            var path = Environment.GetEnvironmentVariable("BRIDELOR_MEDIA_FILE");
            return string.IsNullOrEmpty(path) ? null : new MediaFile(path);
        }
    }
}
