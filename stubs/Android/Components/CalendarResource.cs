// Stand-in for the resource ids of the Alliance calendar component: the app's Resource.UpdateIdValues hands them the app's values.
namespace com.alliance.calendar
{
    /// <summary>
    /// Every id here is 0 until the app's Resource.UpdateIdValues runs, unlike the component's
    /// generated class, whose fields start with the component's own ids.
    /// </summary>
    public class Resource
    {
        public class Animation
        {
            public static int cal_fade_in;
            public static int cal_slide_down;
            public static int cal_slide_up;
        }
        public class Attribute
        {
            public static int calendar_background;
            public static int calendar_cellbackground;
            public static int calendar_highlight_cellbackground;
            public static int calendar_next_text;
            public static int calendar_nextbutton_background;
            public static int calendar_prev_text;
            public static int calendar_prevbutton_background;
            public static int calendar_separator;
            public static int calendar_shownextmonthsfromcurrentmonth;
            public static int calendar_showonlycurrentmonth;
            public static int calendar_showprevmonthsfromcurrentmonth;
            public static int calendar_weekstartswith;
        }
        public class Color
        {
            public static int black;
            public static int daycell_default_bottom;
            public static int daycell_default_middle;
            public static int daycell_default_top;
            public static int daycell_dim_bottom;
            public static int daycell_dim_middle;
            public static int daycell_dim_top;
            public static int daycell_highlight_bottom;
            public static int daycell_highlight_middle;
            public static int daycell_highlight_top;
            public static int daycell_selected_bottom;
            public static int daycell_selected_middle;
            public static int daycell_selected_top;
            public static int daynamecell_default_bottom;
            public static int daynamecell_default_middle;
            public static int daynamecell_default_top;
            public static int white;
        }
        public class Drawable
        {
            public static int daynamecell_drawable;
            public static int default_cell_selector;
            public static int default_dim_selector;
            public static int default_highlight_selector;
        }
        public class Id
        {
            public static int Alliance_Calendar_Gridview_Days;
            public static int Alliance_Calendar_GridviewdayNames;
            public static int Alliance_Calendar_Num_Day;
            public static int Alliance_Calendar_btnNext;
            public static int Alliance_Calendar_btnPrev;
            public static int Alliance_Calendar_txtYearMonth;
            public static int monday;
            public static int sunday;
        }
        public class Layout
        {
            public static int Alliance_Calendar_Main;
            public static int day_gridcell;
        }
        public class String
        {
            public static int ApplicationName;
            public static int Hello;
        }
        public class Style
        {
            public static int calendar_default_cell_text;
            public static int calendar_default_highlight_text;
            public static int calendar_default_weekend_text;
        }
        public class Styleable
        {
            /// <summary>
            /// This array stays null until UpdateIdValues sets it, unlike the generated class,
            /// which initialises it with the attribute ids.
            /// </summary>
            public static int[] calendarthis;
            public static int calendarthis_calendar_background;
            public static int calendarthis_calendar_cellbackground;
            public static int calendarthis_calendar_highlight_cellbackground;
            public static int calendarthis_calendar_next_text;
            public static int calendarthis_calendar_nextbutton_background;
            public static int calendarthis_calendar_prev_text;
            public static int calendarthis_calendar_prevbutton_background;
            public static int calendarthis_calendar_separator;
            public static int calendarthis_calendar_shownextmonthsfromcurrentmonth;
            public static int calendarthis_calendar_showonlycurrentmonth;
            public static int calendarthis_calendar_showprevmonthsfromcurrentmonth;
            public static int calendarthis_calendar_weekstartswith;
        }
    }
}
