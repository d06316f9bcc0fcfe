// Stand-in for Android.Content, Android.OS, Android.Net, Android.Runtime, Android.Manifest and Java.IO of the
// Android platform (not its code).
using System;
using System.Collections.Generic;
using Android.Content.PM;
using Android.OS;

namespace Android.Content
{
    public class Context
    {
        public const string LocationService = "location";
        public Java.IO.File FilesDir => new Java.IO.File(System.IO.Directory.CreateDirectory(Phone.DataFolder).FullName);
        /// <summary>
        /// Only the location service name gives an object here; every other name gives null, where
        /// Android returns its other system services for their names.
        /// </summary>
        public object GetSystemService(string name) { return name == LocationService ? new Android.Locations.LocationManager() : null; }
    }

    public class ContentResolver { }

    public class ClipData { }

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000 }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class Intent
    {
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        public Intent() { }
        public Intent(Context packageContext, Type type) { Component = type; }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

        public Type Component { get; }
        public string Action { get; }
        public Android.Net.Uri Data { get; set; }
        public ActivityFlags Flags { get; private set; }
        public Bundle Extras { get; } = new Bundle();

        /// <summary>
        /// The title is dropped here, where Android stores it in the chooser intent as its title
        /// extra.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title) { return new Intent(ActionChooser).Put(ExtraIntent, target); }

        public Intent Put(string name, object value) { Extras._values[name] = value; return this; }
        public Intent PutExtra(string name, string value) { return Put(name, value); }
        public Intent PutExtra(string name, int value) { return Put(name, value); }
        public Intent PutExtra(string name, byte[] value) { return Put(name, value); }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }

        public int GetIntExtra(string name, int defaultValue) { return Extras.Get(name) is int i ? i : defaultValue; }
        public string GetStringExtra(string name) { return Extras.Get(name) as string; }
        public byte[] GetByteArrayExtra(string name) { return Extras.Get(name) as byte[]; }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

    public enum Permission { Denied = -1, Granted = 0 }
}

namespace Android.Content.Res
{
    internal static class Namespace_Anchor { }
}

namespace Android.OS
{
    public class Bundle
    {
        internal readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public object Get(string key) { return _values.TryGetValue(key, out var v) ? v : null; }
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly System.Uri _uri;
        Uri(System.Uri uri) { _uri = uri; }
        public static Uri Parse(string uriString) { return new Uri(new System.Uri(uriString)); }
        public static Uri FromFile(Java.IO.File file) { return new Uri(new System.Uri(file.AbsolutePath)); }
        public string Path => _uri.IsFile ? _uri.LocalPath : _uri.AbsolutePath;
        public override string ToString() { return _uri.ToString(); }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class GeneratedEnumAttribute : Attribute { }
}

namespace Android.Util
{
    internal static class Namespace_Anchor { }
}

namespace Android
{
    public class Resource
    {
        public class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SimpleSpinnerItem = 17367048;
        }
    }

    public class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }
        public string AbsolutePath { get; }
    }
}
