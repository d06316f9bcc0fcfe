// Stand-in for Android.Widget of the Android platform (not its code): the widgets the app uses, adapters and toasts.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Widget
{
    public class LinearLayout : ViewGroup { }
    public class RelativeLayout : ViewGroup { }

    public class TextView : View
    {
        string _text = "";

        /// <summary>Null sets an empty text, as on the phone.</summary>
        public string Text { get => _text; set => _text = value ?? ""; }
        public Color? TextColor { get; private set; }
        public void SetTextColor(Color color) { TextColor = color; }
    }

    public class EditText : TextView { }
    public class Button : TextView { }

    public class CompoundButton : Button
    {
        bool _checked;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get => _checked;
            set { if (_checked == value) return; _checked = value; CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value)); }
        }

        /// <summary>A click toggles the check, as a tap does.</summary>
        public override bool PerformClick()
        {
            if (!Enabled) return false;
            Checked = !Checked;
            base.PerformClick();
            return true;
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton { }

    public class ImageView : View
    {
        public Drawable Drawable { get; private set; }
        public void SetImageDrawable(Drawable drawable) { Drawable = drawable; }
        public void SetImageBitmap(Bitmap bm) { Drawable = bm == null ? null : new BitmapDrawable(bm); }
        public void SetImageURI(Android.Net.Uri uri) { SetImageBitmap(uri == null ? null : BitmapFactory.DecodeFile(uri.Path)); }
    }

    public abstract class BaseAdapter
    {
        public abstract int Count { get; }
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }

    /// <summary>Rows of one TextView showing each item's text.</summary>
    public class ArrayAdapter<T> : BaseAdapter<T>
    {
        readonly IList<T> _items;
        /// <summary>
        /// The resource id is ignored: each row is a bare TextView built in code, not inflated from
        /// a layout.
        /// </summary>
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) { _items = objects; }
        public override int Count => _items.Count;
        public override T this[int position] => _items[position];
        public override long GetItemId(int position) { return position; }
        public override View GetView(int position, View convertView, ViewGroup parent) { return new TextView { Text = _items[position]?.ToString() }; }
    }

    public class AdapterView : ViewGroup
    {
        BaseAdapter _adapter;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public int SelectedItemPosition { get; protected set; } = -1;

        /// <summary>The rows the adapter made, one child view each.</summary>
        public BaseAdapter Adapter
        {
            get => _adapter;
            set
            {
                _adapter = value;
                RemoveAllViews();
                // Every row is built as soon as the adapter is set, where Android makes row views
                // only as they come into view; later changes to the item list are not reflected.
                for (int i = 0; i < (value?.Count ?? 0); i++) AddView(value.GetView(i, null, this));
                SelectedItemPosition = value?.Count > 0 ? 0 : -1;
            }
        }

        protected void On_Item_Selected(int position) { ItemSelected?.Invoke(this, new ItemSelectedEventArgs(position)); }

        public bool PerformItemClick(int position)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(position));
            return ItemClick != null;
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(int position) { Position = position; }
            public int Position { get; }
        }
    }

    public class ListView : AdapterView { }

    public class Spinner : AdapterView
    {
        /// <summary>Selecting another item reports it, as the phone does.</summary>
        public void SetSelection(int position)
        {
            if (position == SelectedItemPosition) return;
            SelectedItemPosition = position;
            // Selection is reported at once, where Android's Spinner reports it later from its
            // layout pass.
            On_Item_Selected(position);
        }

        internal void Report_First_Selection()
        {
            if (SelectedItemPosition >= 0) On_Item_Selected(SelectedItemPosition);
        }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast
    {
        readonly string _text;
        Toast(string text) { _text = text; }
        /// <summary>
        /// The duration is ignored, and showing only records the text for the phone to print.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) { return new Toast(text); }
        public void Show() { lock (Phone.Dialogs) Phone.Toasts.Add(_text); }
    }
}
