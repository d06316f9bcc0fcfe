/*
 * Lets a user view, replace, rotate, save to the gallery, send or delete a sales-order photo for a
 * client record handed over by the calling activity. OnCreate reads the record as JSON and the
 * image bytes from the intent extras. FindViews then loads the current user and shows or hides the
 * photo, and HandleEvents wires the buttons. That order matters because HandleEvents subscribes to
 * the buttons FindViews looks up. Camera and gallery pictures arrive in img_view through
 * OnActivityResult, and Send_Photo uploads or deletes on a worker thread, returning the image
 * bytes to the caller on success.
 */
using System;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Net;
using Android.Graphics;
using Android.Provider;
using Java.IO;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using System.IO;
using Android;
using Android.Content.PM;
using Android.Content;
using Android.Locations;
using Plugin.Geolocator;
using Plugin.Media;
using static Android.Provider.MediaStore;
using static Android.Content.ClipData;
using Plugin.Geolocator.Abstractions;
using Android.Runtime;
using FFImageLoading.Views;
using Android.Content.Res;
using System.Net.Http;
using FFImageLoading;
using Plugin.Media.Abstractions;
using Newtonsoft.Json;
using Android.Graphics.Drawables;
using static Android.Manifest;
using static Plugin.Media.CrossMedia;
using Android.Gms.Maps.Model;
using FFImageLoading.Work;
using Xamarin.Essentials;

namespace ERP
{
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Picture_Capture_Upload_SalesOrder_Activity : Android.App.Activity
    {
        /// <summary>
        /// Logged-in user, replaced in FindViews from the local database; Send_Photo copies its
        /// _uid and _cc onto the photo record before each upload or delete.
        /// </summary>
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        BO.LT_Location_BO _lbo = new BO.LT_Location_BO();
        /// <summary>
        /// Photo record shared by every handler. It starts as an empty instance and is replaced in
        /// OnCreate, so if the JSON extra cannot be read the empty one remains.
        /// </summary>
        BO.Client_Photo_BO _cbo = new BO.Client_Photo_BO();
        /// <summary>
        /// Storage and camera permissions, requested together with request code 0 at the end of
        /// HandleEvents.
        /// </summary>
        readonly string[] permissionGroup = {

             Manifest.Permission.ReadExternalStorage,
             Manifest.Permission.WriteExternalStorage,
             Manifest.Permission.Camera
        };
        private ImageViewAsync img_view;
        private Button btn_send, btn_delete, btn_download, btn_gallery, btn_remove, btn_camera, btn_rotate;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Picture_Capture_Upload_SalesOrder_Layout);

            try
            {
                _cbo = JsonConvert.DeserializeObject<BO.Client_Photo_BO>(Intent.GetStringExtra("Client_Photo_BO"));
                // The bytes travel in a separate "image" extra and are assigned after
                // deserializing, so the JSON copy cannot replace them.
                _cbo._img_byte = Intent.GetByteArrayExtra("image");
            }
            catch (Exception ex)
            {
            }


