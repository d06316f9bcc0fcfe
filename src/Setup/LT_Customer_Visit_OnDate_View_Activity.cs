/*
 * An activity labelled Customer Visit On Date, overriding nothing from Activity.
 */
using Android.App;

namespace ERP
{
    [Activity(Label = "Customer Visit On Date")]
    public class LT_Customer_Visit_OnDate_View_Activity : Activity
    {
    }
}
