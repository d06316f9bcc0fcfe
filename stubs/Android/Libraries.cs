// Stand-in for the Android-only libraries the app uses (AndroidX, FFImageLoading, Xamarin.Essentials,
// Plugin.Geolocator, Plugin.Media); not their code.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using FFImageLoading.Views;
using Plugin.Geolocator.Abstractions;

namespace AndroidX.CardView.Widget
{
    public class CardView : Android.Views.ViewGroup
    {
        public void SetCardBackgroundColor(Color color) { SetBackgroundColor(color); }
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) { activity.RequestPermissions(permissions, requestCode); }
    }
}

namespace AndroidX.Core.Content
{
    /// <summary>The phone grants every permission.</summary>
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission) { return Permission.Granted; }
    }
}

namespace FFImageLoading.Views
{
    public class ImageViewAsync : Android.Widget.ImageView { }
}

namespace FFImageLoading.Work
{
    public class TaskParameter
    {
        internal string _url;
    }
}

namespace FFImageLoading
{
    public class ImageService
    {
        static readonly HttpClient _http = new HttpClient();
        public static ImageService Instance { get; } = new ImageService();
        public FFImageLoading.Work.TaskParameter LoadUrl(string url) { return new FFImageLoading.Work.TaskParameter { _url = url }; }

        /// <summary>Downloads the picture in the background and shows it on the UI thread; the phone waits for it.</summary>
        internal static void Load(string url, ImageViewAsync view)
        {
            Interlocked.Increment(ref Phone.Busy);
            Task.Run(async () =>
            {
                try
                {
                    var bytes = await _http.GetByteArrayAsync(url);
                    lock (Phone.Ui) view.SetImageBitmap(BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length));
                }
                catch (Exception) { }
                finally { Interlocked.Decrement(ref Phone.Busy); }
            });
        }
    }

    public static class TaskParameterExtensions
    {
        public static void Into(this FFImageLoading.Work.TaskParameter parameters, ImageViewAsync imageView) { ImageService.Load(parameters._url, imageView); }
    }
}

namespace FFImageLoading.Transformations
{
    internal static class Namespace_Anchor { }
}

namespace Xamarin.Essentials
{
    public static class Platform
    {
        /// <summary>
        /// The body is empty, so permission results reach nothing here, where Xamarin.Essentials
        /// passes them on to its pending permission requests.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
    }
}

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public interface IGeolocator
    {
        Task<Position> GetPositionAsync(TimeSpan? timeout = null);
    }

    public class GeolocationException : Exception
    {
        public GeolocationException(string message) : base(message) { }
    }
}

namespace Plugin.Geolocator
{
    /// <summary>The phone's GPS: its position while GPS is on and has a fix.</summary>
    public static class CrossGeolocator
    {
        public static IGeolocator Current { get; } = new Phone_Geolocator();

        class Phone_Geolocator : IGeolocator
        {
            /// <summary>
            /// The timeout is ignored, and a missing position throws at the call itself, not from
            /// the returned task as in the plugin.
            /// </summary>
            public Task<Position> GetPositionAsync(TimeSpan? timeout = null)
            {
                if (!Phone.GpsOn || Phone.Latitude == null) throw new GeolocationException("No position");
                return Task.FromResult(new Position { Latitude = Phone.Latitude.Value, Longitude = Phone.Longitude.Value });
            }
        }
    }
}

namespace Plugin.Media
{
    public class CrossMedia { }
}

namespace Plugin.Media.Abstractions
{
    internal static class Namespace_Anchor { }
}
