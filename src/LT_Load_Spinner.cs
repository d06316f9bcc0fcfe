/*
 * Fills Android spinners from lists of Master_BO, either passed in or read from the local master
 * tables, and selects an entry by its code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Widget;
using BO;

namespace ERP
{
    /// <summary>
    /// Fills a spinner with the names of a list in the list's order, so that position i is list[i].
    /// </summary>
    public class LT_Load_Spinner
    {
        public void LT_Load_Common_Spinner(Activity activity, Spinner spinner, List<Master_BO> list)
        {
            try
            {
                // Any failure, such as a null list, is swallowed and leaves the spinner's adapter
                // as it was.
                spinner.Adapter = new ArrayAdapter<string>(activity, Android.Resource.Layout.SimpleSpinnerItem, list.Select(x => x._Name).ToList());
            }
            catch (Exception ex)
            {
            }
        }

        public void Load_Status(Activity activity, Spinner spinner)
        {
            LT_Load_Common_Spinner(activity, spinner, new TempDatabase_Update().Get_Status_List());
        }

        public void LT_Load_Sales_Location(Activity activity, Spinner spinner)
        {
            LT_Load_Common_Spinner(activity, spinner, new TempDatabase_Update().Get_SalesLocation_List());
        }

        public void LT_Load_User(Activity activity, Spinner spinner, List<Master_BO> list)
        {
            LT_Load_Common_Spinner(activity, spinner, list);
        }

        public void Set_Spinner(Spinner spinner, List<Master_BO> list, string code)
        {
            try
            {
                // The first item with the code wins. For codes "A", "B" and "C", code "B" gives
                // position 1. A code that is not found leaves the selection unchanged.
                int position = list.FindIndex(x => x._Code == code);
                if (position >= 0)
                {
                    spinner.SetSelection(position);
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
