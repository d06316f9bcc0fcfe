/*
 * Opens the visit-setup menu and checks that its status bar, cards, text and layout background
 * take colours from the stored theme, and that a user image is shown. It then clicks each card in
 * turn, checks that the expected screen opens, goes back, and checks that the same menu instance
 * is current again.
 */
using System;
using Android;
using Android.Widget;
using AndroidX.CardView.Widget;
using Xunit;

namespace ERP.Tests
{
    public class Visit_Setup_Menu_Tests : Phone_Test
    {
        [Fact]
        public void Menu_takes_the_stored_theme_and_each_card_opens_its_screen()
        {
            var menu = Start(typeof(LT_MainMenu_Sub_Visit_Setup_Activity));
            Assert.Equal("#FF1A237E", menu.Window.StatusBarColor.ToString());
            Assert.Equal("#FF3949AB", Screen_View<CardView>("cv_distance_setup").BackgroundColor.ToString());
            Assert.Equal("#FFFFFFFF", Screen_View<TextView>("txt_cust_view").TextColor.ToString());
            Assert.Equal("#FFE8EAF6", Screen_View<LinearLayout>("llout_setup").BackgroundColor.ToString());
            Assert.NotNull(Picture("user_image"));

            // Pairs each card id with the screen type its click must open; the loop checks all
            // six.
            var cards = new (string, Type)[]
            {
                ("cv_sales_location", typeof(OR_Sales_Location_Setup_Activity)), ("cv_cust_view", typeof(LT_Customer_View_Setup_Activity)),
                ("cv_image_setup", typeof(LT_Customer_Image_Need_Activity)), ("cv_visit_image", typeof(LT_Customer_Visit_Image_Need_Activity)),
                ("cv_customer_type", typeof(LT_Customer_Type_Setup_Activity)), ("cv_distance_setup", typeof(LT_Customer_VisitDistance_Setup_Activity)),
            };
            foreach (var (card, screen) in cards)
            {
                Click(card);
                Assert.IsType(screen, Phone.Current);
                Back();
                // Assert.Same shows that Back returns to the existing menu and does not start a
                // new one, so the next card is clicked on the same screen.
                Assert.Same(menu, Phone.Current);
            }
        }
    }
}
