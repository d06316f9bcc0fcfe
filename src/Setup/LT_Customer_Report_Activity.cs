/*
 * Registers an activity labelled Customer Report, with no behaviour beyond Activity's.
 */
using Android.App;

namespace ERP
{
    [Activity(Label = "Customer Report")]
    public class LT_Customer_Report_Activity : Activity
    {
    }
}
