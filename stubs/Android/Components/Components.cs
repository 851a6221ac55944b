// Stand-ins for the Xamarin components the app uses: LegacyBar's activity base, RangeSlider's
// two-thumb slider and the Alliance calendar view. Each keeps the state and raises the events the
// app uses; nothing is drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Widget;

namespace LegacyBar.Library.BarBase
{
    /// <summary>LegacyBar's activity base: an Activity whose action bar the app fills.</summary>
    public class LegacyBarActivity : Android.App.Activity
    {
    }
}

namespace RangeSlider
{
    /// <summary>A slider with a left (minimum) and a right (maximum) thumb.</summary>
    public class RangeSliderView : LinearLayout
    {
        public RangeSliderView(Context context) : base(context) { }
        public event Action<float> LeftValueChanged;
        public event Action<float> RightValueChanged;
        public float LeftValue { get; private set; }
        public float RightValue { get; private set; } = float.MaxValue;

        /// <summary>What moving the thumbs does: each moved thumb raises its event.</summary>
        public void Slide(float left, float right)
        {
            if (left != LeftValue) { LeftValue = left; LeftValueChanged?.Invoke(left); }
            if (right != RightValue) { RightValue = right; RightValueChanged?.Invoke(right); }
        }
    }
}

namespace com.alliance.calendar
{
    public class CustomCalendarData
    {
        public DateTime Date { get; set; }
        public string Text { get; set; }
    }

    public class CalendarDateSelectionEventArgs : EventArgs
    {
        public CalendarDateSelectionEventArgs(DateTime selectedDate) { SelectedDate = selectedDate; }
        public DateTime SelectedDate { get; private set; }
    }

    /// <summary>A month calendar; choosing a day raises OnCalendarSelectedDate.</summary>
    public class CustomCalendar : LinearLayout
    {
        public CustomCalendar(Context context) : base(context) { }
        public string NextButtonText { get; set; }
        public string PreviousButtonText { get; set; }
        public DateTime ShowFromDate { get; set; }
        public List<CustomCalendarData> CustomDataAdapter { get; set; }
        public event EventHandler<CalendarDateSelectionEventArgs> OnCalendarSelectedDate;

        public void SelectDate(DateTime date)
        {
            OnCalendarSelectedDate?.Invoke(this, new CalendarDateSelectionEventArgs(date));
        }
    }
}
