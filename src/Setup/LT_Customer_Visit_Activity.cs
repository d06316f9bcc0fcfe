/*
 * An activity titled Customer Visit that defines no members.
 */
using Android.App;

namespace ERP
{
    [Activity(Label = "Customer Visit")]
    public class LT_Customer_Visit_Activity : Activity
    {
    }
}
