// Stand-in for the DevExpress WPF chart control (DevExpress.Xpf.Charts): the chart with its diagrams, axes, axis
// labels, series and legend, as plain WPF elements that hold the values set or bound on them and draw nothing of
// their own.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;

namespace DevExpress.Xpf.Charts
{
	[ContentProperty("Diagram")]
	public class ChartControl : Control
	{
		public static readonly DependencyProperty DiagramProperty = DependencyProperty.Register("Diagram", typeof(Diagram), typeof(ChartControl));
		public static readonly DependencyProperty LegendProperty = DependencyProperty.Register("Legend", typeof(Legend), typeof(ChartControl));

		public Diagram Diagram { get { return (Diagram)GetValue(DiagramProperty); } set { SetValue(DiagramProperty, value); } }
		public Legend Legend { get { return (Legend)GetValue(LegendProperty); } set { SetValue(LegendProperty, value); } }
	}

	public abstract class ChartElement : FrameworkElement
	{
	}

	public class Legend : ChartElement
	{
	}

	public abstract class Diagram : ChartElement
	{
	}

	/// <summary>
	/// Line and bar charts: one series made from SeriesItemTemplate for each item of SeriesItemsSource.
	/// </summary>
	public class XYDiagram2D : Diagram
	{
		public static readonly DependencyProperty AxisXProperty = DependencyProperty.Register("AxisX", typeof(AxisX2D), typeof(XYDiagram2D));
		public static readonly DependencyProperty AxisYProperty = DependencyProperty.Register("AxisY", typeof(AxisY2D), typeof(XYDiagram2D));
		/// <summary>
		/// In this stub, setting SeriesItemsSource and SeriesItemTemplate creates no series: both
		/// values are only stored. DevExpress instead builds one series from the template for each
		/// item of the source.
		/// </summary>
		public static readonly DependencyProperty SeriesItemsSourceProperty = DependencyProperty.Register("SeriesItemsSource", typeof(IEnumerable), typeof(XYDiagram2D));
		public static readonly DependencyProperty SeriesItemTemplateProperty = DependencyProperty.Register("SeriesItemTemplate", typeof(DataTemplate), typeof(XYDiagram2D));

		public AxisX2D AxisX { get { return (AxisX2D)GetValue(AxisXProperty); } set { SetValue(AxisXProperty, value); } }
		public AxisY2D AxisY { get { return (AxisY2D)GetValue(AxisYProperty); } set { SetValue(AxisYProperty, value); } }
		public IEnumerable SeriesItemsSource { get { return (IEnumerable)GetValue(SeriesItemsSourceProperty); } set { SetValue(SeriesItemsSourceProperty, value); } }
		public DataTemplate SeriesItemTemplate { get { return (DataTemplate)GetValue(SeriesItemTemplateProperty); } set { SetValue(SeriesItemTemplateProperty, value); } }
	}

	/// <summary>
	/// Pie charts: the series listed in it, with no axes.
	/// </summary>
	[ContentProperty("Series")]
	public class SimpleDiagram2D : Diagram
	{
		public SimpleDiagram2D()
		{
			Series = new Collection<Series>();
		}

		/// <summary>
		/// Series put in this plain collection do not become logical children of the diagram, so
		/// they inherit no DataContext from it. DevExpress keeps a diagram's series in the chart's
		/// element tree.
		/// </summary>
		public Collection<Series> Series { get; private set; }
	}

	public abstract class Axis2D : ChartElement
	{
		public static readonly DependencyProperty BrushProperty = DependencyProperty.Register("Brush", typeof(Brush), typeof(Axis2D));
		public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(AxisLabel), typeof(Axis2D));
		public static readonly DependencyProperty GridLinesVisibleProperty = DependencyProperty.Register("GridLinesVisible", typeof(bool), typeof(Axis2D));

		public Brush Brush { get { return (Brush)GetValue(BrushProperty); } set { SetValue(BrushProperty, value); } }
		public AxisLabel Label { get { return (AxisLabel)GetValue(LabelProperty); } set { SetValue(LabelProperty, value); } }
		public bool GridLinesVisible { get { return (bool)GetValue(GridLinesVisibleProperty); } set { SetValue(GridLinesVisibleProperty, value); } }
	}

	public class AxisX2D : Axis2D
	{
		public static readonly DependencyProperty DateTimeScaleOptionsProperty = DependencyProperty.Register("DateTimeScaleOptions", typeof(ManualDateTimeScaleOptions), typeof(AxisX2D));
		public static readonly DependencyProperty WholeRangeProperty = DependencyProperty.Register("WholeRange", typeof(Range), typeof(AxisX2D));

		public ManualDateTimeScaleOptions DateTimeScaleOptions { get { return (ManualDateTimeScaleOptions)GetValue(DateTimeScaleOptionsProperty); } set { SetValue(DateTimeScaleOptionsProperty, value); } }
		public Range WholeRange { get { return (Range)GetValue(WholeRangeProperty); } set { SetValue(WholeRangeProperty, value); } }
	}

	public class AxisY2D : Axis2D
	{
	}

	/// <summary>
	/// TextPattern formats each label: {A} stands for the argument, e.g. "{A:d}".
	/// </summary>
	public class AxisLabel : ChartElement
	{
		public static readonly DependencyProperty TextPatternProperty = DependencyProperty.Register("TextPattern", typeof(string), typeof(AxisLabel));
		public static readonly DependencyProperty ForegroundProperty = TextElement.ForegroundProperty.AddOwner(typeof(AxisLabel));

		public string TextPattern { get { return (string)GetValue(TextPatternProperty); } set { SetValue(TextPatternProperty, value); } }
		public Brush Foreground { get { return (Brush)GetValue(ForegroundProperty); } set { SetValue(ForegroundProperty, value); } }
	}

	/// <summary>
	/// The points of a series are the items of DataSource: ArgumentDataMember and ValueDataMember name the
	/// item properties that give each point's argument and value.
	/// </summary>
	public abstract class Series : ChartElement
	{
		public static readonly DependencyProperty DisplayNameProperty = DependencyProperty.Register("DisplayName", typeof(string), typeof(Series));
		/// <summary>
		/// In this stub, DataSource, ArgumentDataMember and ValueDataMember are only held and
		/// produce no points, whereas DevExpress reads the named members of each item to build the
		/// series points.
		/// </summary>
		public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(object), typeof(Series));
		public static readonly DependencyProperty ArgumentDataMemberProperty = DependencyProperty.Register("ArgumentDataMember", typeof(string), typeof(Series));
		public static readonly DependencyProperty ValueDataMemberProperty = DependencyProperty.Register("ValueDataMember", typeof(string), typeof(Series));

		public string DisplayName { get { return (string)GetValue(DisplayNameProperty); } set { SetValue(DisplayNameProperty, value); } }
		public object DataSource { get { return GetValue(DataSourceProperty); } set { SetValue(DataSourceProperty, value); } }
		public string ArgumentDataMember { get { return (string)GetValue(ArgumentDataMemberProperty); } set { SetValue(ArgumentDataMemberProperty, value); } }
		public string ValueDataMember { get { return (string)GetValue(ValueDataMemberProperty); } set { SetValue(ValueDataMemberProperty, value); } }
	}

	public class LineSeries2D : Series
	{
	}

	public class BarSideBySideSeries2D : Series
	{
	}

	public class BarStackedSeries2D : Series
	{
	}

	public class PieSeries2D : Series
	{
	}
}
