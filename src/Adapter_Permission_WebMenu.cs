/*
 * Binds a list of Master_BO items to the rows of a ListView and keeps each item's _Yes in step
 * with its row's check box. The caller's list therefore reflects the ticks when it reads the items
 * back.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using BO;

namespace ERP
{
    /// <summary>
    /// A row per web menu: its name and a check box showing _Yes == "True"; ticking writes "True" / "False" into the item.
    /// </summary>
    public class Adapter_Permission_WebMenu : BaseAdapter<Master_BO>
    {
        private Activity _activity;
        private int _layout;
        private List<Master_BO> _list;
        private int _option;

        public Adapter_Permission_WebMenu(Activity activity, int layout, List<Master_BO> list, int option)
        {
            _activity = activity;
            _layout = layout;
            _list = list;
            _option = option;
        }

        public override Master_BO this[int position] => _list[position];

        public override int Count => _list.Count;

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row is reused as it is. Only a new row is inflated, and it gets no
            // parent.
            View view = convertView ?? _activity.LayoutInflater.Inflate(_layout, null);
            Master_BO item = _list[position];
            view.FindViewById<TextView>(Resource.Id.tv_menu_name).Text = item._Name;
            CheckBox chk_menu = view.FindViewById<CheckBox>(Resource.Id.chk_menu);
            chk_menu.Checked = item._Yes == "True";
            chk_menu.CheckedChange += (s, e) =>
            {
                // bool.ToString gives "True" or "False", the same strings that the check above
                // compares against.
                item._Yes = e.IsChecked.ToString();
            };
            return view;
        }
    }
}
