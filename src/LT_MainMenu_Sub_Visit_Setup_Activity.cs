/*
 * Shows a menu of card views, each opening another activity when tapped. OnCreate hides the action
 * bar, sets the layout, then runs FindViews, Customize_Theme_Apply and HandleEvents in that order,
 * because theming and event wiring both read the card fields that FindViews fills. Each of the six
 * cards wired in HandleEvents starts its own activity with no extras, and this menu stays below it
 * on the back stack. No state is shared between the handlers; each one only needs the activity as
 * its Intent context.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using BusinessObject;

namespace ERP
{
    /// <summary>
    /// ConfigurationChanges lists screen size and orientation, so Android hands a rotation to this
    /// activity instead of destroying and recreating it, and OnCreate does not run again when the
    /// device turns.
    /// </summary>
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class LT_MainMenu_Sub_Visit_Setup_Activity : Activity
    {
        /// <summary>
        /// The card fields stay null until FindViews looks them up by id; Customize_Theme_Apply
        /// then colours them and HandleEvents attaches their click handlers.
        /// </summary>
        private CardView cv_cust_view;
        private CardView cv_sales_location;
        private CardView cv_image_setup;
        private CardView cv_find_nearby;
        private CardView cv_visit_image;
        private CardView cv_customer_type;
        private CardView cv_distance_setup;

        LinearLayout lout_setup;

        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.ActionBar.Hide();

            base.OnCreate(savedInstanceState);
            // Create your application here
            SetContentView(Resource.Layout.ActivityLT_MainMenu_Sub_Visit_Setup);

            // HandleEvents has no try block, so if any of the six cards it wires is missing from
            // the layout, FindViewById leaves that field null and the subscription throws out of
            // OnCreate.
            FindViews();
            Customize_Theme_Apply();
            HandleEvents();

        }

        /// <summary>
        /// Reads the user's own record through LT_User_Own_Info_Select, shows the user image in the
        /// header, then binds each card field to the view with the matching id in the layout.
        /// </summary>
        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.user_image));

            cv_sales_location = FindViewById<CardView>(Resource.Id.cv_sales_location);
            cv_cust_view = FindViewById<CardView>(Resource.Id.cv_cust_view);
            cv_image_setup = FindViewById<CardView>(Resource.Id.cv_image_setup);
            cv_visit_image = FindViewById<CardView>(Resource.Id.cv_visit_image);
            cv_customer_type = FindViewById<CardView>(Resource.Id.cv_customer_type);
            cv_distance_setup = FindViewById<CardView>(Resource.Id.cv_distance_setup);


        }

        /// <summary>
        /// OnCreate calls Customize_Theme_Apply once FindViews has found the cards. Called before
        /// FindViews, the card fields would be null, and the empty catch would swallow the failure,
        /// which would leave the rest of the theming undone.
        /// </summary>
        public void Customize_Theme_Apply()
        {
            try
            {
                // The top window colour is set on the activity itself, while each call below
                // colours a single view.
                new MyTheme().Set_Top_Window_Color(this);
                new MyTheme().Set_CardView_Menu_Color(cv_sales_location);
                new MyTheme().Set_CardView_Menu_Color(cv_cust_view);
                new MyTheme().Set_CardView_Menu_Color(cv_image_setup);

                new MyTheme().Set_CardView_Menu_Color(cv_customer_type);
                new MyTheme().Set_CardView_Menu_Color(cv_visit_image);
                new MyTheme().Set_CardView_Menu_Color(cv_distance_setup);

                // The label text views are fetched inline rather than kept in fields, because
                // nothing else in the class uses them after theming.
                new MyTheme().Set_Menu_Font_Color(FindViewById<TextView>(Resource.Id.txt_cust_view));
                new MyTheme().Set_Menu_Font_Color(FindViewById<TextView>(Resource.Id.txt_customer_type));
                new MyTheme().Set_Menu_Font_Color(FindViewById<TextView>(Resource.Id.txt_image_setup));

                new MyTheme().Set_Menu_Font_Color(FindViewById<TextView>(Resource.Id.txt_cust_image));
                new MyTheme().Set_Menu_Font_Color(FindViewById<TextView>(Resource.Id.txt_visit_setup));
                new MyTheme().Set_Menu_Font_Color(FindViewById<TextView>(Resource.Id.txt_distance_setup));
                // The background colour goes on the llout_setup layout, which is also looked up
                // here rather than stored.
                new MyTheme().Set_Background_Color(FindViewById<LinearLayout>(Resource.Id.llout_setup));

            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// Attaches one handler per card, each opening a different activity; a card without a
        /// handler here does nothing when tapped.
        /// </summary>
        private void HandleEvents()
        {
            cv_sales_location.Click += cv_sales_location_Click;
            cv_cust_view.Click += cv_cust_view_Click;
            cv_image_setup.Click += cv_image_setup_Click;
            cv_visit_image.Click += cv_visit_image_Click;
            cv_customer_type.Click += cv_customer_type_Click;
            cv_distance_setup.Click += cv_distance_setup_Click;
        }
        private void cv_customer_entry_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_Customer_Entry_Activity));
            this.StartActivity(intent);
        }
        private void cv_customer_lock_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_Customer_Search_Activity));
            intent.PutExtra("option", 3);
            this.StartActivity(intent);
        }
        private void cv_customer_view_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_Customer_Search_Activity));
            intent.PutExtra("option", 2);
            this.StartActivity(intent);
        }
        private void cv_visit_entry_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_Customer_Visit_Activity));
            this.StartActivity(intent);
        }
        private void cv_non_visit_entry_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_Customer_Non_Visit_Activity));
            this.StartActivity(intent);
        }
        private void cv_visit_report_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_Customer_Visit_Report_Activity));
            intent.PutExtra("option", MyEnum.LT_Activity_Options.visit_report.ToString());
            this.StartActivity(intent);
        }

        /// <summary>
        /// Each wired handler builds an explicit Intent for one activity and starts it without
        /// finishing this one, so pressing Back returns to this menu.
        /// </summary>
        private void cv_sales_location_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(OR_Sales_Location_Setup_Activity));
            this.StartActivity(intent);
        }

        private void cv_cust_report_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_Customer_Report_Activity));
            this.StartActivity(intent);
        }
        private void cv_cust_view_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_Customer_View_Setup_Activity));
            this.StartActivity(intent);
        }
        private void cv_visit_image_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_Customer_Visit_Image_Need_Activity));
            this.StartActivity(intent);
        }
        private void cv_visit_feedback_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_Customer_Visit_OnDate_View_Activity));
            intent.PutExtra("option", 5);
            this.StartActivity(intent);
        }
        private void cv_image_setup_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_Customer_Image_Need_Activity));
            this.StartActivity(intent);
        }
        private void cv_find_nearby_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_Customer_Search_Distance_View_Activity));
            this.StartActivity(intent);
        }
        private void cv_customer_type_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_Customer_Type_Setup_Activity));
            this.StartActivity(intent);
        }
        private void cv_distance_setup_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_Customer_VisitDistance_Setup_Activity));
            this.StartActivity(intent);
        }
    }
}
