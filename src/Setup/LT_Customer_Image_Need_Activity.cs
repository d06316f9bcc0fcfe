/*
 * Declares an activity titled Customer Image Setup that adds nothing to Activity.
 */
using Android.App;

namespace ERP
{
    [Activity(Label = "Customer Image Setup")]
    public class LT_Customer_Image_Need_Activity : Activity
    {
    }
}
