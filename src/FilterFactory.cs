/*
 * Creates each filter control and places it relative to the filter placed before it. Every Create
 * method builds the control with the caller's change notifier and then sets its Location through
 * CalcControlPosition. None of them adds the control to a parent, so the caller must do that.
 */
using System.Drawing;

namespace vGateReportViewer
{
    public class FilterFactory
    {
        /// <summary>
        /// Horizontal and vertical spacing in pixels. Both fields are public and static, so
        /// changing them affects every later placement.
        /// </summary>
        public static int X_GAP = 5;
        public static int Y_GAP = 1;
        /// <summary>
        /// Without align_left, the control goes to the right on the same row: a previous location
        /// of (0,5) and width 330 give (335,5). With align_left on the first row (Y of 0), X is
        /// kept and Y becomes 5, so (0,0) gives (0,5). On later rows the control steps back one
        /// column and down one row: (340,35) with size 330x30 gives X = 340-5-330 = 5 and Y =
        /// 35+30+1 = 66.
        /// </summary>
        public static Point CalcControlPosition(Point previous_filter_location, Size previous_filter_size, bool align_left)
        {
            int yGap;
            Point point = previous_filter_location;

            if (align_left)
            {
                if (point.Y > 0)
                    point.X = previous_filter_location.X - X_GAP - previous_filter_size.Width;
                else
                    point.X = previous_filter_location.X;

                if (point.Y > 0)
                    yGap = previous_filter_size.Height + Y_GAP;
                else
                    yGap = 5;

                point.Y += yGap;
            }
            else
            {
                point.X = previous_filter_size.Width + previous_filter_location.X + X_GAP;
            }

            return point;
        }

        public static BoolFilter CreateBoolFilter(FiltersChangedNotifier.Changed change_notifier, Point previous_filter_location, bool align_left)
        {
            BoolFilter item = new BoolFilter(change_notifier);
            // The new control's own Size is passed as the previous filter's size, so spacing is
            // based on the size of the control being placed.
            item.Location = CalcControlPosition(previous_filter_location, item.Size, align_left);

            return item;
        }

        public static ComboFilter CreateComboFilter(FiltersChangedNotifier.Changed change_notifier, Point previous_filter_location, bool align_left)
        {
            ComboFilter item = new ComboFilter(change_notifier);
            item.Location = CalcControlPosition(previous_filter_location, item.Size, align_left);

            return item;
        }

        public static ComboMValueFilter CreateMultiComboFilter(FiltersChangedNotifier.Changed change_notifier, Point previous_filter_location, bool align_left)
        {
            ComboMValueFilter item = new ComboMValueFilter(change_notifier);
            item.Location = CalcControlPosition(previous_filter_location, item.Size, align_left);

            return item;
        }

        public static DateFilter CreateDateFilter(FiltersChangedNotifier.Changed change_notifier, Point previous_filter_location, bool align_left)
        {
            DateFilter item = new DateFilter(change_notifier);
            item.Location = CalcControlPosition(previous_filter_location, item.Size, align_left);

            return item;
        }

        public static TimeFilter CreateTimeFilter(FiltersChangedNotifier.Changed change_notifier, Point previous_filter_location, bool align_left)
        {
            TimeFilter item = new TimeFilter(change_notifier);
            item.Location = CalcControlPosition(previous_filter_location, item.Size, align_left);

            return item;
        }

        public static IntFilter CreateIntegerFilter(FiltersChangedNotifier.Changed change_notifier, Point previous_filter_location, bool align_left)
        {
            IntFilter item = new IntFilter(change_notifier);
            item.Location = CalcControlPosition(previous_filter_location, item.Size, align_left);

            return item;
        }
    }
}
