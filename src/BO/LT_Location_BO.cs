/*
 * A position with its address; the coordinates are invariant-culture strings, with "0" meaning no
 * fix.
 */
namespace BO
{
    public class LT_Location_BO
    {
        public string _latitude { get; set; }
        public string _longitude { get; set; }
        public string _remark { get; set; }
        public string _full_address { get; set; }
        public string _user_id { get; set; }
        public int _Proc_Option { get; set; }
        public string _data_mode { get; set; }
    }
}
