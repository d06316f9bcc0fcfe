/*
 * An activity labelled Customer Search By Distance that overrides nothing.
 */
using Android.App;

namespace ERP
{
    [Activity(Label = "Customer Search By Distance")]
    public class LT_Customer_Search_Distance_View_Activity : Activity
    {
    }
}
