// Stand-in for the resource ids of the LegacyBar component: the app's Resource.UpdateIdValues hands them the app's values.
namespace LegacyBar.Library
{
    /// <summary>
    /// Every id here is 0 until the app's Resource.UpdateIdValues runs, unlike LegacyBar's
    /// generated class, whose fields start with LegacyBar's own ids.
    /// </summary>
    public class Resource
    {
        public class Attribute
        {
            public static int background;
            public static int background_item;
            public static int home_logo;
            public static int is_bottom;
            public static int light_icons;
            public static int separator;
            public static int theme;
            public static int title;
            public static int title_color;
        }
        public class Color
        {
            public static int Red;
            public static int actionbar_accentcolor_black;
            public static int actionbar_accentcolor_blue;
            public static int actionbar_accentcolor_darkgray;
            public static int actionbar_accentcolor_lightgray;
            public static int actionbar_background_end;
            public static int actionbar_background_end_alt;
            public static int actionbar_background_item_pressed_end;
            public static int actionbar_background_item_pressed_end_alt;
            public static int actionbar_background_item_pressed_start;
            public static int actionbar_background_item_pressed_start_alt;
            public static int actionbar_background_start;
            public static int actionbar_background_start_alt;
            public static int actionbar_maincolor_black;
            public static int actionbar_maincolor_blue;
            public static int actionbar_maincolor_darkgray;
            public static int actionbar_maincolor_lightgray;
            public static int actionbar_pressedcolor_black;
            public static int actionbar_pressedcolor_blue;
            public static int actionbar_pressedcolor_darkgray;
            public static int actionbar_pressedcolor_lightgray;
            public static int actionbar_separator;
            public static int actionbar_separator_alt;
            public static int actionbar_separator_black;
            public static int actionbar_separator_blue;
            public static int actionbar_separator_darkgray;
            public static int actionbar_separator_lightgray;
            public static int actionbar_title;
            public static int actionbar_title_alt;
            public static int actionbar_title_black;
            public static int actionbar_title_blue;
            public static int actionbar_title_darkgray;
            public static int actionbar_title_lightgray;
            public static int black;
            public static int blue;
            public static int bottomactionbar_background_end;
            public static int bottomactionbar_background_item_pressed_end;
            public static int bottomactionbar_background_item_pressed_start;
            public static int bottomactionbar_background_start;
            public static int bottomactionbar_maincolor_black;
            public static int bottomactionbar_maincolor_blue;
            public static int bottomactionbar_maincolor_darkgray;
            public static int bottomactionbar_maincolor_lightgray;
            public static int bottomactionbar_pressedcolor_black;
            public static int bottomactionbar_pressedcolor_blue;
            public static int bottomactionbar_pressedcolor_darkgray;
            public static int bottomactionbar_pressedcolor_lightgray;
            public static int bottomactionbar_separator;
            public static int bottomactionbar_title;
            public static int green;
            public static int grey;
            public static int pager_black;
            public static int pager_blue;
            public static int pager_darkgray;
            public static int pager_lightgray;
            public static int red;
            public static int white;
            public static int yellow;
        }
        public class Dimension
        {
            public static int actionbar_accentheight;
            public static int actionbar_height;
            public static int actionbar_home_item_width;
            public static int actionbar_item_height;
            public static int actionbar_item_height_over;
            public static int actionbar_item_height_overflow;
            public static int actionbar_item_width;
        }
        public class Drawable
        {
            public static int actionbar_back_indicator;
            public static int actionbar_back_indicator_dark;
            public static int actionbar_background;
            public static int actionbar_background_alt;
            public static int actionbar_background_black;
            public static int actionbar_background_blue;
            public static int actionbar_background_darkgray;
            public static int actionbar_background_lightgray;
            public static int actionbar_btn;
            public static int actionbar_btn_alt;
            public static int actionbar_btn_black;
            public static int actionbar_btn_blue;
            public static int actionbar_btn_darkgray;
            public static int actionbar_btn_lightgray;
            public static int actionbar_btn_normal;
            public static int actionbar_btn_normal_alt;
            public static int actionbar_btn_pressed;
            public static int actionbar_btn_pressed_alt;
            public static int bottomactionbar_background;
            public static int bottomactionbar_background_black;
            public static int bottomactionbar_background_blue;
            public static int bottomactionbar_background_darkgray;
            public static int bottomactionbar_background_lightgray;
            public static int bottomactionbar_btn;
            public static int bottomactionbar_btn_black;
            public static int bottomactionbar_btn_blue;
            public static int bottomactionbar_btn_darkgray;
            public static int bottomactionbar_btn_lightgray;
            public static int bottomactionbar_btn_normal;
            public static int bottomactionbar_btn_pressed;
            public static int dropdown_btn_holo_dark;
            public static int dropdown_btn_holo_light;
            public static int dropdown_disabled_holo_dark;
            public static int dropdown_disabled_holo_light;
            public static int dropdown_focused_holo_dark;
            public static int dropdown_focused_holo_light;
            public static int dropdown_normal_holo_dark;
            public static int dropdown_normal_holo_light;
            public static int dropdown_pressed_holo_dark;
            public static int dropdown_pressed_holo_light;
            public static int ic_action_overflow;
            public static int ic_action_overflow_dark;
        }
        public class Id
        {
            public static int actionbar_actions;
            public static int actionbar_home;
            public static int actionbar_home_bg;
            public static int actionbar_home_btn;
            public static int actionbar_home_is_back;
            public static int actionbar_home_logo;
            public static int actionbar_item;
            public static int actionbar_progress;
            public static int actionbar_spinner;
            public static int actionbar_title;
            public static int actionbar_title_layout;
            public static int custom;
            public static int holo_black;
            public static int holo_blue;
            public static int holo_gray;
            public static int holo_light;
            public static int overflow_spinner;
            public static int screen;
        }
        public class Layout
        {
            public static int actionbar;
            public static int actionbar_item;
            public static int blankspinner;
            public static int overflowactionbar_item;
            public static int spinneritem;
        }
        public class String
        {
            public static int actionbar_activity_not_found;
        }
        public class Style
        {
            public static int actionbar;
            public static int actionbarhomeitem;
            public static int actionbarhomelogo;
            public static int actionbaritem;
            public static int actionbarprogressbar;
            public static int clearbutton;
        }
        public class Styleable
        {
            /// <summary>
            /// This array stays null until UpdateIdValues sets it, unlike the generated class,
            /// which initialises it with the attribute ids.
            /// </summary>
            public static int[] actionbar;
            public static int actionbar_background;
            public static int actionbar_background_item;
            public static int actionbar_home_logo;
            public static int actionbar_is_bottom;
            public static int actionbar_light_icons;
            public static int actionbar_separator;
            public static int actionbar_theme;
            public static int actionbar_title;
            public static int actionbar_title_color;
        }
    }
}
