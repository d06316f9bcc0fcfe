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
        private Theme_BO _theme = new DataBase().Theme_BO_Select();

        public void Set_Top_Window_Color(Activity activity)
        {
            try
            {
                activity.Window.SetStatusBarColor(Color.ParseColor(_theme._top_window_color));
            }
            catch (Exception ex)
            {
            }
        }

        public void Set_CardView_Menu_Color(CardView card_view)
        {
            try
            {
                card_view.SetCardBackgroundColor(Color.ParseColor(_theme._menu_card_color));
            }
            catch (Exception ex)
            {
            }
        }

        public void Set_Menu_Font_Color(TextView text_view)
        {
            try
            {
                text_view.SetTextColor(Color.ParseColor(_theme._menu_font_color));
            }
            catch (Exception ex)
            {
            }
        }

        public void Set_Background_Color(View view)
        {
            try
            {
                view.SetBackgroundColor(Color.ParseColor(_theme._background_color));
            }
            catch (Exception ex)
            {
            }
        }

        public void Set_Actionbar_Background_Color(View view)
        {
            try
            {
                view.SetBackgroundColor(Color.ParseColor(_theme._actionbar_color));
            }
            catch (Exception ex)
            {
            }
        }
    }
}
