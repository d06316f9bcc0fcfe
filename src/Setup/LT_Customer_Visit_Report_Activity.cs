/*
 * Declares the Customer Visit Report activity, which adds no members.
 */
using Android.App;

namespace ERP
{
    [Activity(Label = "Customer Visit Report")]
    public class LT_Customer_Visit_Report_Activity : Activity
    {
    }
}
