// The phone (a stand-in for the device, not Android's code): loads the login and sync state into the app's
// database, starts a screen of the app and reads commands, one a line, printing the settled screen after each.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

if (args.Length == 0)
{
    Console.WriteLine("usage: Device <activity class> [name=value ...]   (then commands on standard input; 'help' lists them)");
    return 1;
}
Phone.DataFolder = Path.Combine(Path.GetTempPath(), "erp-device-" + Environment.ProcessId);
Phone.GalleryFolder = Environment.GetEnvironmentVariable("ERP_GALLERY") ?? Path.Combine(Phone.DataFolder, "gallery");
ERP.LT_WebService_Access._base_url = Environment.GetEnvironmentVariable("ERP_SERVER_URL") ?? ERP.LT_WebService_Access._base_url;
using (var con = new ERP.DataBase().Get_Connection())
    foreach (var sql in File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "device_data.sql")).Split(";\n").Where(s => s.Contains("INSERT")))
        con.Execute(sql);
foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "places.txt")).Where(l => !l.StartsWith("#")))
{
    var p = line.Split('|');
    Phone.Places.Add((double.Parse(p[0], CultureInfo.InvariantCulture), double.Parse(p[1], CultureInfo.InvariantCulture), p[2]));
}
(Phone.Latitude, Phone.Longitude) = (Phone.Places[0].Lat, Phone.Places[0].Lng);

var type = typeof(ERP.DataBase).Assembly.GetType(args[0]) ?? typeof(ERP.DataBase).Assembly.GetType("ERP." + args[0]);
if (type == null) { Console.WriteLine("no such screen: " + args[0]); return 1; }
var intent = new Intent(Application.Context, type);
foreach (var a in args.Skip(1))
{
    var (name, value) = (a[..a.IndexOf('=')], a[(a.IndexOf('=') + 1)..]);
    if (value.Length > 0 && value.All(char.IsDigit)) intent.PutExtra(name, int.Parse(value));
    else if (value.StartsWith("@")) intent.PutExtra(name, File.ReadAllBytes(value[1..]));
    else intent.PutExtra(name, value);
}
Console.WriteLine("(phone data in " + Phone.DataFolder + ", gallery in " + Phone.GalleryFolder + ", server at " + ERP.LT_WebService_Access._base_url + ")");
Phone.Do(() => Phone.Start(intent));
Show();

string command;
while ((command = Console.ReadLine()) != null)
{
    var w = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    if (w.Length == 0) continue;
    if (w[0] == "quit" || w[0] == "exit") break;
    Console.WriteLine("> " + command.Trim());
    try
    {
        Phone.Do(() => Run(w));
        Show();
    }
    catch (Exception ex)
    {
        Console.WriteLine("! " + ex.Message);
    }
}
return 0;

static void Run(string[] w)
{
    string arg(int i) => w.Length > i ? w[i] : throw new ArgumentException("missing argument to " + w[0]);
    double num(string s) => double.Parse(s, CultureInfo.InvariantCulture);
    switch (w[0])
    {
        case "show": break;
        case "click": Need<View>(arg(1)).PerformClick(); break;
        case "type": Need<TextView>(arg(1)).Text = w.Length > 2 ? w[2] : ""; break;
        case "select": Need<Spinner>(arg(1)).SetSelection(int.Parse(arg(2))); break;
        case "check":
            var v = Need<View>(arg(1));
            (w.Length > 2 ? Phone.All(((ViewGroup)v).Children[int.Parse(w[2])]).OfType<CheckBox>().First() : v).PerformClick();
            break;
        case "row": Need<AdapterView>(arg(1)).PerformItemClick(int.Parse(arg(2))); break;
        case "back": Phone.Back(); break;
        case "camera":
            // The full decoded picture is answered under "data", where Android's image capture
            // without an output target answers a small thumbnail there.
            Answer("camera", new Intent().Put("data", BitmapFactory.DecodeFile(arg(1))));
            break;
        case "pick":
            Answer("gallery", new Intent { Data = Android.Net.Uri.FromFile(new Java.IO.File(arg(1))) });
            break;
        case "gps":
            var g = arg(1).Split(' ');
            if (g[0] == "on" || g[0] == "off") Phone.GpsOn = g[0] == "on";
            else (Phone.Latitude, Phone.Longitude) = (num(g[0]), num(arg(2)));
            break;
        case "map":
            var map = Phone.All(Phone.Current?.ContentView).OfType<MapView>().FirstOrDefault() ?? throw new InvalidOperationException("no map on this screen");
            map.Map.Tap(new LatLng(num(arg(1)), num(arg(2))));
            break;
        default:
            Console.WriteLine("commands: show | click ID | type ID TEXT | select ID N | check ID [ROW] | row ID N | back | camera FILE | pick FILE | gps on | gps off | gps LAT LNG | map LAT LNG | quit");
            break;
    }
}

