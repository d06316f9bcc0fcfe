/*
 * Declares an activity titled Visit Image Setup with no members of its own.
 */
using Android.App;

namespace ERP
{
    [Activity(Label = "Visit Image Setup")]
    public class LT_Customer_Visit_Image_Need_Activity : Activity
    {
    }
}
