/*
 * Lets a user pick an officer, edit which web menu entries that officer is permitted, and send the
 * selection to a web service. The spinner is filled from list_user, so its selected position
 * indexes that list; each selection runs Populate_ListView, which fetches the officer's
 * permissions on a worker thread and binds them to the list view as list_menu. The check-all box
 * rewrites the _Yes flag of every loaded item. Send turns the items flagged "True" into an XML
 * string, asks for confirmation and posts it on another worker thread, with results brought back
 * through RunOnUiThread.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using BO;
using BusinessObject;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Data;

namespace ERP
{
    /// <summary>
    /// Screen size and orientation changes are handled by the activity itself, so a rotation does
    /// not recreate it or reload the permission list.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class LT_Permission_Web_Menu_Activity : Activity
    {
        /// <summary>
        /// Replaced in FindViews by the user's own record from the local database; its _cc value is
        /// sent as the company code by both the load and the send requests.
        /// </summary>
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();

        private ListView lv_permission;
        private Adapter_Permission_WebMenu adapter_listview;
        /// <summary>
        /// Holds the officers in the same order the spinner shows them, so a spinner position is
        /// also an index into this list.
        /// </summary>
        private List<Master_BO> list_user;
        /// <summary>
        /// Permission rows for the selected officer; null until a load completes, and the check-all
        /// box writes each row's _Yes as "True" or "False".
        /// </summary>
        private List<Master_BO> list_menu;
        private Button btn_send;
        private Spinner spinner_user;
        CheckBox chk_box_all;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.ActionBar.Hide();

            base.OnCreate(savedInstanceState);
            // Create your application here
            SetContentView(Resource.Layout.ActivityLT_Web_Menu_Permission);

            FindViews();
            Initial_View();
            HandleEvents();
        }

        private void FindViews()
        {
            try
            {
                _me = new DataBase().LT_User_Own_Info_Select();
                FindViewById<TextView>(Resource.Id.lbl_head).Text = "Web Menu Permission";
                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.user_image));
                lv_permission = FindViewById<ListView>(Resource.Id.lv_permission);
                spinner_user = FindViewById<Spinner>(Resource.Id.spinner_user);
                chk_box_all = FindViewById<CheckBox>(Resource.Id.chk_box_all);
                btn_send = FindViewById<Button>(Resource.Id.btn_send);
                btn_send.Visibility = ViewStates.Visible;

                // Gives initial focus to the root layout instead of leaving it on a child control
                // such as the spinner or the button.
                FindViewById<RelativeLayout>(Resource.Id.root_layout).RequestFocus();

                try
                {
                    Theme_BO theme = new DataBase().Theme_BO_Select();
                }
                catch (Exception)
                {

                }

            }
            catch (Exception)
            {

            }
        }

        private void Initial_View()
        {
            try
            {
                // The officer list comes from the local temporary database; loading the spinner
                // from this same list keeps spinner positions and list indexes aligned.
                list_user = new TempDatabase_Update().Get_Officer_List_With_Please_Select();
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_user, list_user);
            }
            catch (Exception)
            {

            }
        }

        private void HandleEvents()
        {
            // Android raises ItemSelected for the spinner's initial selection too, so a permission
            // load runs once the screen opens, before any tap.
            spinner_user.ItemSelected += Spinner_User_ItemSelected;
            btn_send.Click += Btn_send_Click;
            chk_box_all.CheckedChange += Chk_box_all_CheckedChange;
        }

        private void Chk_box_all_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                // Before the first load completes list_menu is null, and toggling the box changes
                // nothing.
                if (list_menu != null)
                {
                    foreach (var item in list_menu)
                    {
                        // bool.ToString gives "True" or "False", the same text Get_Xml_String
                        // compares against; ticking the box flags every row "True", so all of them
                        // go into the XML.
                        item._Yes = chk_box_all.Checked.ToString();
                    }
                    // A new adapter is bound so the rows redraw with the changed flags; the last
                    // argument, 1, matches the one passed in Populate_ListView.
                    adapter_listview = new Adapter_Permission_WebMenu(this, Resource.Layout.LT_AdapterPermissionWebMenu, list_menu, 1);
                    lv_permission.Adapter = adapter_listview;
                }
            }
            catch (Exception)
            {
            }
        }

        private void Spinner_User_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Populate_ListView returns as soon as its thread starts, so this handler does not
            // wait for the load.
            Populate_ListView();
        }

        private async void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {

                User_Access_BO ubo = new User_Access_BO();
                // The selected spinner position picks the officer in list_user, and that officer's
                // _Code becomes the user id sent.
                ubo._User_Id = list_user[spinner_user.SelectedItemPosition]._Code;
                ubo._c_code = _me._cc.ToString() ;
                ubo._op = 1;
                // Get_Xml_String runs before the officer check. If list_menu is still null, it
                // throws, and the outer catch shows the failure.
                ubo._xml_str = Get_Xml_String();

                // An officer code of "0" counts as no officer chosen: the user is told to select
                // one and nothing is sent.
                if (ubo._User_Id == "0")
                {
                    new MyMessageForm().Information_Message(this, "Please select officer.");
                    return;
                }
                else
                {
                    // The confirmation dialog is built from a custom Yes/No layout; its buttons
                    // get their handlers below, after it is shown.
                    Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
                    View view = this.LayoutInflater.Inflate(Resource.Layout.AlertLayout_YesNo, null);
                    Button btn_yes = view.FindViewById<Button>(Resource.Id.btn_yes);
                    Button btn_no = view.FindViewById<Button>(Resource.Id.btn_no);
                    TextView txt_info = view.FindViewById<TextView>(Resource.Id.lbl_head);
                    TextView txt_msg = view.FindViewById<TextView>(Resource.Id.lbl_msg);
                    txt_info.Text = "Save Info";
                    txt_msg.Text = "Do you want to save ?";
                    alert.SetView(view);
                    Android.App.AlertDialog alertdialog = alert.Create();
                    alertdialog.Show();

                    // On Yes the dialog closes, a progress dialog appears and the send runs on a
                    // new thread, so the web call does not block the UI thread.
                    btn_yes.Click += delegate
                    {
                        alertdialog.Dismiss();
                        BO.Result_BO rbo = new BO.Result_BO();
                        ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending Please wait...");
                        try
                        {
                            prodialog.Show();
                            new System.Threading.Thread(new System.Threading.ThreadStart(async delegate
                            {
                                try
                                {
                                    rbo = await new LT_WebService_Access().Set_Web_Menu_Permission(ubo);
                                    // _Result alone decides between the success message and the
                                    // plain "Failure." message, and both are shown on the UI
                                    // thread.
                                    if (rbo._Result)
                                    {
                                        this.RunOnUiThread(delegate
                                        {
                                            new MyMessageForm().Succesfull_Message(this, "Record has been sent successfully.");
                                            return;
                                        });
                                    }
                                    else
                                    {
                                        this.RunOnUiThread(delegate
                                        {
                                            new MyMessageForm().Information_Message(this, "Failure.");
                                            return;
                                        });

                                    }
                                }
                                catch (Exception ex)
                                {
                                    this.RunOnUiThread(delegate
                                    {
                                        new MyMessageForm().Information_Message(this, ex.Message);
                                    });
                                }

                                // The progress dialog is dismissed after the try and catch, so it
                                // closes whether the send succeeded, failed or threw.
                                prodialog.Dismiss();
                            })).Start();

                        }
                        catch
                        {

                        }
                    };


                    btn_no.Click += delegate
                    {
                        // The No button dismisses the dialog. A new dialog and new handlers are
                        // built on every Send click.
                        alertdialog.Dismiss();
                    };

                }
            }
            catch (Exception ex)
            {
                new MyMessageForm().Information_Message(this, ex.Message);
            }
        }

        private User_Access_BO Get_User_Object()
        {
            User_Access_BO ubo = new User_Access_BO();
            try
            {
                ubo._c_code = _me._cc;
                ubo._User_Id = _me._uid.ToString();
                ubo._op = 1;
                ubo._xml_str = Get_Xml_String();
            }
            catch (Exception)
            {

            }
            return ubo;
        }      

        /// <summary>
        /// Builds a one-column table named uc with one row per menu item flagged "True" and hands
        /// it to Get_XmlString_From_DataTable. For example, items with codes 10, 11 and 12 flagged
        /// True, False and True give two rows, 10 and 12.
        /// </summary>
        private string Get_Xml_String()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("uc"));
            int row = 0;
            foreach (var item in list_menu)
            {
                // The test is an exact string match, so only "True" with that casing marks an item
                // as permitted.
                if (item._Yes == "True")
                {
                    // Rows are added one at a time and filled through row, so row always equals the
                    // index of the row just added.
                    dt.Rows.Add(1);
                    // Rows.Add(1) first puts 1 in the uc column; this line then replaces it with
                    // the item's code.
                    dt.Rows[row]["uc"] = item._Code;
                    row++;
                }
            }

            return new MyCommon_BLL().Get_XmlString_From_DataTable(dt);
        }

        /// <summary>
        /// Shows a loading dialog, then on a new thread asks the web service for the selected
        /// officer's web menu permissions and binds the result on the UI thread.
        /// </summary>
        private async Task Populate_ListView()
        {
            try
            {
                ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
                try
                {
                    prodialog.Show();
                    new System.Threading.Thread(new System.Threading.ThreadStart(async delegate
                    {
                        try
                        {
                            BO.LT_User_BO ubo = new BO.LT_User_BO();
                            ubo._cc = _me._cc.ToString();
                            // The spinner position is read from the worker thread at run time. A
                            // fast second selection can therefore load the list for the newer
                            // officer, and a list for an officer no longer selected is dropped.
                            ubo._id = list_user[spinner_user.SelectedItemPosition]._Code;
                            ubo._loc = "0";
                            ubo._dept = "0";
                            ubo._op = 1;
                            // list_menu is replaced on the UI thread, and only while its officer
                            // is still selected, so an older load that ends last cannot put
                            // another officer's permissions under Send.
                            List<Master_BO> _list = await new LT_WebService_Access().Get_Web_Menu_Permission(ubo);

                            this.RunOnUiThread(delegate
                            {
                                try
                                {
                                    if (ubo._id != list_user[spinner_user.SelectedItemPosition]._Code)
                                    {
                                        return;
                                    }
                                    list_menu = _list;
                                    if (list_menu != null)
                                    {
                                        adapter_listview = new Adapter_Permission_WebMenu(this, Resource.Layout.LT_AdapterPermissionWebMenu, list_menu, 1);
                                        lv_permission.Adapter = adapter_listview;
                                    }
                                    // Nested scrolling is enabled after each load whose officer is
                                    // still selected, whether or not a list came back.
                                    lv_permission.NestedScrollingEnabled = true;
                                }
                                catch
                                {
                                }
                            });
                        }
                        catch (Exception ex)
                        {
                            // A failed fetch shows its exception message on the UI thread, and
                            // list_menu and the list view keep what they held.
                            this.RunOnUiThread(delegate
                            {
                                new MyMessageForm().Information_Message(this, ex.Message);
                            });
                        }

                        // The loading dialog closes after both the success path and the failure
                        // path.
                        prodialog.Dismiss();
                    })).Start();

                }
                catch
                {
                }

            }
            catch
            {
            }
        }
    }



}
