/*
 * Colour strings for MyTheme, each parsed by Color.ParseColor; a string that fails to parse
 * changes nothing.
 */
namespace BusinessObject
{
    public class Theme_BO
    {
        public string _top_window_color { get; set; }
        public string _menu_card_color { get; set; }
        public string _menu_font_color { get; set; }
        public string _background_color { get; set; }
        public string _actionbar_color { get; set; }
    }
}
