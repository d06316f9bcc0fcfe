/*
 * An activity titled Customer Non Visit; it overrides no Activity member.
 */
using Android.App;

namespace ERP
{
    [Activity(Label = "Customer Non Visit")]
    public class LT_Customer_Non_Visit_Activity : Activity
    {
    }
}
