/*
 * An activity labelled Customer View Setup, with no members of its own.
 */
using Android.App;

namespace ERP
{
    [Activity(Label = "Customer View Setup")]
    public class LT_Customer_View_Setup_Activity : Activity
    {
    }
}
