// Stand-in for FFImageLoading's ImageService, Configuration, CacheType and transformation interface: holds the configured HttpClient that image downloads use; there is no cache to clear.
using System.Net.Http;
using System.Threading.Tasks;
using FFImageLoading.Cache;
using FFImageLoading.Config;

namespace FFImageLoading
{
    public class ImageService
    {
        static readonly ImageService instance = new ImageService();

        public static ImageService Instance
        {
            get { return instance; }
        }

        public Configuration Config { get; private set; } = new Configuration();

        public void Initialize(Configuration configuration)
        {
            Config = configuration ?? new Configuration();
        }

        public Task InvalidateCacheAsync(CacheType cacheType)
        {
            // Nothing is cached: every read goes to the source.
            return Task.CompletedTask;
        }
    }
}

namespace FFImageLoading.Config
{
    public class Configuration
    {
        public HttpClient HttpClient { get; set; }
    }
}

namespace FFImageLoading.Cache
{
    public enum CacheType
    {
        Memory,
        Disk,
        All,
        None
    }
}

namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }
}

namespace FFImageLoading.Helpers
{
    public interface IMiniLogger
    {
    }
}

namespace FFImageLoading.Args
{
    public class ErrorEventArgs : System.EventArgs
    {
        public ErrorEventArgs(System.Exception exception)
        {
            Exception = exception;
        }

        public System.Exception Exception { get; }
    }
}
