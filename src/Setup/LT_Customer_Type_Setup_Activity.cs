/*
 * Declares the Customer Type Setup activity; it adds no members to Activity.
 */
using Android.App;

namespace ERP
{
    [Activity(Label = "Customer Type Setup")]
    public class LT_Customer_Type_Setup_Activity : Activity
    {
    }
}
