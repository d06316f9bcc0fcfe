/*
 * Lets the user search the company's customers by name and pick one. A search posts the typed text
 * with the stored user's _cc and _uid on a background thread. Back on the UI thread it replaces
 * the kept result list and the list view's rows together, so a clicked position indexes the list
 * that drew it. Picking a row ends the screen with the chosen customer as its result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using BO;
using Newtonsoft.Json;

namespace ERP
{
    /// <summary>
    /// Finds the company's customers by name on the web service. A click on one returns it as JSON under
    /// "LT_Customer_BO", with the "option" this screen was started with.
    /// </summary>
    [Activity(Label = "Customer Search")]
    public class LT_Customer_Search_Activity : Activity
    {
        EditText et_search;
        Button btn_search;
        ListView lv_customer;

        /// <summary>
        /// Read from the local database in OnCreate; it is an empty object when no user is stored.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        List<LT_Customer_BO> _list_customer = new List<LT_Customer_BO>();
        /// <summary>
        /// Passed back unchanged with the chosen customer.
        /// </summary>
        int _option;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_Customer_Search_Layout);
            _option = Intent.GetIntExtra("option", 0);
            _me = new DataBase().LT_User_Own_Info_Select();

            et_search = FindViewById<EditText>(Resource.Id.et_search);
            btn_search = FindViewById<Button>(Resource.Id.btn_search);
            lv_customer = FindViewById<ListView>(Resource.Id.lv_customer);

            btn_search.Click += Btn_search_Click;
            lv_customer.ItemClick += Lv_customer_ItemClick;
        }

        private void Btn_search_Click(object sender, EventArgs e)
        {
            try
            {
                LT_Customer_BO _cbo = new LT_Customer_BO();
                _cbo._cid = "";
                _cbo._cnm = et_search.Text.Trim();
                _cbo._cc = _me._cc;
                _cbo._uid = _me._uid;
                _cbo._op = "1";

                ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Searching...");
                prodialog.Show();
                // The dialog is dismissed after the search, whether or not it failed. A failed
                // call gives an empty list from LT_WebService_Access, so a failure also ends in
                // the "No record found." toast.
                new Thread(async () =>
                {
                    try
                    {
                        List<LT_Customer_BO> list = await new LT_WebService_Access().Get_Lt_Customer_Info_New(_cbo);
                        RunOnUiThread(() =>
                        {
                            _list_customer = list;
                            // Each row shows the name, then the reference in brackets: _cnm "A"
                            // with _ref "7" reads "A (7)".
                            lv_customer.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, list.Select(x => x._cnm + " (" + x._ref + ")").ToList());
                            if (list.Count == 0)
                            {
                                new MyMessageForm().Information_Message_Toast(this, "No record found.");
                            }
                        });
                    }
                    catch (Exception ex)
                    {
                    }
                    prodialog.Dismiss();
                }).Start();
            }
            catch (Exception ex)
            {
            }
        }

        private void Lv_customer_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The intent only carries the result data back to the screen that started this one;
            // SetResult does not start its target.
            Intent intent = new Intent(this, typeof(LT_Customer_Entry_Activity));
            intent.PutExtra("option", _option);
            intent.PutExtra("LT_Customer_BO", JsonConvert.SerializeObject(_list_customer[e.Position]));
            SetResult(Result.Ok, intent);
            Finish();
        }
    }
}
