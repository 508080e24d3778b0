// Stand-in for FFImageLoading.Forms' CachedImage: a plain Xamarin.Forms Image with the bindable loading options our views set; it draws nothing and can hand back the bytes of its source.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using FFImageLoading.Cache;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public static class CachedImageEvents
    {
        public class ErrorEventArgs : FFImageLoading.Args.ErrorEventArgs
        {
            public ErrorEventArgs(Exception exception) : base(exception)
            {
            }
        }
    }

    /// <summary>
    /// The library's CachedImage derives from View; this one derives from Xamarin.Forms Image, so
    /// Aspect, IsLoading and the other Image members come from Image here.
    /// </summary>
    public class CachedImage : Image
    {
        public static readonly BindableProperty LoadingPlaceholderProperty =
            BindableProperty.Create(nameof(LoadingPlaceholder), typeof(ImageSource), typeof(CachedImage));
        public static readonly BindableProperty ErrorPlaceholderProperty =
            BindableProperty.Create(nameof(ErrorPlaceholder), typeof(ImageSource), typeof(CachedImage));
        public static readonly BindableProperty DownsampleToViewSizeProperty =
            BindableProperty.Create(nameof(DownsampleToViewSize), typeof(bool), typeof(CachedImage), false);
        public static readonly BindableProperty DownsampleWidthProperty =
            BindableProperty.Create(nameof(DownsampleWidth), typeof(double), typeof(CachedImage), 0d);
        public static readonly BindableProperty DownsampleHeightProperty =
            BindableProperty.Create(nameof(DownsampleHeight), typeof(double), typeof(CachedImage), 0d);
        public static readonly BindableProperty BitmapOptimizationsProperty =
            BindableProperty.Create(nameof(BitmapOptimizations), typeof(bool), typeof(CachedImage), true);
        public static readonly BindableProperty RetryCountProperty =
            BindableProperty.Create(nameof(RetryCount), typeof(int), typeof(CachedImage), 3);
        public static readonly BindableProperty CacheTypeProperty =
            BindableProperty.Create(nameof(CacheType), typeof(CacheType?), typeof(CachedImage));
        public static readonly BindableProperty CacheDurationProperty =
            BindableProperty.Create(nameof(CacheDuration), typeof(TimeSpan?), typeof(CachedImage));

        /// <summary>
        /// Raised only when GetImageAsJpgAsync fails. The library also raises it when loading the
        /// source fails, which cannot happen here because nothing is loaded.
        /// </summary>
        public event EventHandler<CachedImageEvents.ErrorEventArgs> Error;

        public ImageSource LoadingPlaceholder
        {
            get { return (ImageSource)GetValue(LoadingPlaceholderProperty); }
            set { SetValue(LoadingPlaceholderProperty, value); }
        }

        public ImageSource ErrorPlaceholder
        {
            get { return (ImageSource)GetValue(ErrorPlaceholderProperty); }
            set { SetValue(ErrorPlaceholderProperty, value); }
        }

        public bool DownsampleToViewSize
        {
            get { return (bool)GetValue(DownsampleToViewSizeProperty); }
            set { SetValue(DownsampleToViewSizeProperty, value); }
        }

        public double DownsampleWidth
        {
            get { return (double)GetValue(DownsampleWidthProperty); }
            set { SetValue(DownsampleWidthProperty, value); }
        }

        public double DownsampleHeight
        {
            get { return (double)GetValue(DownsampleHeightProperty); }
            set { SetValue(DownsampleHeightProperty, value); }
        }

        public bool BitmapOptimizations
        {
            get { return (bool)GetValue(BitmapOptimizationsProperty); }
            set { SetValue(BitmapOptimizationsProperty, value); }
        }

        public int RetryCount
        {
            get { return (int)GetValue(RetryCountProperty); }
            set { SetValue(RetryCountProperty, value); }
        }

        public CacheType? CacheType
        {
            get { return (CacheType?)GetValue(CacheTypeProperty); }
            set { SetValue(CacheTypeProperty, value); }
        }

        public TimeSpan? CacheDuration
        {
            get { return (TimeSpan?)GetValue(CacheDurationProperty); }
            set { SetValue(CacheDurationProperty, value); }
        }

        public List<ITransformation> Transformations { get; set; } = new List<ITransformation>();

        // Returns the bytes of the shown source as they are read (no re-encoding), or an empty array
        // when the source can't be read.
        public async Task<byte[]> GetImageAsJpgAsync(int quality = 90)
        {
            // The quality argument is ignored, and the source is read again instead of taken from
            // a shown bitmap. A PNG source therefore comes back as PNG bytes, where the library
            // would encode the image as JPEG at that quality.
            try
            {
                switch (Source)
                {
                    case FileImageSource file:
                        return File.Exists(file.File) ? File.ReadAllBytes(file.File) : new byte[0];
                    case UriImageSource uri:
                        var client = ImageService.Instance.Config.HttpClient ?? new HttpClient();
                        return await client.GetByteArrayAsync(uri.Uri).ConfigureAwait(false);
                    case StreamImageSource stream:
                        using (var data = await stream.Stream(CancellationToken.None).ConfigureAwait(false))
                        {
                            if (data == null)
                                return new byte[0];
                            var copy = new MemoryStream();
                            await data.CopyToAsync(copy).ConfigureAwait(false);
                            return copy.ToArray();
                        }
                }
            }
            catch (Exception ex)
            {
                Error?.Invoke(this, new CachedImageEvents.ErrorEventArgs(ex));
            }

            return new byte[0];
        }
    }
}
