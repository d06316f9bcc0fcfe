// Stand-in for Android.Provider, Android.Locations and the Google Maps part of Google Play services (not their
// code): the gallery is a folder of the phone, and position, addresses and map taps come from the phone's state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.Graphics;

namespace Android.Provider
{
    public class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";

        public static class Images
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/images/media");

                /// <summary>
                /// The resolver is ignored and the bitmap is read from the address's file path, so
                /// only file addresses work, where Android resolves content addresses through the
                /// resolver.
                /// </summary>
                public static Bitmap GetBitmap(ContentResolver cr, Android.Net.Uri url) { return BitmapFactory.DecodeFile(url.Path); }

                /// <summary>Writes the picture as a JPEG named by its title into the gallery folder, and answers its address;
                /// no picture stores nothing and answers null, as Android does.</summary>
                public static string InsertImage(ContentResolver cr, Bitmap source, string title, string description)
                {
                    if (source == null) return null;
                    // The description is ignored, and the answer is a file address rather than the
                    // content address Android gives.
                    var path = System.IO.Path.Combine(Directory.CreateDirectory(Phone.GalleryFolder).FullName, title + ".jpg");
                    using (var f = File.Create(path)) source.Compress(Bitmap.CompressFormat.Jpeg, 90, f);
                    return new System.Uri(path).ToString();
                }
            }
        }
    }

    public static class Settings
    {
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
    }
}

namespace Android.Locations
{
    public class LocationManager
    {
        public const string GpsProvider = "gps";
        /// <summary>
        /// Only the gps provider can be enabled here; every other provider name gives false.
        /// </summary>
        public bool IsProviderEnabled(string provider) { return provider == GpsProvider && Phone.GpsOn; }
    }

    public class Address
    {
        readonly string _line;
        internal Address(string line) { _line = line; }
        public string GetAddressLine(int index) { return index == 0 ? _line : null; }
    }

    /// <summary>Answers the addresses of the phone's known places, nearest first.</summary>
    public class Geocoder
    {
        public Geocoder(Context context) { }

        public Task<IList<Address>> GetFromLocationAsync(double latitude, double longitude, int maxResults)
        {
            IList<Address> list = Phone.Places
                .OrderBy(p => Math.Pow(p.Lat - latitude, 2) + Math.Pow((p.Lng - longitude) * Math.Cos(latitude * Math.PI / 180), 2))
                .Take(maxResults).Select(p => new Address(p.Address)).ToList();
            return Task.FromResult(list);
        }
    }
}

namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public class MapView : Android.Views.View
    {
        public GoogleMap Map { get; } = new GoogleMap();
        /// <summary>
        /// The callback runs at once on the calling thread, where Google Maps calls it later on the
        /// main thread.
        /// </summary>
        public void GetMapAsync(IOnMapReadyCallback callback) { callback.OnMapReady(Map); }
    }

    public class GoogleMap
    {
        public List<Marker> Markers { get; } = new List<Marker>();
        public event EventHandler<MapClickEventArgs> MapClick;

        public Marker AddMarker(MarkerOptions options)
        {
            var m = new Marker { Position = options.Position, Title = options.Title };
            Markers.Add(m);
            return m;
        }

        /// <summary>A tap on the map at that point.</summary>
        public void Tap(LatLng point) { MapClick?.Invoke(this, new MapClickEventArgs(point)); }

        public class MapClickEventArgs : EventArgs
        {
            public MapClickEventArgs(LatLng point) { Point = point; }
            public LatLng Point { get; }
        }
    }
}

namespace Android.Gms.Maps.Model
{
    public class LatLng
    {
        public LatLng(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; }
        public double Longitude { get; }
    }

    public class MarkerOptions
    {
        public LatLng Position { get; private set; }
        public string Title { get; private set; }
        public MarkerOptions SetPosition(LatLng latlng) { Position = latlng; return this; }
        public MarkerOptions SetTitle(string title) { Title = title; return this; }
    }

    public class Marker
    {
        public LatLng Position { get; set; }
        public string Title { get; set; }
    }
}
