/*
 * Colours Android views and the status bar from the stored theme; each setter passes one colour
 * string to Apply_Color.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using BusinessObject;

namespace ERP
{
    /// <summary>
    /// Applies the colours of the theme stored in the local database. A colour the theme lacks leaves the view as it is.
    /// </summary>
    public class MyTheme
    {
        /// <summary>
        /// Read once when the MyTheme is created, so an instance keeps the theme as it was at that
        /// moment.
        /// </summary>
        private Theme_BO _theme = new DataBase().Theme_BO_Select();

        public void Set_Top_Window_Color(Activity activity)
        {
            // Changes the status bar colour of the activity's window.
            Apply_Color(activity.Window.SetStatusBarColor, _theme._top_window_color);
        }

        public void Set_CardView_Menu_Color(CardView card_view)
        {
            Apply_Color(card_view.SetCardBackgroundColor, _theme._menu_card_color);
        }

        public void Set_Menu_Font_Color(TextView text_view)
        {
            Apply_Color(text_view.SetTextColor, _theme._menu_font_color);
        }

        public void Set_Background_Color(View view)
        {
            Apply_Color(view.SetBackgroundColor, _theme._background_color);
        }

        public void Set_Actionbar_Background_Color(View view)
        {
            Apply_Color(view.SetBackgroundColor, _theme._actionbar_color);
        }

        private void Apply_Color(Action<Color> set_color, string color)
        {
            try
            {
                // Color.ParseColor accepts forms such as "#336699" or "#FF336699". A malformed
                // string throws, and the catch leaves the view as it was.
                set_color(Color.ParseColor(color));
            }
            catch (Exception ex)
            {
            }
        }
    }
}
