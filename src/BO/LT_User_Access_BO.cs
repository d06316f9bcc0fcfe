/*
 * The logged-in user's locally stored row; customer searches copy its _uid and _cc.
 */
namespace BO
{
    public class LT_User_Access_BO
    {
        public string _uid { get; set; }
        public string _cc { get; set; }
        public string _isadmin { get; set; }
        public string _customer_image { get; set; }
        public byte[] _user_photo { get; set; }
    }
}