static void Answer(string kind, Intent data)
{
    if (Phone.Open?.Kind != kind) throw new InvalidOperationException("no open " + kind + " request");
    Phone.Answer(Result.Ok, data);
}

/// A view by its layout id, or else a button of the top dialog or the screen by its text.
static T Need<T>(string name) where T : View
{
    var v = Phone.Find<T>(name) ?? Phone.Reachable().OfType<Button>().FirstOrDefault(b => b.Text == name) as T;
    return v ?? throw new ArgumentException("no view " + name + " that can be reached (an open request or dialog comes first)");
}

static void Show()
{
    var a = Phone.Current;
    Console.WriteLine("== " + (a == null ? "(no screen: the app is closed)" : a.GetType().FullName + " \"" + a.GetType().GetCustomAttributes(typeof(ActivityAttribute), false).Cast<ActivityAttribute>().FirstOrDefault()?.Label + "\"" + Color_Of(" status bar", a.Window.StatusBarColor)));
    if (a != null) Print(a.ContentView, 1);
    lock (Phone.Dialogs)
    {
        foreach (var d in Phone.Dialogs.Where(d => d.IsShowing))
        {
            Console.WriteLine("  [dialog " + d.GetType().Name + "]" + (d.Title != null ? " " + d.Title : "") + (d.Message != null ? ": " + d.Message : ""));
            Print(d.View, 2);
        }
        foreach (var t in Phone.Toasts) Console.WriteLine("  [toast] " + t);
        Phone.Toasts.Clear();
    }
    if (Phone.Open != null) Console.WriteLine("  [request] " + Phone.Open.Kind + " is open: answer it" + (Phone.Open.Kind == "camera" ? " with 'camera FILE'" : Phone.Open.Kind == "gallery" ? " with 'pick FILE'" : "") + " or 'back'");
}

static string Color_Of(string what, Color? c) => c == null ? "" : what + "=" + c;

static void Print(View v, int depth)
{
    if (v == null) return;
    var name = Phone.Name(v.Id);
    var text = v switch
    {
        CompoundButton c => "\"" + c.Text + "\" [" + (c.Checked ? "x" : " ") + "]",
        TextView t => "\"" + t.Text + "\"",
        Spinner s => "[" + string.Join(" | ", s.Children.Select(r => ((TextView)r).Text)) + "] selected " + s.SelectedItemPosition,
        ImageView i => (i.Drawable as BitmapDrawable)?.Bitmap is Bitmap b ? "picture " + b.Width + "x" + b.Height + (i.Rotation != 0 ? " rotated " + i.Rotation : "") : "no picture",
        MapView m => string.Join(", ", m.Map.Markers.Select(k => "marker \"" + k.Title + "\" at " + k.Position.Latitude.ToString(CultureInfo.InvariantCulture) + " " + k.Position.Longitude.ToString(CultureInfo.InvariantCulture))),
        _ => ""
    };
    bool shown = name != null || (v is TextView tv && tv.Text != "");
    if (shown)
        Console.WriteLine(new string(' ', depth * 2) + (name ?? "-") + " " + v.GetType().Name + " " + text
            + (v.Visibility != ViewStates.Visible ? " (" + v.Visibility.ToString().ToLower() + ")" : "") + (v.Enabled ? "" : " (disabled)")
            + Color_Of(" bg", v.BackgroundColor) + Color_Of(" color", (v as TextView)?.TextColor));
    if (v is ListView l)
        for (int r = 0; r < l.Children.Count; r++)
        {
            Console.WriteLine(new string(' ', depth * 2 + 2) + "row " + r + ":");
            Print(l.Children[r], depth + 2);
        }
    else if (v is ViewGroup g && v is not Spinner)
        foreach (var c in g.Children) Print(c, shown ? depth + 1 : depth);
}
