// Stand-in for Android.Views of the Android platform (not its code): views, view groups, the window, and the
// inflater that builds a view tree from the app's layout XML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public class View
    {
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;
        public float Rotation { get; set; }
        public bool NestedScrollingEnabled { get; set; }
        public Color? BackgroundColor { get; private set; }
        public ViewGroup Parent { get; internal set; }
        public event EventHandler Click;

        public void SetBackgroundColor(Color color) { BackgroundColor = color; }
        /// <summary>
        /// Focus does not move here; the answer is always true.
        /// </summary>
        public bool RequestFocus() { return true; }

        /// <summary>A click reaches the handlers only while the view is enabled, as on the phone.</summary>
        public virtual bool PerformClick()
        {
            if (!Enabled) return false;
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public T FindViewById<T>(int id) where T : View
        {
            return Phone.All(this).FirstOrDefault(v => v.Id == id && id != 0) as T;
        }
    }

    public class ViewGroup : View
    {
        public List<View> Children { get; } = new List<View>();
        public void AddView(View child) { child.Parent = this; Children.Add(child); }
        /// <summary>
        /// The removed children keep their Parent here, where Android detaches them.
        /// </summary>
        public void RemoveAllViews() { Children.Clear(); }
    }

    public class Window
    {
        public Color? StatusBarColor { get; private set; }
        public void SetStatusBarColor(Color color) { StatusBarColor = color; }
    }

    public class LayoutInflater
    {
        const string Ns = "http://schemas.android.com/apk/res/android";
        static readonly Dictionary<string, Type> _types = typeof(View).Assembly.GetTypes()
            .Where(t => typeof(View).IsAssignableFrom(t)).ToDictionary(t => t.Name);

        public LayoutInflater(Context context) { }

        /// <summary>Builds the tree of layout Resources/layout/&lt;name&gt;.xml: type from the tag, id, text, visibility and check from the attributes.</summary>
        public View Inflate(int resource, ViewGroup root)
        {
            var file = System.IO.Path.Combine(Phone.LayoutFolder, Phone.Name(resource, "Layout") + ".xml");
            var view = Build(XDocument.Load(file).Root);
            // The inflated view is returned even when a root is given, where Android attaches it
            // and returns the root.
            root?.AddView(view);
            return view;
        }

        static View Build(XElement e)
        {
            var v = (View)Activator.CreateInstance(_types[e.Name.LocalName.Split('.').Last()]);
            var id = (string)e.Attribute(XName.Get("id", Ns));
            if (id != null) v.Id = Phone.Id(id.Substring(id.IndexOf('/') + 1));
            var visibility = (string)e.Attribute(XName.Get("visibility", Ns));
            if (visibility != null) v.Visibility = Enum.Parse<ViewStates>(visibility, true);
            if (v is Android.Widget.TextView t) t.Text = (string)e.Attribute(XName.Get("text", Ns)) ?? "";
            if (v is Android.Widget.CompoundButton c) c.Checked = (bool?)e.Attribute(XName.Get("checked", Ns)) ?? false;
            if (v is ViewGroup g) foreach (var child in e.Elements()) g.AddView(Build(child));
            return v;
        }
    }
}
