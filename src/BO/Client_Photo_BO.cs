/*
 * A photo upload record posted as JSON to Set_Customer_Photos or Set_SalesOrder_Photos, with the
 * image bytes in _img_byte.
 */
namespace BO
{
    public class Client_Photo_BO
    {
        public string _cid { get; set; }
        public string _image_id { get; set; }
        public string _image_file_nm { get; set; }
        public string _photo_yesno { get; set; }
        public string _op { get; set; }
        public byte[] _img_byte { get; set; }
        public string _user_id { get; set; }
        public string _cc { get; set; }
    }
}
