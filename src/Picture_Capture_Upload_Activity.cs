/*
 * Shows one customer photo record passed in by the calling screen and lets the user replace its
 * picture from the camera or gallery, rotate it, save it to the device gallery, clear it, and then
 * send or delete it through the web service. OnCreate fills _cbo from the intent extras before
 * FindViews reads it, and FindViews binds the views before HandleEvents subscribes to them, so
 * that order matters. The image view and the rotation field are shared state: sending and saving
 * both rebuild bytes from what the view currently shows at the current angle. A successful send
 * returns the bytes to the caller as an Ok result and closes the screen.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using BO;
using BusinessObject;
using FFImageLoading.Views;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using Xamarin.Essentials;

namespace ERP
{
    /// <summary>
    /// Because orientation and screen-size changes are handled here instead of recreating the
    /// activity, the picture loaded into img_view and the rotation fields survive turning the
    /// device.
    /// </summary>
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class Picture_Capture_Upload_Activity : Activity
    {
        /// <summary>
        /// Holds the signed-in user, reloaded from the local database in FindViews; its _uid and
        /// _cc are stamped onto the record before each upload.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        LT_Location_BO _lbo = new LT_Location_BO();
        /// <summary>
        /// Holds the photo record being edited. It starts from the intent extras, has its bytes set
        /// to null by the remove button, and is completed and uploaded by Send_Photo.
        /// </summary>
        Client_Photo_BO _cbo = new Client_Photo_BO();
        ImageViewAsync img_view;
        Button btn_send;
        Button btn_delete;
        Button btn_download;
        Button btn_gallery;
        Button btn_remove;
        Button btn_camera;
        Button btn_rotate;
        /// <summary>
        /// Counts rotate taps; rotation is that count times 90. The same angle is shown on the view
        /// and passed to ImageHelper when bytes are built for sending or saving.
        /// </summary>
        int rotate_count;
        int rotation;
        /// <summary>
        /// These three permissions are requested together with request code 0 when the screen
        /// starts.
        /// </summary>
        readonly string[] permissionGroup =
{

            Android.Manifest.Permission.ReadExternalStorage,
            Android.Manifest.Permission.WriteExternalStorage,
            Android.Manifest.Permission.Camera
        };

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PictureCaptureUpload_Layout);
            try
            {
                // If the extra is missing or malformed, the exception skips both assignments, so
                // _cbo stays the empty record from the field initializer.
                _cbo = JsonConvert.DeserializeObject<Client_Photo_BO>(Intent.GetStringExtra("Client_Photo_BO"));
                _cbo._img_byte = Intent.GetByteArrayExtra("image");

            }
            catch (Exception ex) { }

            FindViews();
            HandleEvents();
        }

        #region "Methods"

        void FindViews()
        {
            try
            {
                // The whole setup shares one try, so a failure at any step leaves every later view
                // unbound and unconfigured.
                _me = new DataBase().LT_User_Own_Info_Select();
                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.imageview_left_user_image));

                btn_send = FindViewById<Button>(Resource.Id.button_send);
                btn_delete = FindViewById<Button>(Resource.Id.button_delete);
                btn_download = FindViewById<Button>(Resource.Id.button_download);
                btn_remove = FindViewById<Button>(Resource.Id.button_remove);
                btn_gallery = FindViewById<Button>(Resource.Id.button_gallery);
                btn_camera = FindViewById<Button>(Resource.Id.button_camera);
                btn_rotate = FindViewById<Button>(Resource.Id.button_rotate);
                img_view = FindViewById<ImageViewAsync>(Resource.Id.imageView);

                btn_send.Visibility = ViewStates.Visible;
                // A mode value of "2" means the record is being deleted, so neither the picture
                // nor the delete button is shown.
                if (_cbo._photo_yesno == "2") //delete
                {
                    img_view.Visibility = ViewStates.Gone;
                    btn_delete.Visibility = ViewStates.Gone;
                }
                else
                {
                    btn_delete.Visibility = ViewStates.Visible;
                    //image load
                    Bitmap _bitmap = BitmapFactory.DecodeByteArray(_cbo._img_byte, 0, _cbo._img_byte.Length);
                    // With null bytes, the Length call above throws and is caught, so the view
                    // keeps its layout default.
                    img_view.SetImageBitmap(_bitmap);
                    img_view.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex) { }
        }

        void HandleEvents()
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

                if (_cbo._photo_yesno == "2")  //Delete
                {
                    // In delete mode the camera opens at once. This runs before the permission
                    // request below, so on a first run without camera permission,
                    // btn_Take_Photo_Click asks for the camera with code 1 and does not open it.
                    btn_camera.PerformClick();
                }
                RequestPermissions(permissionGroup, 0);
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Forwards the results to Xamarin.Essentials so its permission checks see the outcome.
        /// Nothing here reopens the camera after a grant.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// Asks for confirmation first. Both dialog buttons are found inside the dialog's own
        /// layout after Show, and each one dismisses the dialog before acting.
        /// </summary>
        void Btn_Send_Click(object sender, EventArgs e)
        {
            try
            {
                var ad = new MyMessageForm().PopUp_YesNo(this, "Save Info", "Do you want to send?").Create();
                ad.Show();
                ad.FindViewById<Button>(Resource.Id.btn_yes).Click += (a, c) =>
                {
                    ad.Dismiss();
                    Send_Photo(1);
                };
                ad.FindViewById<Button>(Resource.Id.btn_no).Click += (a, c) =>
                 {
                     ad.Dismiss();
                 };
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Same confirmation flow as sending, but Yes calls Send_Photo with option 2, which uploads
        /// the record with no image bytes.
        /// </summary>
        void Btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                var ad = new MyMessageForm().PopUp_YesNo(this, "Save Info", "Do you want to delete?").Create();
                ad.Show();
                ad.FindViewById<Button>(Resource.Id.btn_yes).Click += (a, c) =>
                {
                    ad.Dismiss();
                    Send_Photo(2);
                };
                ad.FindViewById<Button>(Resource.Id.btn_no).Click += (a, c) =>
                {
                    ad.Dismiss();
                };
            }
            catch (Exception ex) { }
        }

        void Btn_gallery_Click(object sender, EventArgs e)
        {
            try
            {
                Intent intent = new Intent(Intent.ActionPick, MediaStore.Images.Media.ExternalContentUri);
                // Request code 3 tells OnActivityResult to read the picked picture from the
                // returned URI.
                StartActivityForResult(Intent.CreateChooser(intent, "Select photo"), 3);
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Stamps the user onto the record and sets the mode from the option (1 adds, 2 deletes),
        /// then runs the upload on a background thread behind a progress dialog. Only a successful
        /// result closes the screen.
        /// </summary>
        async void Send_Photo(int _send_option)
        {
            try
            {
                string _msg = "Uploading...";
                _cbo._user_id = _me._uid;
                _cbo._cc = _me._cc.ToString();
                _cbo._photo_yesno = _send_option.ToString(); //2=delete;1=add

                if (_send_option == 1)
                {
                    // Bytes are rebuilt from the view at the current angle, so a picture rotated
                    // by three taps is uploaded turned 270 degrees. A null result aborts the send
                    // before any dialog or network call.
                    _cbo._img_byte = new ImageHelper().Get_ImageByte_From_ImageView(img_view, MyEnum.ImageSize.High.ToString(), rotation);
                    if (_cbo._img_byte == null)
                    {
                        new MyMessageForm().Information_Message(this, "No picture found. Please add picture first.");
                        return;
                    }
                }
                else
                {
                    _cbo._img_byte = null;
                    _msg = "Deleting...";
                }

                var _rbo = new BO.Result_BO();
                Android.App.ProgressDialog _prodialog = new MyCommon_BLL().Get_ProgressDialog(this, _msg);
                try
                {
                    _prodialog.Show();
                    // The thread body is an async lambda, so code after the await may resume on
                    // another thread. That is why every UI update below goes through
                    // RunOnUiThread.
                    new Thread(async () =>
                    {
                        try
                        {
                            _rbo = await new LT_WebService_Access().Set_Customer_Photos(_cbo);
                            if (_rbo._Result)
                            {
                                RunOnUiThread(() =>
                                {
                                    try
                                    {
                                        Intent intent = new Intent(this, typeof(LT_Customer_Entry_Activity));
                                        // For a delete the extra carries null, so the caller
                                        // receives an Ok result with no image.
                                        intent.PutExtra("image", _cbo._img_byte);
                                        SetResult(Result.Ok, intent);
                                        Finish();
                                    }
                                    catch (Exception ex) { }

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
                        // This runs after success, failure, or a caught exception alike, so the
                        // progress dialog is closed in each case.
                        _prodialog.Dismiss();
                    }).Start();
                }
                catch (Exception ex) { }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Gives the stored bytes back to the calling screen as an Ok result and closes this one,
        /// the same way a successful send does.
        /// </summary>
        void Return_Image_Result()
        {
            try
            {
                Intent intent = new Intent(this, typeof(LT_Customer_Entry_Activity));
                intent.PutExtra("image", _cbo._img_byte);
                SetResult(Result.Ok, intent);
                Finish();
            }
            catch (Exception ex) { }
        }

        async void btn_download_Click(object sender, EventArgs e)
        {
            try
            {
                Bitmap _bmp = null;
                // Saves the displayed picture, rotation included, to the device gallery as
                // "<cid>_<image_id>". Success is shown only when the gallery stored it.
                byte[] _bytearr = new ImageHelper().Get_ImageByte_From_ImageView(img_view, MyEnum.ImageSize.High.ToString(), rotation);
                using (WebClient _wb = new WebClient())
                {
                    if (_bytearr != null && _bytearr.Length > 0)
                    {
                        _bmp = BitmapFactory.DecodeByteArray(_bytearr, 0, _bytearr.Length);
                    }
                }
                if (MediaStore.Images.Media.InsertImage(ContentResolver, _bmp, _cbo._cid + "_" + _cbo._image_id, "Picture") == null)
                {
                    new MyMessageForm().Information_Message(this, "Picture could not be downloaded.");
                    return;
                }
                Toast.MakeText(this, "Picture has been downloaded successfully.", ToastLength.Short).Show();
            }
            catch (Exception ex) { }
        }

        async void btn_rotate_Click(object sender, EventArgs e)
        {
            try
            {
                // Each tap adds 90 degrees, and rotate_count is never wrapped. After 5 taps rotation
                // is 450, which the view shows the same as 90.
                rotate_count = rotate_count + 1;
                rotation = rotate_count * 90;
                // View.Rotation turns only the displayed view, not the bitmap, which is why the
                // angle is passed separately wherever bytes are produced.
                img_view.Rotation = rotation;
            }
            catch (Exception ex) { }
        }

        async void btn_Take_Photo_Click(object sender, EventArgs e)
        {
            try
            {
                // Without camera permission, this only asks for it with code 1 and returns. The
                // user has to tap again after granting it.
                if (ContextCompat.CheckSelfPermission(Android.App.Application.Context
                    , Android.Manifest.Permission.Camera) != Android.Content.PM.Permission.Granted)
                {
                    ActivityCompat.RequestPermissions(this, new string[] { Android.Manifest.Permission.Camera }, 1);
                }
                else
                {
                    try
                    {
                        // ImageHelper starts the capture. The picture comes back through
                        // OnActivityResult with a code other than 3.
                        new ImageHelper().Image_Take_From_Camera(this, img_view);
                    }
                    catch (Exception ex) { }
                }
            }
            catch (Exception ex) { }
        }

        void Btn_Clear_Photo_Click(object sender, EventArgs e)
        {
            try
            {
                // Both the stored bytes and the view are cleared, so neither the record nor the
                // screen keeps the old picture.
                _cbo._img_byte = null;
                new ImageHelper().Clear_ImageView(img_view);
            }
            catch (Exception ex) { }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                // A cancelled camera or gallery request leaves the current picture and angle
                // unchanged.
                if (resultCode == Result.Ok)
                {
                    base.OnActivityResult(requestCode, resultCode, data);
                    // A gallery pick (code 3) is loaded in full from its URI. Any other result,
                    // such as the camera's, uses the bitmap in the "data" extra. Missing data
                    // throws and is caught, leaving the view as it was.
                    Bitmap bitmap = requestCode == 3 && data.Data != null
                        ? MediaStore.Images.Media.GetBitmap(ContentResolver, data.Data)
                        : (Bitmap)data.Extras.Get("data");
                    // The rotate fields are not reset here, so a new picture is shown and later
                    // sent at the angle already chosen.
                    img_view.SetImageBitmap(bitmap);
                    img_view.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex) { }
        }

        #endregion
    }
}
