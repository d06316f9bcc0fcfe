// Stand-in for Android.Graphics and Android.Graphics.Drawables of the Android platform (not their code);
// the pixels are real, through SkiaSharp.
using System;
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public class Bitmap
    {
        internal readonly SKBitmap _sk;
        internal Bitmap(SKBitmap sk) { _sk = sk; }

        public int Width => _sk.Width;
        public int Height => _sk.Height;

        public enum CompressFormat { Jpeg }

        /// <summary>
        /// The format argument is ignored and the picture is always encoded as JPEG, and the result
        /// is always true, where Android returns false when compressing fails.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using var data = _sk.Encode(SKEncodedImageFormat.Jpeg, quality);
            data.SaveTo(stream);
            return true;
        }

        /// <summary>The part x, y, width, height of source, drawn through the matrix onto a bitmap that just holds it.</summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            // The filter flag is ignored here: linear sampling is always used.
            var matrix = m?._m ?? SKMatrix.Identity;
            var bounds = matrix.MapRect(new SKRect(0, 0, width, height));
            var result = new SKBitmap((int)Math.Round(bounds.Width), (int)Math.Round(bounds.Height));
            using (var canvas = new SKCanvas(result))
            {
                canvas.Translate(-bounds.Left, -bounds.Top);
                canvas.Concat(in matrix);
                using var image = SKImage.FromBitmap(source._sk);
                canvas.DrawImage(image, new SKRect(x, y, x + width, y + height), new SKRect(0, 0, width, height), new SKSamplingOptions(SKFilterMode.Linear));
            }
            return new Bitmap(result);
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            // Linear sampling is always used here, even when filter is false, where Android then
            // scales without filtering.
            return new Bitmap(src._sk.Resize(new SKImageInfo(dstWidth, dstHeight), new SKSamplingOptions(SKFilterMode.Linear)));
        }
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            var sk = SKBitmap.Decode(new ReadOnlySpan<byte>(data, offset, length));
            return sk == null ? null : new Bitmap(sk);
        }

        public static Bitmap DecodeFile(string pathName)
        {
            var bytes = File.ReadAllBytes(pathName);
            return DecodeByteArray(bytes, 0, bytes.Length);
        }
    }

    public class Matrix
    {
        internal SKMatrix _m = SKMatrix.Identity;
        public bool PostRotate(float degrees) { _m = _m.PostConcat(SKMatrix.CreateRotationDegrees(degrees)); return true; }
    }

    public struct Color
    {
        readonly uint _argb;
        Color(uint argb) { _argb = argb; }

        /// <summary>#RRGGBB or #AARRGGBB.</summary>
        public static Color ParseColor(string colorString)
        {
            // Only hex forms parse here; a colour name such as "red", which Android accepts,
            // throws.
            uint v = Convert.ToUInt32(colorString.TrimStart('#'), 16);
            return new Color(colorString.Length == 7 ? v | 0xFF000000 : v);
        }

        public override string ToString() { return "#" + _argb.ToString("X8"); }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable { }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
    }
}
