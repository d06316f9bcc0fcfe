// Stand-in for the phone that runs the app (not Android's code): one UI thread, the activity back stack,
// open dialogs and toasts, the request that waits for the phone (camera, gallery, settings), and GPS.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;

namespace Android
{
    public class Request
    {
        public Activity From;
        public Intent Intent;
        public int Code;
        public string Kind;
    }

    public static class Phone
    {
        public static readonly object Ui = new object();
        public static string DataFolder = Path.Combine(Path.GetTempPath(), "erp-phone");
        public static string GalleryFolder = Path.Combine(Path.GetTempPath(), "erp-phone-gallery");
        public static string LayoutFolder = Path.Combine(AppContext.BaseDirectory, "Resources", "layout");
        public static readonly List<Activity> Stack = new List<Activity>();
        public static readonly List<Dialog> Dialogs = new List<Dialog>();
        public static readonly List<string> Toasts = new List<string>();
        public static Request Open;
        public static int Busy;
        public static bool GpsOn = true;
        public static double? Latitude, Longitude;
        public static readonly List<(double Lat, double Lng, string Address)> Places = new List<(double, double, string)>();
        static Type _resource;

        public static Activity Current => Stack.LastOrDefault();

        /// <summary>Starts the activity an explicit intent names, as the phone does: OnCreate, then each spinner's first selection.</summary>
        public static Activity Start(Intent intent, Activity from = null, int code = -1)
        {
            lock (Ui)
            {
                _resource ??= intent.Component.Assembly.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
                var a = (Activity)Activator.CreateInstance(intent.Component);
                a.Intent = intent;
                a._caller = from;
                a._request_code = code;
                Stack.Add(a);
                a.Create();
                foreach (var s in All(a.ContentView).OfType<Android.Widget.Spinner>()) s.Report_First_Selection();
                return a;
            }
        }

        /// <summary>Runs a command on the UI thread, then waits until the screen settles.</summary>
        public static void Do(Action action)
        {
            lock (Ui) action();
            Settle();
        }

        public static void Settle()
        {
            var until = DateTime.Now.AddSeconds(20);
            while (DateTime.Now < until)
            {
                lock (Dialogs)
                    if (Busy == 0 && !Dialogs.Any(d => d is ProgressDialog)) return;
                Thread.Sleep(10);
            }
            throw new TimeoutException("the screen did not settle");
        }

        public static void Back()
        {
            if (Open != null) { Answer(Result.Canceled, null); return; }
            Dialog top;
            lock (Dialogs) top = Dialogs.LastOrDefault();
            if (top != null) top.Dismiss();
            else Current?.OnBackPressed();
        }

        /// <summary>The phone answers its open request (camera, gallery) with a result for the caller.</summary>
        public static void Answer(Result result, Intent data)
        {
            var r = Open;
            Open = null;
            if (r != null && r.Code >= 0) r.From.Deliver(r.Code, result, data);
        }

        internal static void Ask(Activity from, Intent intent, int code)
        {
            var target = intent.Action == Intent.ActionChooser ? (Intent)intent.Extras.Get(Intent.ExtraIntent) : intent;
            string kind = target.Action == Android.Provider.MediaStore.ActionImageCapture ? "camera"
                : target.Action == Intent.ActionPick ? "gallery" : target.Action == Android.Provider.Settings.ActionLocationSourceSettings ? "settings" : target.Action;
            Open = new Request { From = from, Intent = intent, Code = code, Kind = kind };
        }

        public static int Id(string name, string kind = "Id")
        {
            var f = _resource?.GetNestedType(kind)?.GetField(name);
            return f == null ? 0 : (int)f.GetValue(null);
        }

        public static string Name(int id, string kind = "Id")
        {
            return _resource?.GetNestedType(kind)?.GetFields().FirstOrDefault(f => (int)f.GetValue(null) == id)?.Name;
        }

        /// <summary>Views of a tree, depth first.</summary>
        public static IEnumerable<View> All(View v)
        {
            if (v == null) yield break;
            yield return v;
            if (v is ViewGroup g)
                foreach (var c in g.Children)
                    foreach (var d in All(c)) yield return d;
        }

        /// <summary>The views a tap can reach: none while a request is open; an open dialog is modal, so only the top one's;
        /// else the current screen's. Only a shown view counts: it and every parent Visible.</summary>
        public static IEnumerable<View> Reachable()
        {
            if (Open != null) return Enumerable.Empty<View>();
            Dialog top;
            lock (Dialogs) top = Dialogs.LastOrDefault(d => d.View != null);
            return All(top != null ? top.View : Current?.ContentView).Where(Shown);
        }

        static bool Shown(View v) { return v.Visibility == ViewStates.Visible && (v.Parent == null || Shown(v.Parent)); }

        /// <summary>A view the user can reach, by its layout id name.</summary>
        public static T Find<T>(string name) where T : View
        {
            int id = Id(name);
            return Reachable().FirstOrDefault(x => x.Id == id && id != 0) as T;
        }
    }
}
