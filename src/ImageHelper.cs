using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Provider;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Views;

namespace ERP
{
    public class ImageHelper
    {
        public byte[] Get_ImageByte_From_ImageView(ImageView image_view, string image_size)
        {
            return Get_ImageByte_From_ImageView(image_view, image_size, 0);
        }

        /// <summary>
        /// JPEG bytes of the view's picture, turned by rotation degrees and scaled down to the size's bound;
        /// null when the view holds no picture.
        /// </summary>
        public byte[] Get_ImageByte_From_ImageView(ImageView image_view, string image_size, int rotation)
        {
            try
            {
                Bitmap bitmap = (image_view.Drawable as BitmapDrawable)?.Bitmap;
                if (bitmap == null)
                {
                    return null;
                }
                Matrix matrix = new Matrix();
                matrix.PostRotate(rotation);
                bitmap = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);

                int bound = (int)Enum.Parse<MyEnum.ImageSize>(image_size);
                if (Math.Max(bitmap.Width, bitmap.Height) > bound)
                {
                    double scale = (double)bound / Math.Max(bitmap.Width, bitmap.Height);
                    bitmap = Bitmap.CreateScaledBitmap(bitmap, (int)(bitmap.Width * scale), (int)(bitmap.Height * scale), true);
                }
                using (MemoryStream ms = new MemoryStream())
                {
                    bitmap.Compress(Bitmap.CompressFormat.Jpeg, 90, ms);
                    return ms.ToArray();
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Shows the picture of the bytes; null or empty bytes clear the view.
        /// </summary>
        public void Set_Image_Byte_To_ImageView(byte[] image_byte, ImageView image_view)
        {
            if (image_byte == null || image_byte.Length == 0)
            {
                Clear_ImageView(image_view);
                return;
            }
            image_view.SetImageBitmap(BitmapFactory.DecodeByteArray(image_byte, 0, image_byte.Length));
        }

        public void Set_Image_FromUrl_Async(string url, ImageViewAsync image_view)
        {
            ImageService.Instance.LoadUrl(url).Into(image_view);
        }

        /// <summary>
        /// Asks the phone's camera for a picture; it comes back to the activity's OnActivityResult under extra "data".
        /// </summary>
        public void Image_Take_From_Camera(Activity activity, ImageView image_view)
        {
            Intent intent = new Intent(MediaStore.ActionImageCapture);
            activity.StartActivityForResult(intent, 0);
        }

        public void Clear_ImageView(ImageView image_view)
        {
            image_view.SetImageBitmap(null);
        }
    }
}
