/*
 * A service reply; a failed call yields _Result false with the exception message.
 */
namespace BO
{
    public class Result_BO
    {
        public bool _Result { get; set; }
        public string _Message { get; set; }
        public string _Ref_No { get; set; }
    }
}
