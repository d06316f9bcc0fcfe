/*
 * The object that Set_Web_Menu_Permission posts as JSON, with its properties under these names.
 */
namespace BusinessObject
{
    public class User_Access_BO
    {
        public string _User_Id { get; set; }
        public string _c_code { get; set; }
        public int _op { get; set; }
        public string _xml_str { get; set; }
    }
}
