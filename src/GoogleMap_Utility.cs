/*
 * Reads the phone's position through the geolocator plugin and looks up its address with Android's
 * Geocoder. Get_Current_Location chains the two steps: it asks the geocoder only when a fix came
 * back. Coordinates pass between the steps as invariant-culture strings and are parsed back to
 * doubles before the lookup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Locations;
using BO;
using Plugin.Geolocator;

namespace ERP
{
    public class GoogleMap_Utility
    {
        public bool Is_Location_Service_ON(Context context)
        {
            try
            {
                LocationManager lm = (LocationManager)context.GetSystemService(Context.LocationService);
                // Only the GPS provider is checked, so a phone with network location alone counts
                // as off. Any failure also gives false.
                return lm.IsProviderEnabled(LocationManager.GpsProvider);
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// The phone's current position as invariant-culture strings; "0" and "0" when there is no fix.
        /// </summary>
        public async Task<LT_Location_BO> Get_Latitude_Longitude()
        {
            LT_Location_BO bo = new LT_Location_BO();
            bo._latitude = "0";
            bo._longitude = "0";
            try
            {
                // Waits at most ten seconds. A timeout or any other failure is swallowed and
                // leaves the "0" defaults.
                var position = await CrossGeolocator.Current.GetPositionAsync(TimeSpan.FromSeconds(10));
                // Invariant culture keeps a dot as the decimal mark, so 23.5 becomes "23.5" even
                // where the phone writes "23,5".
                bo._latitude = position.Latitude.ToString(CultureInfo.InvariantCulture);
                bo._longitude = position.Longitude.ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
            }
            return bo;
        }

        /// <summary>
        /// The current position with its address in _remark.
        /// </summary>
        public async Task<LT_Location_BO> Get_Current_Location()
        {
            LT_Location_BO bo = await Get_Latitude_Longitude();
            // Only the longitude is tested, so a fix whose longitude is exactly 0 gets no address.
            if (bo._longitude != "0")
            {
                LT_Location_BO address = await Get_Address_From_Location(double.Parse(bo._latitude, CultureInfo.InvariantCulture), double.Parse(bo._longitude, CultureInfo.InvariantCulture));
                bo._remark = address._remark;
            }
            return bo;
        }

        public async Task<LT_Location_BO> Get_Address_From_Location(double latitude, double longitude)
        {
            LT_Location_BO bo = new LT_Location_BO();
            bo._latitude = latitude.ToString(CultureInfo.InvariantCulture);
            bo._longitude = longitude.ToString(CultureInfo.InvariantCulture);
            bo._remark = "";
            // Asks for at most one result. Geocoder failures are not caught here and reach the
            // caller.
            IList<Address> addresses = await new Geocoder(Android.App.Application.Context).GetFromLocationAsync(latitude, longitude, 1);
            if (addresses.Count > 0)
            {
                bo._remark = addresses[0].GetAddressLine(0);
            }
            return bo;
        }

        /// <summary>
        /// The location object for the web service: _full_address joins the listed locations' addresses.
        /// </summary>
        public LT_Location_BO Get_Location_Object_For_WebService(List<LT_Location_BO> list)
        {
            LT_Location_BO bo = new LT_Location_BO();
            // Locations with a null or empty _remark are skipped. For remarks "A", an empty one
            // and "B", the result is "A; B", and an empty list gives an empty string. All other
            // fields stay null.
            bo._full_address = string.Join("; ", list.Where(x => !string.IsNullOrEmpty(x._remark)).Select(x => x._remark));
            return bo;
        }
    }
}
