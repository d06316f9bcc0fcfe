/*
 * A code and name pair; _Yes holds "True" or "False".
 */
namespace BO
{
    public class Master_BO
    {
        public string _Code { get; set; }
        public string _Name { get; set; }
        public string _Yes { get; set; }
    }
}
