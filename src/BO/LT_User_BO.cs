namespace BO
{
    /// <summary>
    /// A user posted to Get_Web_Menu_Permission; the map screen titles its marker with _nm.
    /// </summary>
    public class LT_User_BO
    {
        public string _nm { get; set; }
        public string _cc { get; set; }
        public string _id { get; set; }
        public string _loc { get; set; }
        public string _dept { get; set; }
        public int _op { get; set; }
    }
}
