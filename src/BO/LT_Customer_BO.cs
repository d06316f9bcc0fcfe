/*
 * A customer record that travels as JSON to and from the web service, and between screens as the
 * "LT_Customer_BO" intent extra.
 */
namespace BO
{
    public class LT_Customer_BO
    {
        public string _cid { get; set; }
        /// <summary>
        /// Shown in brackets after _cnm in the customer search list.
        /// </summary>
        public string _ref { get; set; }
        public string _cc { get; set; }
        /// <summary>
        /// Carries the search text when posted to Get_Lt_Customer_Info_New.
        /// </summary>
        public string _cnm { get; set; }
        public string _cad { get; set; }
        public string _cem { get; set; }
        public string _cmo { get; set; }
        public string _pnm { get; set; }
        public string _pdg { get; set; }
        public string _pem { get; set; }
        public string _pmo { get; set; }
        public string _rem { get; set; }
        /// <summary>
        /// Coordinates are kept as strings, not numbers.
        /// </summary>
        public string _lat { get; set; }
        public string _lng { get; set; }
        public string _uid { get; set; }
        /// <summary>
        /// Set to "1" by the customer search.
        /// </summary>
        public string _op { get; set; }
        public string _lid { get; set; }
        public string _oid { get; set; }
        public string _st { get; set; }
        public string _st_a { get; set; }
        public string _ctype { get; set; }
        public string _img_client_photo { get; set; }
        public string _img_shop_photo { get; set; }
        public byte[] _byte_client_photo { get; set; }
        public byte[] _byte_shop_photo { get; set; }
        public string _full_address { get; set; }
        public string _data_mode { get; set; }
    }
}
