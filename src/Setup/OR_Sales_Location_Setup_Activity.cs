/*
 * An activity titled Sales Location Setup, with no members beyond Activity's.
 */
using Android.App;

namespace ERP
{
    [Activity(Label = "Sales Location Setup")]
    public class OR_Sales_Location_Setup_Activity : Activity
    {
    }
}
