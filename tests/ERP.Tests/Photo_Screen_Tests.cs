/*
 * Runs each photo test against both photo screens, which differ only in their button id prefix,
 * their image view id and the server folder their pictures go to. Each test starts a screen with a
 * JSON Client_Photo_BO for record P9, image 2, and drives its buttons. It then checks the shown
 * bitmap, the file saved in the phone's gallery folder, and the copy the server holds under
 * Images/<store>/P9_2.JPG. Stored reads that server copy and returns null when there is none, so
 * one helper tells a sent picture from a deleted one.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Android;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using BO;
using Xunit;

namespace ERP.Tests
{
    /// <summary>The customer photo screen and the sales-order photo screen, each with its own ids and store.</summary>
    public class Photo_Screen_Tests : Phone_Test
    {
        /// <summary>
        /// Each row gives the screen type, the button id prefix, the image view id and the server
        /// folder; the tests build ids such as b + "delete" from it.
        /// </summary>
        public static TheoryData<Type, string, string, string> Screens => new TheoryData<Type, string, string, string>
        {
            { typeof(Picture_Capture_Upload_Activity), "button_", "imageView", "Customer" },
            { typeof(Picture_Capture_Upload_SalesOrder_Activity), "btn_", "image_view", "SalesOrder" },
        };

        /// <summary>
        /// Builds the extra that Start passes in, keyed "Client_Photo_BO"; the tests pass "2" when
        /// starting with no picture and "1" together with an "image" extra.
        /// </summary>
        static (string, object) Photo(string yesno)
        {
            return ("Client_Photo_BO", Json(new Client_Photo_BO { _cid = "P9", _image_id = "2", _image_file_nm = "P9_2.JPG", _photo_yesno = yesno }));
        }

        static Bitmap Stored(string store)
        {
            // Blocks on the GET; the path joins the shared base URL, the store folder and the file
            // name set by Photo.
            var response = new HttpClient().GetAsync(LT_WebService_Access._base_url + "Images/" + store + "/P9_2.JPG").Result;
            // A 404 means the server holds no copy; any other answer is decoded as image bytes.
            if (response.StatusCode == HttpStatusCode.NotFound) return null;
            var bytes = response.Content.ReadAsByteArrayAsync().Result;
            return BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
        }

        [Theory]
        [MemberData(nameof(Screens))]
        public void Camera_and_gallery_put_a_picture_in_that_is_downloaded_then_sent_turned(Type screen, string b, string image, string store)
        {
            // Started with _photo_yesno "2", the screen hides its delete button.
            Start(screen, Photo("2"));
            Assert.Equal(ViewStates.Gone, Screen_View<Button>(b + "delete").Visibility);
            Camera(60, 40);
            Assert.Equal((60, ViewStates.Visible), (Picture(image).Width, Screen_View<View>(image).Visibility));

            Click(b + "gallery");
            var file = Path.Combine(Phone.DataFolder, "picked.jpg");
            // The gallery pick is answered with a file URI to a 30x20 JPEG written in the phone
            // data folder, and that picture replaces the 60-wide camera one.
            File.WriteAllBytes(file, Jpeg(30, 20));
            Answer("gallery", new Intent { Data = Android.Net.Uri.FromFile(new Java.IO.File(file)) });
            Assert.Equal(30, Picture(image).Width);

            Click(b + "rotate");
            Click(b + "download");
            Assert.Equal("Picture has been downloaded successfully.", Phone.Toasts.Last());
            // The saved file is 20 wide, so the 30x20 picture was turned a quarter before being
            // saved as P9_2.jpg.
            Assert.Equal(20, BitmapFactory.DecodeFile(Path.Combine(Phone.GalleryFolder, "P9_2.jpg")).Width);

            Click(b + "send");
            Click("btn_yes");
            Assert.Null(Phone.Current);
            // Confirming the send closes the screen, and the server copy is 20x30, the turned
            // picture.
            Assert.Equal((20, 30), (Stored(store).Width, Stored(store).Height));
        }

        [Theory]
        [MemberData(nameof(Screens))]
        public void Given_picture_shows_and_is_deleted_and_a_removed_one_is_not_sent(Type screen, string b, string image, string store)
        {
            Start(screen, Photo("1"), ("image", Jpeg(50, 40)));
            Assert.Equal(50, Picture(image).Width);
            Assert.Null(Phone.Open);
            // Once the picture is removed, a confirmed send is refused with a message instead of
            // uploading.
            Click(b + "remove");
            Click(b + "send");
            Click("btn_yes");
            Assert.Equal("No picture found. Please add picture first.", Message());

            // Both stores get a 5x5 picture, so whichever screen this row tests finds something to
            // delete.
            new LT_WebService_Access().Set_Customer_Photos(new Client_Photo_BO { _image_file_nm = "P9_2.JPG", _photo_yesno = "1", _img_byte = Jpeg(5, 5) }).Wait();
            new LT_WebService_Access().Set_SalesOrder_Photos(new Client_Photo_BO { _image_file_nm = "P9_2.JPG", _photo_yesno = "1", _img_byte = Jpeg(5, 5) }).Wait();
            var shown = Start(screen, Photo("1"), ("image", Jpeg(50, 40)));
            Click(b + "delete");
            // Answering no leaves the server copy in place.
            Click("btn_no");
            Assert.NotNull(Stored(store));
            Click(b + "delete");
            Click("btn_yes");
            Assert.True(shown.IsFinishing);
            Assert.Null(Stored(store));
        }
    }
}
