/*
 * Declares a templated WPF control that holds chart settings as dependency properties. These cover
 * the chart type and texts, the measure unit for the time axis, the series source and the time
 * window. They also cover working days and hours, grid unit and spacing, and axis brushes. The
 * class has no drawing logic of its own. The static constructor points the default style key at
 * this type, so the visual tree comes from a template found by that key.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ManagedReports.Charts
{
    public class ChartControl : Control
    {
        /// <summary>
        /// ChartType stays ChartType.None until something sets it.
        /// </summary>
        public static readonly DependencyProperty ChartTypeProperty = DependencyProperty.Register(
            "ChartType", typeof (ChartType), typeof (ChartControl), new FrameworkPropertyMetadata(ChartType.None));

        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof (string), typeof (ChartControl), new FrameworkPropertyMetadata(string.Empty));

        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(
            "Description", typeof (string), typeof (ChartControl),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// This MeasureUnit defaults to Hour and is the same enum that MeasureUnitConverter and
        /// MeasureUnitToArgumentDisplayFormatConverter accept.
        /// </summary>
        public static readonly DependencyProperty MeasureUnitProperty = DependencyProperty.Register(
            "MeasureUnit", typeof (MeasureUnit), typeof (ChartControl), new FrameworkPropertyMetadata(MeasureUnit.Hour));

        /// <summary>
        /// The property is typed object, so a collection of any kind, or null, is accepted with no
        /// type check when set.
        /// </summary>
        public static readonly DependencyProperty SeriesItemsSourceProperty =
            DependencyProperty.Register("SeriesItemsSource", typeof (object), typeof (ChartControl),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// StartTime and EndTime are registered with RegisterAttached but also get instance
        /// wrappers below, so they can be set on this control or attached to other elements. Both
        /// default to DateTime.MinValue, so an unset window reads as MinValue to MinValue.
        /// </summary>
        public static readonly DependencyProperty StartTimeProperty =
            DependencyProperty.RegisterAttached("StartTime", typeof (DateTime), typeof (ChartControl),
                new UIPropertyMetadata(DateTime.MinValue));

        public static readonly DependencyProperty EndTimeProperty =
            DependencyProperty.RegisterAttached("EndTime", typeof (DateTime), typeof (ChartControl),
                new UIPropertyMetadata(DateTime.MinValue));

        /// <summary>
        /// WorkingDays and WorkingTime use the same names and types as the attached properties in
        /// WorkTimeRuleHelper, which reads a null of either as no working-day limit or no
        /// working-time limit.
        /// </summary>
        public static readonly DependencyProperty WorkingDaysProperty =
            DependencyProperty.RegisterAttached("WorkingDays", typeof (IEnumerable<DayOfWeek>), typeof (ChartControl),
                new UIPropertyMetadata(null));

        /// <summary>
        /// Item1 is the start and Item2 the end of the working time within a day;
        /// WorkTimeRuleHelper treats an end of 00:00 as the end of the day.
        /// </summary>
        public static readonly DependencyProperty WorkingTimeProperty =
            DependencyProperty.RegisterAttached("WorkingTime", typeof (Tuple<TimeSpan, TimeSpan>), typeof (ChartControl),
                new UIPropertyMetadata(null));

        /// <summary>
        /// GridMeasureUnit and GridSpacing together default to a grid step of one hour (Hour, 1),
        /// and are kept apart from MeasureUnit so the grid step can differ from the axis unit.
        /// </summary>
        public static readonly DependencyProperty GridMeasureUnitProperty =
            DependencyProperty.Register("GridMeasureUnit", typeof(MeasureUnit), typeof(ChartControl),
                new FrameworkPropertyMetadata(MeasureUnit.Hour));

        public static readonly DependencyProperty GridSpacingProperty =
            DependencyProperty.Register("GridSpacing", typeof (int), typeof (ChartControl),
                new FrameworkPropertyMetadata(1));

        /// <summary>
        /// The registered name string "AxisForground" must match the wrapper's name exactly for
        /// XAML and bindings to resolve it. Both axis brushes default to Brushes.White.
        /// </summary>
        public static readonly DependencyProperty AxisForgroundProperty =
            DependencyProperty.Register("AxisForground", typeof(System.Windows.Media.Brush), typeof(ChartControl),
                new FrameworkPropertyMetadata(System.Windows.Media.Brushes.White));

        public static readonly DependencyProperty AxisLabelForegroundProperty =
            DependencyProperty.Register("AxisLabelForeground", typeof(System.Windows.Media.Brush), typeof(ChartControl),
                new FrameworkPropertyMetadata(System.Windows.Media.Brushes.White));

        /// <summary>
        /// Each wrapper only calls GetValue or SetValue, because WPF bindings and XAML set values
        /// through the dependency property directly, so any logic added to a setter would be
        /// bypassed.
        /// </summary>
        public ChartType ChartType
        {
            get { return (ChartType) GetValue(ChartTypeProperty); }
            set { SetValue(ChartTypeProperty, value); }
        }

        public string Title
        {
            get { return (string) GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public string Description
        {
            get { return (string) GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        public MeasureUnit MeasureUnit
        {
            get { return (MeasureUnit) GetValue(MeasureUnitProperty); }
            set { SetValue(MeasureUnitProperty, value); }
        }

        public object SeriesItemsSource
        {
            get { return GetValue(SeriesItemsSourceProperty); }
            set { SetValue(SeriesItemsSourceProperty, value); }
        }

        public IEnumerable<DayOfWeek> WorkingDays
        {
            get { return (IEnumerable<DayOfWeek>) GetValue(WorkingDaysProperty); }
            set { SetValue(WorkingDaysProperty, value); }
        }

        public Tuple<TimeSpan, TimeSpan> WorkingTime
        {
            get { return (Tuple<TimeSpan, TimeSpan>) GetValue(WorkingTimeProperty); }
            set { SetValue(WorkingTimeProperty, value); }
        }

        public DateTime StartTime
        {
            get { return (DateTime) GetValue(StartTimeProperty); }
            set { SetValue(StartTimeProperty, value); }
        }

        public DateTime EndTime
        {
            get { return (DateTime) GetValue(EndTimeProperty); }
            set { SetValue(EndTimeProperty, value); }
        }

        public MeasureUnit GridMeasureUnit
        {
            get { return (MeasureUnit) GetValue(GridMeasureUnitProperty); }
            set { SetValue(GridMeasureUnitProperty, value); }
        }

        public int GridSpacing
        {
            get { return (int) GetValue(GridSpacingProperty); }
            set { SetValue(GridSpacingProperty, value); }
        }

        public System.Windows.Media.Brush AxisForground
        {
            get { return (System.Windows.Media.Brush)GetValue(AxisForgroundProperty); }
            set { SetValue(AxisForgroundProperty, value); }
        }

        public System.Windows.Media.Brush AxisLabelForeground
        {
            get { return (System.Windows.Media.Brush)GetValue(AxisLabelForegroundProperty); }
            set { SetValue(AxisLabelForegroundProperty, value); }
        }

        /// <summary>
        /// Overriding DefaultStyleKey makes WPF look up the theme style keyed by
        /// typeof(ChartControl); without it the control would take Control's default style and not
        /// pick up its own template.
        /// </summary>
        static ChartControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ChartControl), new FrameworkPropertyMetadata(typeof(ChartControl)));
        }
    }
}
