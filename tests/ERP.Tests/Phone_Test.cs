/*
 * Sets up a shared harness for the screen tests: one ERP server started in-process for the whole
 * run, and before each test a new data folder, cleared phone state, a fixed GPS position with
 * known addresses, a theme, a user and the master lists in the local database. Helpers then act on
 * the current screen as a user would and read back views, dialogs and pictures. Phone's state is
 * static and shared, so tests run one at a time, as the assembly attribute requires. Server data
 * is never reset between tests.
 */
using System;
using System.IO;
using System.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using BO;
using BusinessObject;
using ERP;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using SkiaSharp;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ERP.Tests
{
    /// <summary>
    /// Drives the app's activities through the phone stand-in, as the device does, against an ERP server
    /// replacement on a free port. Each test gets a new phone: database, gallery, screens and GPS.
    /// </summary>
    public abstract class Phone_Test : IDisposable
    {
        /// <summary>
        /// Created once in the static constructor and never stopped, so its in-memory customers
        /// stay across tests.
        /// </summary>
        static readonly WebApplication _server;
        protected static readonly string Server_Url;

        static Phone_Test()
        {
            // Port 0 lets the system choose a free port; after StartAsync, Urls gives the bound
            // address, which becomes the base URL with a trailing slash. Wait blocks until the
            // server listens, before any test runs.
            _server = Program.Create(new[] { "--urls", "http://127.0.0.1:0" });
            _server.StartAsync().Wait();
            LT_WebService_Access._base_url = Server_Url = _server.Urls.First() + "/";
        }

        protected Phone_Test()
        {
            // A new folder for each test instance keeps one test's database and gallery away from
            // the next.
            Phone.DataFolder = Path.Combine(Path.GetTempPath(), "erp-test-" + Guid.NewGuid().ToString("N"));
            Phone.GalleryFolder = Path.Combine(Phone.DataFolder, "gallery");
            Phone.Stack.Clear();
            Phone.Dialogs.Clear();
            Phone.Toasts.Clear();
            Phone.Open = null;
            Phone.GpsOn = true;
            (Phone.Latitude, Phone.Longitude) = (23.7808, 90.4152);
            Phone.Places.Clear();
            Phone.Places.Add((23.7808, 90.4152, "House 12, Road 7, Gulshan, Dhaka"));
            Phone.Places.Add((22.3569, 91.7832, "Agrabad C/A, Chattogram"));
            using var con = new DataBase().Get_Connection();
            con.Insert(new Theme_BO { _top_window_color = "#1A237E", _menu_card_color = "#3949AB", _menu_font_color = "#FFFFFF", _background_color = "#E8EAF6", _actionbar_color = "#283593" });
            // The default user is an admin with customer image on; tests call Set_User to change
            // this.
            Set_User("1", "1");
            Fill("LT_Status", "1", "Active", "2", "Inactive");
            Fill("LT_Sales_Location", "10", "Dhaka North", "11", "Dhaka South");
            Fill("LT_Customer_Type", "R", "Retailer", "W", "Wholesaler");
            Fill("LT_Officer", "E100", "Karim Ahmed", "E200", "Nadia Islam", "E300", "Rafiq Hasan");
        }

        public void Dispose()
        {
            // An IOException is ignored, leaving the folder behind.
            try { Directory.Delete(Phone.DataFolder, true); } catch (IOException) { }
        }

        protected static void Set_User(string isadmin, string customer_image)
        {
            using var con = new DataBase().Get_Connection();
            // Deleting first keeps exactly one user row, E100 of company "01".
            con.DeleteAll<LT_User_Access_BO>();
            con.Insert(new LT_User_Access_BO { _uid = "E100", _cc = "01", _isadmin = isadmin, _customer_image = customer_image, _user_photo = Jpeg(8, 8) });
        }

        /// <summary>Replaces a master list with code, name pairs.</summary>
        protected static void Fill(string table, params string[] pairs)
        {
            using var con = new DataBase().Get_Connection();
            // The table name is joined into the SQL while values go as parameters; no pairs leaves
            // the table empty, and an odd count throws on the missing name.
            con.Execute("DELETE FROM " + table);
            for (int i = 0; i < pairs.Length; i += 2)
                con.Execute("INSERT INTO " + table + " (_Code, _Name) VALUES (?, ?)", pairs[i], pairs[i + 1]);
        }

        protected static byte[] Jpeg(int width, int height)
        {
            // A solid steel blue JPEG of the given size, at quality 90.
            using var bmp = new SKBitmap(width, height);
            bmp.Erase(SKColors.SteelBlue);
            using var data = bmp.Encode(SKEncodedImageFormat.Jpeg, 90);
            return data.ToArray();
        }

        protected static Activity Start(Type screen, params (string Name, object Value)[] extras)
        {
            var intent = new Intent(Application.Context, screen);
            foreach (var e in extras) intent.Put(e.Name, e.Value);
            // The started activity is captured inside the lambda passed to Phone.Do.
            Activity a = null;
            Phone.Do(() => a = Phone.Start(intent));
            return a;
        }

        /// <summary>A view of the current screen by its layout id, reachable or not.</summary>
        protected static T Screen_View<T>(string id) where T : View
        {
            // First throws when no view has the id, and the cast fails if the view has another
            // type.
            return (T)Phone.All(Phone.Current.ContentView).First(v => v.Id == Phone.Id(id));
        }

        /// <summary>Clicks what a user can reach: a view by its id, or a button by its text.</summary>
        protected static void Click(string id)
        {
            // Falls back to a reachable button whose text equals the argument, as with
            // Click("OK").
            Phone.Do(() => (Phone.Find<View>(id) ?? Phone.Reachable().OfType<Button>().First(b => b.Text == id)).PerformClick());
        }

        protected static void Type(string id, string text) { Phone.Do(() => Phone.Find<TextView>(id).Text = text); }
        protected static void Select(string id, int position) { Phone.Do(() => Phone.Find<Spinner>(id).SetSelection(position)); }
        protected static void Row(string id, int position) { Phone.Do(() => Phone.Find<AdapterView>(id).PerformItemClick(position)); }
        protected static void Back() { Phone.Do(Phone.Back); }

        /// <summary>The message of the top dialog, which is then closed with its OK button.</summary>
        protected static string Message()
        {
            // Read before clicking OK, which closes the dialog.
            var text = Phone.Dialogs.Last().Message;
            Click("OK");
            return text;
        }

        protected static void Answer(string kind, Intent data)
        {
            // Fails unless the app opened a screen of that kind, then answers it with Ok and the
            // data.
            Assert.Equal(kind, Phone.Open?.Kind);
            Phone.Do(() => Phone.Answer(Result.Ok, data));
        }

        protected static void Camera(int width, int height)
        {
            var photo = Jpeg(width, height);
            // The camera result carries the bitmap under "data".
            Answer("camera", new Intent().Put("data", BitmapFactory.DecodeByteArray(photo, 0, photo.Length)));
        }

        protected static Bitmap Picture(string id)
        {
            // Null when the image view has no bitmap drawable.
            return (Screen_View<ImageView>(id).Drawable as BitmapDrawable)?.Bitmap;
        }

        protected static string Json(object o) { return JsonConvert.SerializeObject(o); }
    }
}
