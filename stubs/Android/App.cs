// Stand-in for Android.App of the Android platform (not its code): activities, dialogs and the application context.
using System;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum Result { Canceled = 0, FirstUser = 1, Ok = -1 }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class ActionBar
    {
        /// <summary>
        /// Does nothing in this stub, whereas Android hides the action bar.
        /// </summary>
        public void Hide() { }
    }

    public static class Application
    {
        public static Context Context { get; } = new Context();
    }

    public class Activity : Context
    {
        internal Activity _caller;
        internal int _request_code = -1;
        Result _result = Result.Canceled;
        Intent _result_data;

        public Intent Intent { get; set; }
        public ActionBar ActionBar { get; } = new ActionBar();
        public Window Window { get; } = new Window();
        public View ContentView { get; private set; }
        public LayoutInflater LayoutInflater => new LayoutInflater(this);
        public ContentResolver ContentResolver { get; } = new ContentResolver();
        public bool IsFinishing { get; private set; }

        internal void Create() { OnCreate(null); }
        internal void Deliver(int code, Result result, Intent data) { OnActivityResult(code, result, data); }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        public virtual void OnBackPressed() { Finish(); }

        public void SetContentView(int layoutResID) { ContentView = LayoutInflater.Inflate(layoutResID, null); }
        public T FindViewById<T>(int id) where T : View { return ContentView?.FindViewById<T>(id); }
        /// <summary>
        /// Runs the action at once on the calling thread under a lock, unlike Android, which posts
        /// it to the UI thread when called from another thread.
        /// </summary>
        public void RunOnUiThread(Action action) { lock (Phone.Ui) action(); }

        public void StartActivity(Intent intent) { StartActivityForResult(intent, -1); }
        public void StartActivityForResult(Intent intent, int requestCode)
        {
            if (intent.Component != null) Phone.Start(intent, this, requestCode);
            else Phone.Ask(this, intent, requestCode);
        }

        public void SetResult(Result resultCode, Intent data) { _result = resultCode; _result_data = data; }

        public void Finish()
        {
            lock (Phone.Ui)
            {
                if (IsFinishing) return;
                IsFinishing = true;
                Phone.Stack.Remove(this);
                // The result reaches the caller at once inside Finish, whereas Android delivers it
                // later, when the caller resumes.
                if (_caller != null && _request_code >= 0) _caller.Deliver(_request_code, _result, _result_data);
            }
        }

        public void RequestPermissions(string[] permissions, int requestCode)
        {
            // Grants every permission at once without asking, unlike Android, which asks the user
            // and answers later.
            OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Permission.Granted).ToArray());
        }
    }

    /// <summary>A dialog window; the open ones are on the phone's list until dismissed or hidden.</summary>
    public class Dialog
    {
        public View View { get; internal set; }
        public string Title { get; internal set; }
        public string Message { get; internal set; }
        public bool Cancelable { get; internal set; } = true;
        public bool IsShowing { get; private set; }

        public void Show()
        {
            lock (Phone.Dialogs) { if (!IsShowing) Phone.Dialogs.Add(this); IsShowing = true; }
        }
        public void Dismiss()
        {
            lock (Phone.Dialogs) { Phone.Dialogs.Remove(this); IsShowing = false; }
        }
        public void Hide() { Dismiss(); }
        public T FindViewById<T>(int id) where T : View { return View?.FindViewById<T>(id); }
    }

    public class ProgressDialog : Dialog
    {
        public ProgressDialog(Context context) { }
        public void SetMessage(string message) { Message = message; }
        public void SetCancelable(bool flag) { Cancelable = flag; }
    }

    public class AlertDialog : Dialog
    {
        public class Builder
        {
            readonly Context _context;
            readonly AlertDialog _dialog = new AlertDialog();

            public Builder(Context context) { _context = context; }
            public Builder SetView(View view) { _dialog.View = view; return this; }
            public Builder SetTitle(string title) { _dialog.Title = title; return this; }
            public Builder SetMessage(string message) { _dialog.Message = message; return this; }
            public Builder SetCancelable(bool cancelable) { _dialog.Cancelable = cancelable; return this; }

            /// <summary>The button is a view of the dialog, so that it can be clicked like any other.</summary>
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                var b = new Button { Text = text };
                b.Click += (s, e) => { handler?.Invoke(_dialog, new DialogClickEventArgs(-1)); _dialog.Dismiss(); };
                var g = _dialog.View as ViewGroup ?? new LinearLayout();
                g.AddView(b);
                _dialog.View = g;
                return this;
            }

            public AlertDialog Create() { return _dialog; }
            public AlertDialog Show() { _dialog.Show(); return _dialog; }
        }
    }
}
