/*
 * Declares the Visit Distance Setup activity; it defines no members of its own.
 */
using Android.App;

namespace ERP
{
    [Activity(Label = "Visit Distance Setup")]
    public class LT_Customer_VisitDistance_Setup_Activity : Activity
    {
    }
}
