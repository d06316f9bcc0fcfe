/*
 * Lets the user place a customer's position on a Google map. OnCreate reads the user object and
 * the starting coordinates from the intent, then requests the map. OnMapReady adds the marker and
 * only then listens for taps, so every tap has a marker to move. Saving returns the last tapped
 * position, or the starting one if there was no tap.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Widget;
using BO;
using Newtonsoft.Json;

namespace ERP
{
    /// <summary>
    /// Shows the customer's position on the map with a marker titled with its name; a tap moves the marker,
    /// and save returns "lat" and "lng" as invariant-culture strings.
    /// </summary>
    [Activity(Label = "Location")]
    public class LT_Location_LatLng_On_Map_Activity : Activity, IOnMapReadyCallback
    {
        LT_User_BO _ubo = new LT_User_BO();
        double _lat;
        double _lng;
        Marker _marker;
        Button btn_save;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_Location_LatLng_On_Map_Layout);
            try
            {
                _ubo = JsonConvert.DeserializeObject<LT_User_BO>(Intent.GetStringExtra("LT_User_BO"));
                // Parsing stops at the first failure, so a bad user object also leaves both
                // coordinates at 0.
                _lat = double.Parse(Intent.GetStringExtra("lat"), CultureInfo.InvariantCulture);
                _lng = double.Parse(Intent.GetStringExtra("lng"), CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
            }
            btn_save = FindViewById<Button>(Resource.Id.btn_save);
            btn_save.Click += Btn_save_Click;
            FindViewById<MapView>(Resource.Id.map).GetMapAsync(this);
        }

        public void OnMapReady(GoogleMap googleMap)
        {
            _marker = googleMap.AddMarker(new MarkerOptions().SetPosition(new LatLng(_lat, _lng)).SetTitle(_ubo._nm));
            googleMap.MapClick += GoogleMap_MapClick;
        }

        private void GoogleMap_MapClick(object sender, GoogleMap.MapClickEventArgs e)
        {
            _lat = e.Point.Latitude;
            _lng = e.Point.Longitude;
            _marker.Position = e.Point;
        }

        private void Btn_save_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_Customer_Entry_Activity));
            // For example, 23.75 becomes "23.75" whatever the phone's culture, matching how this
            // screen parses its input.
            intent.PutExtra("lat", _lat.ToString(CultureInfo.InvariantCulture));
            intent.PutExtra("lng", _lng.ToString(CultureInfo.InvariantCulture));
            SetResult(Result.Ok, intent);
            Finish();
        }
    }
}
