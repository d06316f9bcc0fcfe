/*
 * Runs an Android screen where a user creates, looks up, sends, deletes and locks or unlocks
 * customer records, each with GPS coordinates and two photos. OnCreate binds the views, attaches
 * handlers and fills the lookup spinners, then loads a record passed in the intent when its option
 * is 2. The footer buttons switch between fixed states through the Button Setting methods, each of
 * which clears the form first. A search screen (request 101), a map screen (102) and a photo
 * capture screen (1 and 2) all answer through OnActivityResult, which updates the form and the
 * shared _cbo record. Web lookups, GPS fixes and sends are awaited on new threads, and their
 * results reach the views through RunOnUiThread.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Util;
using FFImageLoading.Transformations;
using ERP;
using BO;
using System.Threading.Tasks;
using FFImageLoading;
using FFImageLoading.Views;
using Newtonsoft.Json;

namespace ERP
{
    /// <summary>
    /// Listing orientation and screen size means Android hands those changes to the running
    /// activity instead of recreating it, so a rotation does not rerun OnCreate and the form and
    /// fields keep their values.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class LT_Customer_Entry_Activity : Activity
    {
        TextView tv_cid;
        EditText et_customer_name;
        EditText et_customer_address;
        EditText et_customer_email;
        EditText et_customer_mobile;
        EditText et_contact_person_name;
        EditText et_contact_person_desig;
        EditText et_contact_person_email;
        EditText et_contact_person_mobile;
        EditText et_remark;
        EditText et_gps_latitude;
        EditText et_gps_longitude;
        Button btn_loc;
        Button btn_loc_delete;
        Spinner spinner_customer_location;
        Spinner spinner_officer;
        Spinner spinner_cust_type;
        Spinner spinner_status;
        Button btn_new;
        Button btn_edit;
        Button btn_send;
        Button btn_delete;
        Button btn_undo;
        Button btn_lock;

        /// <summary>
        /// Lookup lists filled in Initial_View. At send time each is indexed by its spinner's
        /// selected position, so element i must match item i of that spinner;
        /// Populate_Customer_Info searches them by code to set the spinners.
        /// </summary>
        List<Master_BO> list_cust_loc;
        List<Master_BO> list_officer;
        List<Master_BO> list_cust_type;
        List<Master_BO> list_status;

        /// <summary>
        /// The signed-in user's record, read from the local database in FindViews. Its _cc and _uid
        /// go into every lookup and send, and its _isadmin flag decides the GPS requirement, the
        /// location-delete button and the lock button.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// The record on screen. It is replaced by the intent payload, a search result or the first
        /// row of the web lookup; lock, photo and populate code read it, while a send builds a
        /// separate record from the form and copies back only the returned id.
        /// </summary>
        LT_Customer_BO _cbo = new LT_Customer_BO();
        /// <summary>
        /// Rows returned by the web lookup; only the first is used.
        /// </summary>
        List<LT_Customer_BO> _list_customer = new List<LT_Customer_BO>();
        /// <summary>
        /// Only Btn_new_Click fills this with a GPS fix; clear_form resets it to an empty object,
        /// and a send hands it to the address builder.
        /// </summary>
        LT_Location_BO _current_location = new LT_Location_BO();

        /// <summary>
        /// Launch option, from the intent and later from a search result; 2 means a record came
        /// with the intent and must be loaded.
        /// </summary>
        int _option;

        ImageViewAsync img_cust_photo;
        ImageViewAsync img_shop_photo;

        LinearLayout lout_photo_container;

        /// <summary>
        /// Photo record built by the latest photo tap and handed to the capture screen.
        /// </summary>
        Client_Photo_BO _phbo = new Client_Photo_BO();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Customer_Entry_Layout_2);
            // Order matters: FindViews must bind the views before HandleEvents attaches handlers
            // to them, and Initial_View fills the lookup lists that Populate_Customer_Info later
            // uses to set the spinners.
            FindViews();
            HandleEvents();
            Initial_View();
            try
            {
                // A missing extra gives 0, which leaves the screen in the idle state
                // Initialize_Button set inside FindViews.
                _option = Intent.GetIntExtra("option", 0);
                if (_option == 2)
                {
                    // With option 2 the caller passes the record as JSON; Populate_Customer_Info
                    // then uses this object as the query and replaces it with the server's row.
                    _cbo = JsonConvert.DeserializeObject<LT_Customer_BO>(Intent.GetStringExtra("LT_Customer_BO"));
                    Populate_Customer_Info();

                    // These four join the New and Edit buttons that Initialize_Button already
                    // showed, since Initialize_For_Edit is not called on this path.
                    btn_edit.Visibility = ViewStates.Visible;
                    btn_undo.Visibility = ViewStates.Visible;
                    btn_delete.Visibility = ViewStates.Visible;
                    btn_send.Visibility = ViewStates.Visible;
                }
            }
            catch (System.Exception ex)
            { }
        }
        private void FindViews()
        {
            try
            {
                // _me is loaded first because the photo section and the admin-only location delete
                // button both depend on it.
                _me = new DataBase().LT_User_Own_Info_Select();
                // A _customer_image of "0" hides the whole photo block; any other value leaves it
                // shown.
                if (_me._customer_image == "0")
                {
                    FindViewById<LinearLayout>(Resource.Id.lout_photo).Visibility = ViewStates.Gone;
                }
                //Genaral Header
                TextView tv_header = FindViewById<TextView>(Resource.Id.tv_header_text);
                tv_header.Text = "CUSTOMER ENTRY";
                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.header_userphoto));
                tv_cid = FindViewById<TextView>(Resource.Id.tv_cid);
                et_customer_name = FindViewById<EditText>(Resource.Id.et_customer_name);
                et_customer_address = FindViewById<EditText>(Resource.Id.et_customer_address);
                et_customer_email = FindViewById<EditText>(Resource.Id.et_customer_email);
                et_customer_mobile = FindViewById<EditText>(Resource.Id.et_customer_mobile);
                et_contact_person_name = FindViewById<EditText>(Resource.Id.et_contact_person_name);
                et_contact_person_desig = FindViewById<EditText>(Resource.Id.et_contact_person_desig);
                et_contact_person_email = FindViewById<EditText>(Resource.Id.et_contact_person_email);
                et_contact_person_mobile = FindViewById<EditText>(Resource.Id.et_contact_person_mobile);
                et_remark = FindViewById<EditText>(Resource.Id.et_remark);

                et_gps_latitude = FindViewById<EditText>(Resource.Id.et_latitude);
                et_gps_longitude = FindViewById<EditText>(Resource.Id.et_longitude);
                btn_loc = FindViewById<Button>(Resource.Id.btn_loc_2);
                btn_loc_delete = FindViewById<Button>(Resource.Id.btn_loc_delete);

                spinner_officer = FindViewById<Spinner>(Resource.Id.spinner_officer);
                spinner_cust_type = FindViewById<Spinner>(Resource.Id.spinner_customer_type);
                spinner_customer_location = FindViewById<Spinner>(Resource.Id.spinner_customer_location);
                spinner_status = FindViewById<Spinner>(Resource.Id.spinner_status);

                //General_Footer Button
                btn_edit = FindViewById<Button>(Resource.Id.footer_button_edit);
                btn_send = FindViewById<Button>(Resource.Id.footer_button_send);
                btn_delete = FindViewById<Button>(Resource.Id.footer_button_delete);
                btn_new = FindViewById<Button>(Resource.Id.footer_button_new);
                btn_undo = FindViewById<Button>(Resource.Id.footer_button_undo);
                btn_lock = FindViewById<Button>(Resource.Id.footer_button_close);

                //Image
                img_cust_photo = FindViewById<ImageViewAsync>(Resource.Id.img_cust_photo);
                img_shop_photo = FindViewById<ImageViewAsync>(Resource.Id.img_shop_photo);
                lout_photo_container = FindViewById<LinearLayout>(Resource.Id.lout_photo_container);
                // The photo container stays hidden until a record is loaded or successfully sent;
                // only then does _cbo carry a customer id to name the photo files.
                lout_photo_container.Visibility = ViewStates.Gone;

                // Only admins get the button that clears the coordinates.
                if (new MyCommon_BLL().Convert_Bool_Value(_me._isadmin))
                {
                    btn_loc_delete.Visibility = ViewStates.Visible;
                }


                // Initialize_Button sets the idle footer (New and Edit) and clears the form before
                // any data is loaded.
                Initialize_Button();

                // Focus moves to the parent layout so no input field holds focus when the screen
                // opens.
                FindViewById<RelativeLayout>(Resource.Id.rl_parent).RequestFocus();

                try
                {
                    new MyTheme().Set_Actionbar_Background_Color(FindViewById<LinearLayout>(Resource.Id.lout_header_container));

                    string _header_title = new CultureInfo("en-US", false).TextInfo.ToTitleCase(FindViewById<TextView>(Resource.Id.tv_header_text).Text);
                }
                catch (System.Exception ex)
                {

                }
            }
            catch (System.Exception ex)
            { }
        }

        private void HandleEvents()
        {
            try
            {
                // Each footer, location and photo handler is attached once here; the yes and no
                // buttons of the dialogs get their handlers each time a dialog is built.
                btn_new.Click += Btn_new_Click;
                btn_edit.Click += Btn_edit_Click;
                btn_send.Click += Btn_send_Click;
                btn_delete.Click += Btn_Delete_Click;
                btn_undo.Click += Btn_Undo_Click;
                btn_loc.Click += Btn_Loc_Click;
                btn_loc_delete.Click += btn_loc_delete_Click;

                btn_lock.Click += Btn_Lock_Click;
                img_cust_photo.Click += img_cust_photo_Click;
                img_shop_photo.Click += img_shop_photo_Click;
            }
            catch (System.Exception ex)
            {

            }
        }

        private void Initial_View()
        {
            try
            {
                list_status = new TempDatabase_Update().Get_Status_List();
                list_cust_loc = new TempDatabase_Update().Get_SalesLocation_List();
                list_cust_type = new TempDatabase_Update().Get_Customer_Type_List();
                list_officer = new TempDatabase_Update().Get_Officer_List();

                // The status and location spinners are filled by their own loaders without these
                // lists, so those loaders must list items in the same order as Get_Status_List and
                // Get_SalesLocation_List for the position lookups at send time to pick the right
                // code.
                new LT_Load_Spinner().Load_Status(this, spinner_status);
                new LT_Load_Spinner().LT_Load_Sales_Location(this, spinner_customer_location);
                new LT_Load_Spinner().LT_Load_User(this, spinner_officer, list_officer);
                new LT_Load_Spinner().LT_Load_Common_Spinner(this, spinner_cust_type, list_cust_type);
            }
            catch (System.Exception ex)
            { }
        }
        /// <summary>
        /// This builds a photo record for image 1 and opens the capture screen. For example, with
        /// _cid "C15" the file name is "C15_1.JPG", the name Populate_Customer_Info loads it by.
        /// Any existing picture is sent along only when the record's flag is "1".
        /// </summary>
        private void img_cust_photo_Click(object sender, EventArgs e)
        {
            try
            {
                _phbo = new Client_Photo_BO();
                _phbo._cid = _cbo._cid;
                _phbo._image_id = "1";
                _phbo._image_file_nm = _phbo._cid + "_" + _phbo._image_id + ".JPG";
                // _photo_yesno copies the record's flag; OnActivityResult sets it to "1" after a
                // photo comes back and "2" after an empty result, and a server copy brings its own
                // value.
                _phbo._photo_yesno = _cbo._img_client_photo;
                _phbo._op = _phbo._image_id;

                if (_phbo._photo_yesno == "1")
                {
                    // The shown picture is read back from its view at high size, stored on _cbo
                    // and passed to the capture screen; with any other flag null is stored and
                    // sent.
                    _cbo._byte_client_photo = new ImageHelper().Get_ImageByte_From_ImageView(img_cust_photo,MyEnum.ImageSize.High.ToString());
                }
                else
                {
                    _cbo._byte_client_photo = null;
                }
                Load_Client_Image_Capture_Upload(_phbo, _cbo._byte_client_photo);
            }
            catch (System.Exception)
            { }
        }
        /// <summary>
        /// This is the same as the customer photo handler but uses image id 2, so with _cid "C15"
        /// the file is "C15_2.JPG", and the result comes back under request code 2.
        /// </summary>
        private void img_shop_photo_Click(object sender, EventArgs e)
        {
            try
            {
                _phbo = new Client_Photo_BO();
                _phbo._cid = _cbo._cid;
                _phbo._image_id = "2";
                _phbo._image_file_nm = _phbo._cid + "_" + _phbo._image_id + ".JPG";
                _phbo._photo_yesno = _cbo._img_shop_photo;
                _phbo._op = _phbo._image_id;

                if (_phbo._photo_yesno == "1")
                {
                    _cbo._byte_shop_photo = new ImageHelper().Get_ImageByte_From_ImageView(img_shop_photo, MyEnum.ImageSize.High.ToString());
                }
                else
                {
                    _cbo._byte_shop_photo = null;
                }
                Load_Client_Image_Capture_Upload(_phbo, _cbo._byte_shop_photo);
            }
            catch (System.Exception)
            { }
        }
        private void Load_Client_Image_Capture_Upload(Client_Photo_BO _photo, byte[] _img_byte)
        {
            try
            {
                Intent _intent = new Intent(this, typeof(Picture_Capture_Upload_Activity));
                _intent.PutExtra("Client_Photo_BO", JsonConvert.SerializeObject(_photo));
                // _img_byte is null when the record's flag is not "1".
                _intent.PutExtra("image", _img_byte);
                // The request code is the image id as an integer, so "1" gives 1 and "2" gives 2;
                // OnActivityResult uses it to tell which photo slot the result belongs to.
                StartActivityForResult(_intent, new MyCommon_BLL().Convert_Integer_Value(_photo._image_id));
            }
            catch (System.Exception)
            { }
        }
        private async Task Update_Address(string _lat, string _lng)
        {
            try
            {
                // Coordinates are parsed with the invariant culture, so "23.8103" reads as 23.8103
                // even on a device whose locale uses a comma decimal separator; a blank or
                // malformed string throws and the address is left unchanged.
                LT_Location_BO _lbo = await new GoogleMap_Utility().Get_Address_From_Location(double.Parse(_lat, CultureInfo.InvariantCulture), double.Parse(_lng, CultureInfo.InvariantCulture));
                // The reverse-geocoded address arrives in _remark and overwrites whatever address
                // was typed.
                et_customer_address.Text = _lbo._remark;
            }
            catch (System.Exception ex)
            { }
        }

        private void Btn_Lock_Click(object sender, EventArgs e)
        {
            try
            {
                Android.App.AlertDialog.Builder _builder = new Android.App.AlertDialog.Builder(this);
                View _v = LayoutInflater.Inflate(Resource.Layout.PopUp_YesNo, null);
                Button btn_yes = _v.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = _v.FindViewById<Button>(Resource.Id.btn_no);
                TextView tv_headertext = _v.FindViewById<TextView>(Resource.Id.tv_header_text);
                tv_headertext.Text = "Info";
                TextView tv_msg = _v.FindViewById<TextView>(Resource.Id.tv_msg);
                // ToUpper makes "lock", "Lock" and "LOCK" all count as locked; for example _st
                // "Lock" asks whether to unlock.
                tv_msg.Text = "Do you want to " + (_cbo._st.ToUpper() == "LOCK" ? "unlock" : "lock") + " ?";
                _builder.SetView(_v);
                AlertDialog ad = _builder.Create();
                ad.Show();
                btn_yes.Click += (ss, ee) =>
                {
                    // Disabling the yes button first keeps a quick second tap from sending the
                    // request twice before the dialog closes.
                    btn_yes.Enabled = false;
                    ad.Dismiss();
                    // 5 is sent when the record is locked, the unlock choice, and 4 otherwise;
                    // Set_LT_Customer_Ins_Upd_Del passes it on as the request's _op.
                    Set_LT_Customer_Ins_Upd_Del(_cbo._st.ToUpper() == "LOCK" ? 5 : 4);
                };
                btn_no.Click += (ss, ee) =>
                {
                    ad.Dismiss();
                };
            }
            catch (System.Exception ex)
            { }
        }

        private void btn_loc_delete_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the coordinates are blanked and the address text stays. Admins, the only
                // users who see this button, may still send without coordinates.
                et_gps_longitude.Text = "";
                et_gps_latitude.Text = "";
            }
            catch (System.Exception ex)
            { }
        }

        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                // Admins may send without coordinates; everyone else must have a latitude filled
                // in first.
                if (!new MyCommon_BLL().Convert_Bool_Value(_me._isadmin))
                {
                    if (et_gps_latitude.Text.Trim() == "")
                    {
                        new MyMessageForm().Information_Message(this, "Please add GPS location for customer from GPS button.");
                        return;
                    }
                }

                AlertDialog ad = new MyMessageForm().PopUp_YesNo(this, "Save Info", "Do you want to send?").Create();
                ad.Show();
                ad.FindViewById<Button>(Resource.Id.btn_yes).Click += (ss, ee) =>
                {
                    ad.Dismiss();
                    // A blank customer id sends option 1, and a filled one, set by a load or a
                    // successful send, sends option 2.
                    Set_LT_Customer_Ins_Upd_Del(tv_cid.Text == "" ? 1 : 2);
                };
                ad.FindViewById<Button>(Resource.Id.btn_no).Click += (ss, ee) =>
                {
                    ad.Dismiss();
                };
            }
            catch (System.Exception ex)
            {}
        }

        private void Btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog ad = new MyMessageForm().PopUp_YesNo(this, "Delete Info", "Do you want to delete ?").Create();
                ad.Show();
                ad.FindViewById<Button>(Resource.Id.btn_yes).Click += (ss, ee) =>
                {
                    ad.Dismiss();
                    // Delete uses option 3 and still passes through the same name and spinner
                    // checks as a send.
                    Set_LT_Customer_Ins_Upd_Del(3);
                };
                ad.FindViewById<Button>(Resource.Id.btn_no).Click += (ss, ee) =>
                {
                    ad.Dismiss();
                };
            }
            catch (System.Exception ex)
            { }
        }

        private void Btn_edit_Click(object sender, EventArgs e)
        {
            try
            {
                Intent _next = new Intent(this, typeof(LT_Customer_Search_Activity));
                // The search screen is opened with option 1 and answers under request code 101,
                // which OnActivityResult turns into a full reload of the chosen record.
                _next.PutExtra("option", 1);
                StartActivityForResult(_next, 101);
            }
            catch (System.Exception ex)
            { }
        }

        private void Btn_Loc_Click(object sender, EventArgs e)
        {
            try
            {
                // With location services off, the user is told and taken to the system location
                // settings; no coordinates are taken on that tap.
                if (!new GoogleMap_Utility().Is_Location_Service_ON(this))
                {
                    new MyMessageForm().Information_Message(this, "No Location Found. Please ON your GPS with high accuracy or ON GPS with Google location accuracy. Please go to setting > location >set high accuracy or ON google location accuracy .");
                    try
                    {

                        Android.Content.Intent intent = new Android.Content.Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                        intent.SetFlags(ActivityFlags.NewTask);
                        StartActivity(intent);
                    }
                    catch (System.Exception ex)
                    { }
                    return;
                }

                // Empty coordinates mean a fresh fix is fetched before the map opens; filled ones
                // are shown on the map as they are.
                if (et_gps_latitude.Text.Trim() == "")
                {
                    Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading GPS location...");
                    try
                    {
                        prodialog.Show();
                        // The await resumes off the UI thread, so the views are read and the map
                        // screen started inside RunOnUiThread.
                        new Thread(async () =>
                        {
                            try
                            {
                                LT_Location_BO bo = await new GoogleMap_Utility().Get_Latitude_Longitude();
                                RunOnUiThread(() =>
                                {
                                    // A null result or a longitude of "0" counts as no fix, and
                                    // the map is not opened; the progress dialog is still
                                    // dismissed.
                                    if (bo != null && bo._longitude != "0")
                                    {
                                        LT_User_BO _customer = new LT_User_BO();
                                        _customer._nm = et_customer_name.Text;
                                        Intent _intent = new Intent(this, typeof(LT_Location_LatLng_On_Map_Activity));
                                        _intent.PutExtra("LT_User_BO", JsonConvert.SerializeObject(_customer));
                                        // Coordinates entered while the fix was loading take
                                        // priority over the fetched ones.
                                        _intent.PutExtra("lat", et_gps_latitude.Text.Trim() == "" ? bo._latitude : et_gps_latitude.Text.Trim());
                                        _intent.PutExtra("lng", et_gps_longitude.Text.Trim() == "" ? bo._longitude : et_gps_longitude.Text.Trim());
                                        // The map screen returns the chosen point under request
                                        // code 102.
                                        StartActivityForResult(_intent, 102);
                                    }
                                });
                            }
                            catch (System.Exception ex)
                            {

                            }
                            prodialog.Dismiss();
                        }).Start();
                    }
                    catch
                    { }
                }
                else
                {
                    LT_User_BO _customer = new LT_User_BO();
                    _customer._nm = et_customer_name.Text;
                    Intent _intent = new Intent(this, typeof(LT_Location_LatLng_On_Map_Activity));
                    _intent.PutExtra("LT_User_BO", JsonConvert.SerializeObject(_customer));
                    _intent.PutExtra("lat", et_gps_latitude.Text.Trim() );
                    _intent.PutExtra("lng", et_gps_longitude.Text.Trim() );
                    StartActivityForResult(_intent, 102);
                }
            }
            catch (System.Exception ex)
            { }
        }

        private void Btn_Undo_Click(object sender, EventArgs e)
        {
            // Undo discards the form and returns the footer to its idle New and Edit state; _cbo
            // itself is not reset here.
            Initialize_Button();
        }

        private async void Btn_new_Click(object sender, EventArgs e)
        {
            try
            {
                if (!new GoogleMap_Utility().Is_Location_Service_ON(this))
                {
                    new MyMessageForm().Information_Message(this, "No Location Found. Please ON your GPS with high accuracy or ON GPS with Google location accuracy. Please go to setting > location >set high accuracy or ON google location accuracy .");
                    try
                    {

                        Android.Content.Intent intent = new Android.Content.Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                        intent.SetFlags(ActivityFlags.NewTask);
                        StartActivity(intent);
                    }
                    catch (System.Exception ex)
                    { }
                    return;
                }
                // Initialize_For_Button_New hides every footer button, shows Undo and Send and
                // clears the form, so the latitude tested next is the one clear_form just blanked.
                Initialize_For_Button_New();
                if (et_gps_latitude.Text.Trim() == "")
                {
                    Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading GPS location...");
                    try
                    {
                        prodialog.Show();
                        new Thread(async () =>
                        {
                            try
                            {
                                // The fix goes into the _current_location field, not a local,
                                // because a later send reads it to build the full address.
                                _current_location = await new GoogleMap_Utility().Get_Current_Location();

                                // A longitude of "0" counts as no fix, and the coordinate and
                                // address fields stay blank.
                                if (_current_location != null && _current_location._longitude != "0")
                                {
                                    RunOnUiThread(() =>
                                    {
                                        Load_GPS_Info(_current_location);
                                    });
                                }
                            }
                            catch (System.Exception ex)
                            {

                            }
                            prodialog.Dismiss();
                        }).Start();
                    }
                    catch
                    { }
                }
            }
            catch (System.Exception ex)
            { }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                byte[] _cust_img = null;

                base.OnActivityResult(requestCode, resultCode, data);
                // 101 means the search screen picked a record; Initialize_For_Edit shows the edit
                // footer and clears the form before the record is loaded.
                if (requestCode == 101 && resultCode == Result.Ok)
                {
                    Initialize_For_Edit();
                    _option = data.GetIntExtra("option", 0);
                    _cbo = JsonConvert.DeserializeObject<LT_Customer_BO>(data.GetStringExtra("LT_Customer_BO"));
                    Populate_Customer_Info();
                }
                if(requestCode == 102 && resultCode == Result.Ok)
                {
                    et_gps_latitude.Text = data.GetStringExtra("lat");
                    et_gps_longitude.Text = data.GetStringExtra("lng");
                    // The address is then looked up from the new point; the call runs on while
                    // this method returns, so the address field changes when the lookup finishes.
                    Update_Address(et_gps_latitude.Text, et_gps_longitude.Text);
                }

                // Every cancelled or failed result stops here, so the photo branches below only
                // ever see a successful return. A 101 or 102 result also reaches this check, but
                // its data carries no "image" extra, so the photo branches below skip it. A photo
                // screen returns no "image" after a delete, which counts as an empty picture.
                if (resultCode == Result.Ok)
                {
                    _cust_img = data.GetByteArrayExtra("image") ?? new byte[0];
                }
                else
                {
                    return;
                }
                // For example, a capture screen returning 40,000 bytes under request code 1 sets
                // the client photo flag to "1" and shows the picture, while returning no image
                // sets the flag to "2" and passes the empty array to the view.
                if (requestCode == 1)
                {
                    //Other Image make as byte
                    _cbo._byte_client_photo = _cust_img;

                    if (_cust_img.Length != 0)
                    {
                        _cbo._img_client_photo = "1";
                    }
                    else
                    {
                        _cbo._img_client_photo = "2";
                    }
                    new ImageHelper().Set_Image_Byte_To_ImageView( _cbo._byte_client_photo, img_cust_photo);
                }
                else if (requestCode == 2)
                {
                    // The shop slot, request code 2, follows the same rule with its own flag and
                    // bytes.
                    _cbo._byte_shop_photo = _cust_img;

                    if (_cust_img.Length != 0)
                    {
                        _cbo._img_shop_photo = "1";
                    }
                    else
                    {
                        _cbo._img_shop_photo = "2";
                    }
                    new ImageHelper().Set_Image_Byte_To_ImageView(_cbo._byte_shop_photo, img_shop_photo);
                }
            }
            catch (System.Exception ex)
            { }
        }
        private async void btn_Take_Photo_Click(object sender, EventArgs e)
        {
            try
            {
                new ImageHelper().Image_Take_From_Camera(this, img_cust_photo);
            }
            catch (System.Exception ex)
            { }
        }

        private void Btn_Clear_Photo_Click(object sender, EventArgs e)
        {
            try
            {
                new ImageHelper().Clear_ImageView(img_cust_photo);
            }
            catch (Exception ex)
            { }
        }

        private void Populate_Customer_Info()
        {
            try
            {
                // The form is cleared first, which also hides the photo container and empties both
                // images until the lookup returns.
                clear_form();
                Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
                try
                {
                    prodialog.Show();
                    new Thread(async () =>
                    {
                        try
                        {
                            // The lookup sends the current _cbo with _op "1" and the user's _cc
                            // and _uid; whatever key fields it already carries select the record.
                            _cbo._op = "1";
                            _cbo._cc = _me._cc;
                            _cbo._uid = _me._uid;
                            // The await resumes off the UI thread, so every view change below is
                            // posted with RunOnUiThread.
                            _list_customer = await new LT_WebService_Access().Get_Lt_Customer_Info_New(_cbo);
                            RunOnUiThread(() =>
                            {
                                try
                                {
                                    // This return leaves only the UI callback; the form stays
                                    // cleared and _cbo keeps the query object.
                                    if (_list_customer.Count == 0)
                                    {
                                        new MyMessageForm().Information_Message_Toast(this, "No record found.");
                                        return;
                                    }
                                    // The first row replaces _cbo, so later photo taps, the lock
                                    // dialog and the spinner settings below read the server's
                                    // copy.
                                    _cbo = _list_customer[0];
                                    tv_cid.Text = _cbo._cid;
                                    et_customer_name.Text = _cbo._cnm;
                                    et_customer_address.Text = _cbo._cad;
                                    et_customer_email.Text = _cbo._cem;
                                    et_customer_mobile.Text = _cbo._cmo;
                                    et_contact_person_name.Text = _cbo._pnm;
                                    et_contact_person_desig.Text = _cbo._pdg;
                                    et_contact_person_email.Text = _cbo._pem;
                                    et_contact_person_mobile.Text = _cbo._pmo;
                                    et_remark.Text = _cbo._rem;
                                    et_gps_latitude.Text = _cbo._lat;
                                    et_gps_longitude.Text = _cbo._lng;
                                    // Only admins see the lock button. Its label names the action
                                    // it offers, as its confirmation dialog does: "Unlock" for a
                                    // locked record, "Lock" for any other.
                                    if (new MyCommon_BLL().Convert_Bool_Value(_me._isadmin))
                                    {
                                        btn_lock.Visibility = ViewStates.Visible;
                                        if (_cbo._st.ToUpper() == "LOCK")
                                        {
                                            btn_lock.Text = "Unlock";
                                        }
                                        else
                                        {
                                            btn_lock.Text = "Lock";
                                        }
                                    }

                                    // Each spinner is moved to the item whose code matches the
                                    // record; the status spinner is set from _st_a, while the lock
                                    // label and dialog use _st.
                                    new LT_Load_Spinner().Set_Spinner(spinner_customer_location, list_cust_loc, _cbo._lid);
                                    new LT_Load_Spinner().Set_Spinner(spinner_officer, list_officer, _cbo._oid);
                                    new LT_Load_Spinner().Set_Spinner(spinner_status, list_status, _cbo._st_a);
                                    new LT_Load_Spinner().Set_Spinner(spinner_cust_type, list_cust_type, _cbo._ctype);


                                    // Photos become available only once a record has loaded, since
                                    // their file names need its _cid.
                                    lout_photo_container.Visibility = ViewStates.Visible;

                                    // Images are fetched only when the flag is "1". A flag of "2"
                                    // or anything else leaves the view empty, as clear_form left it.
                                    if (_cbo._img_client_photo == "1")
                                    {
                                        // For example, _cid "C15" asks for image "C15_1", the same
                                        // name the capture screen was given as "C15_1.JPG".
                                        string image_no = _cbo._cid + "_1";
                                        new ImageHelper().Set_Image_FromUrl_Async(new MyCommon_BLL().Get_Customer_Image_URL(image_no), img_cust_photo);
                                    }
                                    if (_cbo._img_shop_photo == "1")
                                    {
                                        string image_no = _cbo._cid + "_2";
                                        new ImageHelper().Set_Image_FromUrl_Async(new MyCommon_BLL().Get_Customer_Image_URL(image_no), img_shop_photo);
                                    }
                                }
                                catch (System.Exception ex)
                                { }
                            });
                        }
                        catch (System.Exception ex)
                        {
                            // A failed lookup shows the exception message and leaves the form
                            // cleared.
                            RunOnUiThread(() =>
                            {
                                new MyMessageForm().Information_Message(this, ex.Message);
                            });
                        }
                        prodialog.Dismiss();
                    }).Start();
                }
                catch
                { }
            }
            catch (System.Exception ex)
            {

            }
        }

        private void clear_form()
        {
            try
            {
                // Only the views and _current_location are reset; _cbo and the lookup lists keep
                // their values.
                tv_cid.Text = "";
                et_customer_name.Text = "";
                et_customer_address.Text = "";
                et_customer_email.Text = "";
                et_customer_mobile.Text = "";
                et_contact_person_name.Text = "";
                et_contact_person_desig.Text = "";
                et_contact_person_email.Text = "";
                et_contact_person_mobile.Text = "";
                et_remark.Text = "";
                et_gps_latitude.Text = "";
                et_gps_longitude.Text = "";

                // Resetting _current_location drops the GPS fix of an earlier New, so a later send
                // does not pick it up for another record.
                _current_location = new LT_Location_BO();
                // Because the container and both images are cleared here, every caller of
                // Invisible_All_Button also hides the photos.
                lout_photo_container.Visibility = ViewStates.Gone;
                new ImageHelper().Clear_ImageView(img_cust_photo);
                new ImageHelper().Clear_ImageView(img_shop_photo);
            }
            catch (System.Exception ex)
            { }
        }

        private async void Set_LT_Customer_Ins_Upd_Del(int Option)
        {
            try
            {
                // Only the customer name is checked for text; the other text fields may be blank
                // and are trimmed as they are copied.
                if (et_customer_name.Text == "")
                {
                    new MyMessageForm().Information_Message(this, "Please eneter customer name.");
                    return;
                }

                // This local _cbo hides the field: the request is built only from the form, the
                // spinners and _me, and the field record is touched again only to store the
                // returned id.
                LT_Customer_BO _cbo = new LT_Customer_BO();
                _cbo._cid = tv_cid.Text.Trim();
                _cbo._cc = _me._cc.ToString();
                _cbo._cnm = et_customer_name.Text.Trim();
                _cbo._cad = et_customer_address.Text.Trim();
                _cbo._cem = et_customer_email.Text.Trim();
                _cbo._cmo = et_customer_mobile.Text.Trim();
                _cbo._pnm = et_contact_person_name.Text.Trim();
                _cbo._pdg = et_contact_person_desig.Text.Trim();
                _cbo._pem = et_contact_person_email.Text.Trim();
                _cbo._pmo = et_contact_person_mobile.Text.Trim();
                _cbo._rem = et_remark.Text.Trim();
                _cbo._lat = et_gps_latitude.Text.Trim();
                _cbo._lng = et_gps_longitude.Text.Trim();
                _cbo._uid = _me._uid;
                // Option becomes the request's _op: 1 or 2 from Send, 3 from Delete, 4 or 5 from
                // Lock.
                _cbo._op = Option.ToString();
                try
                {
                    // SelectedItemPosition is -1 when nothing is selected, so indexing with it
                    // throws and the matching message is shown; a null list throws too and gives
                    // the same message. For example position 2 takes the _Code of
                    // list_cust_loc[2].
                    _cbo._lid = list_cust_loc[spinner_customer_location.SelectedItemPosition]._Code;
                }
                catch (System.Exception ex)
                {
                    new MyMessageForm().Information_Message(this, "Please select customer location.");
                    return;
                }
                try
                {
                    _cbo._oid = list_officer[spinner_officer.SelectedItemPosition]._Code;
                }
                catch (System.Exception ex)
                {
                    new MyMessageForm().Information_Message(this, "Please select officer.");
                    return;
                }
                try
                {
                    // _st takes the status spinner's code, so a lock or unlock request also
                    // carries whatever status the spinner shows.
                    _cbo._st = list_status[spinner_status.SelectedItemPosition]._Code;
                }
                catch (System.Exception ex)
                {
                    new MyMessageForm().Information_Message(this, "Please select customer status.");
                    return;
                }
                try
                {
                    _cbo._ctype = list_cust_type[spinner_cust_type.SelectedItemPosition]._Code;
                }
                catch (System.Exception ex)
                {
                    new MyMessageForm().Information_Message(this, "Please select customer type.");
                    return;
                }


                Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");
                try
                {
                    prodialog.Show();
                    new Thread(async () =>
                    {
                        try
                        {
                            Result_BO _rbo = new Result_BO();


                            try
                            {
                                // _request starts as the same object as _current_location, so the
                                // option and user id set here stay on that field.
                                LT_Location_BO _request = _current_location;

                                _request._Proc_Option = 1;
                                _request._user_id = _me._uid;

                                var _lbo_list = new List<LT_Location_BO>();
                                _lbo_list.Add(_request);

                                // The builder returns a new location object; its option, user id
                                // and data mode are set again, and its _full_address is copied to
                                // the request.
                                _request = new GoogleMap_Utility().Get_Location_Object_For_WebService(_lbo_list);

                                _request._user_id = _me._uid;
                                _request._Proc_Option = 1;

                                _request._data_mode = "1"; // means GPS Current Location

                                _cbo._full_address = _request._full_address;
                                _cbo._data_mode = "1";
                            }
                            catch (System.Exception ex)
                            {}
                            // The web call runs even when the address block above failed, in which
                            // case _full_address and _data_mode keep the values the new record
                            // had.
                            _rbo =  await new LT_WebService_Access().Set_LT_Customer_Ins_Upd_Del(_cbo);
                            if (_rbo._Result)
                            {
                                // On success the footer is cut to Undo and Edit and the photo
                                // container is shown so photos can be added for the saved id.
                                RunOnUiThread(() =>
                                {
                                    new MyMessageForm().Succesfull_Message(this, _rbo._Message + " Please upload customers photos.");
                                    // Invisible_All_Button clears the form, which hides the photo
                                    // container and blanks tv_cid, so the container and the
                                    // returned id are set after it.
                                    Invisible_All_Button();
                                    btn_undo.Visibility = ViewStates.Visible;
                                    btn_edit.Visibility = ViewStates.Visible;
                                    lout_photo_container.Visibility = ViewStates.Visible;
                                    // The returned reference becomes the field record's _cid, so
                                    // the photo taps that follow name their files after it.
                                    this._cbo._cid = _rbo._Ref_No;
                                    tv_cid.Text = _rbo._Ref_No;
                                });
                            }
                            else
                            {
                                RunOnUiThread(() =>
                                {
                                    new MyMessageForm().Information_Message(this, _rbo._Message);
                                });
                            }

                        }
                        catch (System.Exception ex)
                        {
                            RunOnUiThread(() =>
                            {
                                new MyMessageForm().Information_Message(this, ex.Message);
                            });
                        }
                        prodialog.Dismiss();
                    }).Start();

                }
                catch
                { }
            }
            catch { }
        }

        private void Load_GPS_Info(LT_Location_BO bo)
        {
            // The location object's _remark carries the address text and replaces the address
            // field.
            et_gps_latitude.Text = bo._latitude;
            et_gps_longitude.Text = bo._longitude;
            et_customer_address.Text = bo._remark;
        }

        #region Button Setting
        /// <summary>
        /// Every footer state starts here, so every state change also runs clear_form; Lock is
        /// hidden in all of them and only Populate_Customer_Info shows it, for admins.
        /// </summary>
        private void Invisible_All_Button()
        {
            btn_new.Visibility = ViewStates.Gone;
            btn_undo.Visibility = ViewStates.Gone;
            btn_delete.Visibility = ViewStates.Gone;
            btn_send.Visibility = ViewStates.Gone;
            btn_edit.Visibility = ViewStates.Gone;
            btn_lock.Visibility = ViewStates.Gone;
            clear_form();
        }
        /// <summary>
        /// Idle state: New and Edit only.
        /// </summary>
        private void Initialize_Button()
        {
            Invisible_All_Button();
            btn_new.Visibility = ViewStates.Visible;
            btn_edit.Visibility = ViewStates.Visible;
            clear_form();
        }
        /// <summary>
        /// New-record state: only Undo and Send.
        /// </summary>
        private void Initialize_For_Button_New()
        {
            Invisible_All_Button();
            btn_undo.Visibility = ViewStates.Visible;
            btn_send.Visibility = ViewStates.Visible;
        }
        /// <summary>
        /// Edit state after a search: Undo, Edit, Delete and Send.
        /// </summary>
        private void Initialize_For_Edit()
        {
            Invisible_All_Button();
            btn_undo.Visibility = ViewStates.Visible;
            btn_edit.Visibility = ViewStates.Visible;
            btn_delete.Visibility = ViewStates.Visible;
            btn_send.Visibility = ViewStates.Visible;
        }
        #endregion

    }
}