            // FindViews must run first: HandleEvents subscribes to the buttons it assigns, and an
            // unassigned button makes those subscriptions throw into HandleEvents' catch.
            FindViews();
            HandleEvents();
        }
        private void FindViews()
        {
            try
            {
                _me = new DataBase().LT_User_Own_Info_Select();
                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.prof_iv_user_image));

                btn_send = FindViewById<Button>(Resource.Id.btn_send);
                btn_delete = FindViewById<Button>(Resource.Id.btn_delete);
                btn_download = FindViewById<Button>(Resource.Id.btn_download);
                btn_remove = FindViewById<Button>(Resource.Id.btn_remove);
                btn_gallery = FindViewById<Button>(Resource.Id.btn_gallery);
                btn_camera = FindViewById<Button>(Resource.Id.btn_camera);
                btn_rotate = FindViewById<Button>(Resource.Id.btn_rotate);

                img_view = FindViewById<ImageViewAsync>(Resource.Id.image_view);

                // Send is always offered, while Delete is shown only when a photo already exists.
                btn_send.Visibility = ViewStates.Visible;
                // "2" is the value written by a delete (see Send_Photo), meaning there is no
                // photo yet. Any other value expects _img_byte to hold decodable image bytes.
                if (_cbo._photo_yesno == "2")
                {
                    img_view.Visibility = ViewStates.Gone;
                    btn_delete.Visibility = ViewStates.Gone;
                }
                else
                {
                    btn_delete.Visibility = ViewStates.Visible;
                    // Get Image From Bite Array  
                    Bitmap bitmap = BitmapFactory.DecodeByteArray(_cbo._img_byte, 0, _cbo._img_byte.Length);
                    img_view.SetImageBitmap(bitmap);
                    img_view.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void HandleEvents()
        {
            try
            {

                btn_download.Click += btn_download_Click;
                btn_remove.Click += Btn_Clear_Photo_Click;
                btn_camera.Click += btn_Take_Photo_Click;
                btn_gallery.Click += Btn_gallery_Click;
                btn_rotate.Click += btn_rotate_Click;

                btn_send.Click += Btn_Send_Click;
                btn_delete.Click += Btn_Delete_Click;

                // With no existing photo the camera handler runs at once, so the user starts by
                // taking a picture. It runs before the permission request below, so on first use
                // it may take the permission branch instead of opening the camera.
                if (_cbo._photo_yesno == "2")
                {
                    btn_camera.PerformClick();
                }

                RequestPermissions(permissionGroup, 0);

            }
            catch (Exception ex)
            {
            }
        }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            // Results are forwarded to Xamarin.Essentials so permission requests made through that
            // library are completed.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
        private void Btn_Send_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Send and Delete use the same yes/no dialog pattern and differ only in the option
                // passed to Send_Photo: 1 uploads, 2 deletes.
                var ad = new MyMessageForm().PopUp_YesNo(this, "Save Info", "Do you want to send?").Create();
                ad.Show();
                ad.FindViewById<Button>(Resource.Id.btn_yes).Click += (Sender, Ev) =>
                {
                    ad.Dismiss();
                    Send_Photo(1);
                };
                ad.FindViewById<Button>(Resource.Id.btn_no).Click += (Sender, Ev) =>
                {
                    ad.Dismiss();
                };
            }
            catch (Exception ex)
            {
            }
        }

        private void Btn_Delete_Click(object sender, System.EventArgs e)
        {
            try
            {
                var ad = new MyMessageForm().PopUp_YesNo(this, "Save Info", "Do you want to delete?").Create();
                ad.Show();
                ad.FindViewById<Button>(Resource.Id.btn_yes).Click += (Sender, Ev) =>
                {
                    ad.Dismiss();
                    Send_Photo(2);
                };
                ad.FindViewById<Button>(Resource.Id.btn_no).Click += (Sender, Ev) =>
                {
                    ad.Dismiss();
                };
            }
            catch (Exception ex)
            {
            }
        }

        private void Btn_gallery_Click(object sender, EventArgs eventArgs)
        {
            try
            {
                // Request code 3 marks a gallery pick; OnActivityResult uses it to read the chosen
                // URI instead of camera extras.
                var imageIntent = new Intent(Intent.ActionPick, Android.Provider.MediaStore.Images.Media.ExternalContentUri);
                StartActivityForResult(Intent.CreateChooser(imageIntent, "Select photo"), 3);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// The option number becomes _photo_yesno as a string. For example, Send_Photo(2) stores
        /// "2", clears the bytes and shows "Deleting...", and FindViews later treats that value as
        /// "no photo".
        /// </summary>
        private async void Send_Photo(int _send_option)
        {
            try
            {
                string _prg_msg = "Uploading...";
                _cbo._user_id = _me._uid;
                _cbo._cc = _me._cc.ToString();
                _cbo._photo_yesno = _send_option.ToString();

                if (_send_option == 1)
                {
                    // Bytes are read back from the view at the High size, with the current
                    // _rotation handed to ImageHelper alongside the view.
                    _cbo._img_byte = new ImageHelper().Get_ImageByte_From_ImageView(img_view, MyEnum.ImageSize.High.ToString(), _rotation);

                    // A null result means the view holds no picture, so nothing is uploaded and no
                    // progress dialog is shown.
                    if (_cbo._img_byte == null)
                    {
                        new MyMessageForm().Information_Message(this, "No picture found. Please add picture first.");
                        return;
                    }
                }
                else
                {
                    _cbo._img_byte = null;
                    _prg_msg = "Deleting...";
                }

                BO.Result_BO _rbo = new BO.Result_BO();
                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, _prg_msg);

                try
                {
                    prodialog.Show();
                    // The web call runs on its own thread, so every UI change inside it goes
                    // through RunOnUiThread. Success finishes the activity, a false result shows
                    // the service's _Message, and an exception shows its own message.
                    new System.Threading.Thread(async delegate ()
                    {
                        try
                        {
                            _rbo = await new LT_WebService_Access().Set_SalesOrder_Photos(_cbo);

                            if (_rbo._Result == true)
                            {
                                RunOnUiThread(() =>
                                {
                                    try
                                    {
                                        Intent _Intent = new Intent(this, typeof(LT_Customer_Entry_Activity));
                                        // On success the caller gets the bytes that were sent;
                                        // after a delete this extra is null.
                                        _Intent.PutExtra("image", _cbo._img_byte);
                                        SetResult(Result.Ok, _Intent);
                                        Finish();
                                    }
                                    catch (Exception ex)
                                    {
                                    }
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
                        catch (Exception ex)
                        {
                            RunOnUiThread(() =>
                            {
                                new MyMessageForm().Information_Message(this, ex.Message);
                            });
                        }

                        // Reached after success, failure or exception, so the progress dialog is
                        // closed in every outcome.
                        prodialog.Dismiss();

                    }).Start();
                }
                catch (Exception ex)
                {
                }

            }
            catch (Exception ex)
            {
            }
        }
        private async void btn_download_Click(object sender, System.EventArgs e)
        {

            try
            {
                Bitmap bitmap = null;
                // Bytes are taken from the view the same way Send_Photo does, with the same size
                // and _rotation.
                byte[] _img_byte = new ImageHelper().Get_ImageByte_From_ImageView(img_view, MyEnum.ImageSize.High.ToString(), _rotation);

                using (WebClient wc = new WebClient())
                {
                    if (_img_byte != null)
                    {
                        // The bitmap is decoded only from non-empty bytes; otherwise it stays null
                        // when handed to the gallery insert.
                        if (_img_byte.Length > 0)
                        {
                            bitmap = BitmapFactory.DecodeByteArray(_img_byte, 0, _img_byte.Length);
                        }
                    }

                    // The picture is titled "<client id>_<image id>" in the device gallery.
                    // Success is shown only when the gallery stored it.
                    if (Android.Provider.MediaStore.Images.Media.InsertImage(this.ContentResolver, bitmap, _cbo._cid + "_" + _cbo._image_id, "Picture") == null)
                    {
                        new MyMessageForm().Information_Message(this, "Picture could not be downloaded.");
                        return;
                    }
                    Android.Widget.Toast.MakeText(this, "Picture has been downloaded successfully.", ToastLength.Short).Show();
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// rotate_count counts rotate presses and is never reset. _rotation is rotate_count * 90
        /// and is not wrapped, so five presses give 450, which shows the same as 90.
        /// </summary>
        int rotate_count;
        int _rotation;
        private async void btn_rotate_Click(object sender, System.EventArgs e)
        {
            try
            {
                rotate_count = rotate_count + 1;
                _rotation = rotate_count * 90;
                // Only the on-screen view is turned here, and the image bytes are left as they
                // are. _rotation is passed to ImageHelper whenever the bytes are later read for
                // sending or downloading.
                img_view.Rotation = _rotation;
            }
            catch (Exception ex)
            {
            }
        }

        private async void btn_Take_Photo_Click(object sender, System.EventArgs e)
        {
            try
            {
                // When the camera permission is missing it is requested with code 1, and no
                // picture is taken. OnRequestPermissionsResult only forwards results, so the user
                // must press the camera button again.
                if (ContextCompat.CheckSelfPermission(Android.App.Application.Context, Android.Manifest.Permission.Camera) != Android.Content.PM.Permission.Granted)
                {
                    ActivityCompat.RequestPermissions(this, new String[] { Android.Manifest.Permission.Camera }, 1);
                }
                else
                {
                    try
                    {
                        // ImageHelper starts the capture with img_view. A result that reaches
                        // OnActivityResult without gallery data is read from the "data" extra as a
                        // bitmap.
                        new ImageHelper().Image_Take_From_Camera(this, img_view);
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        private void Btn_Clear_Photo_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Both the record's bytes and the view are cleared, so a later send or download
                // reads whatever the view then holds.
                _cbo._img_byte = null;
                new ImageHelper().Clear_ImageView(img_view);
            }
            catch (Exception ex)
            {
            }
        }
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                // Only Ok results change the view; a cancelled pick or capture keeps the current
                // picture.
                if (resultCode == Result.Ok)
                {
                    base.OnActivityResult(requestCode, resultCode, data);
                    // A gallery pick (code 3) delivers a content URI. Any other Ok result is
                    // treated as a camera result carrying a bitmap in the "data" extra.
                    if (requestCode == 3 && data?.Data != null)
                    {
                        img_view.SetImageURI(data.Data);
                    }
                    else
                    {
                        Bitmap bitmap = (Bitmap)data.Extras.Get("data");
                        img_view.SetImageBitmap(bitmap);
                    }
                    // The view may be hidden when no photo existed at start, so it is shown again
                    // once a picture arrives.
                    img_view.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex)
            {
            }
        }
        void Redirect()
        {
            try
            {
                // Builds the same Ok result as a successful send: the record's current bytes go
                // back under "image", and the activity then finishes.
                Intent _Intent = new Intent(this, typeof(LT_Customer_Entry_Activity));
                _Intent.PutExtra("image", _cbo._img_byte);
                SetResult(Result.Ok, _Intent);
                Finish();
            }
            catch (Exception ex)
            {
            }
        }
    }
}
