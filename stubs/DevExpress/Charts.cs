// Stand-in for DevExpress.Xpf.Charts (no registry serves DevExpress; a chart renderer is not rebuilt): keeps the
// diagram, axes, constant lines, series and points it is given, without drawing them.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace DevExpress.Xpf.Charts
{
    [ContentProperty("Diagram")]
    public class ChartControl : Control
    {
        /// <summary>
        /// A plain CLR property in this stub, so XAML can set the diagram but not bind it;
        /// DevExpress declares it as a dependency property.
        /// </summary>
        public XYDiagram2D Diagram { get; set; }
        public Collection<Title> Titles { get; } = new Collection<Title>();
    }

    public class Title : ContentControl { }

    [ContentProperty("Series")]
    public class XYDiagram2D : FrameworkContentElement
    {
        public AxisY2D AxisY { get; set; }
        public Collection<SecondaryAxisY2D> SecondaryAxesY { get; } = new Collection<SecondaryAxisY2D>();
        public Collection<Series> Series { get; } = new Collection<Series>();

        public static readonly DependencyProperty SeriesAxisYProperty =
            DependencyProperty.RegisterAttached("SeriesAxisY", typeof(AxisY2D), typeof(XYDiagram2D));
        public static AxisY2D GetSeriesAxisY(Series series) { return (AxisY2D)series.GetValue(SeriesAxisYProperty); }
        public static void SetSeriesAxisY(Series series, AxisY2D axis) { series.SetValue(SeriesAxisYProperty, axis); }
    }

    public class AxisY2D : FrameworkContentElement
    {
        public Range WholeRange { get; set; }
        public Collection<ConstantLine> ConstantLinesInFront { get; } = new Collection<ConstantLine>();
    }

    public class SecondaryAxisY2D : AxisY2D { }

    public class Range : FrameworkContentElement
    {
        public object MinValue { get; set; }
        public object MaxValue { get; set; }
    }

    public class ConstantLine : FrameworkContentElement
    {
        public object Value { get; set; }
        public Brush Brush { get; set; }
        public ConstantLineTitle Title { get; set; }
    }

    public class ConstantLineTitle : FrameworkContentElement
    {
        public object Content { get; set; }
    }

    public class SeriesPoint
    {
        public string Argument { get; set; }
        public double Value { get; set; }
    }

    public abstract class Series : FrameworkContentElement
    {
        public string DisplayName { get; set; }
        public Collection<SeriesPoint> Points { get; } = new Collection<SeriesPoint>();
    }

    public class LineSeries2D : Series
    {
        public bool MarkerVisible { get; set; }
    }

    public class SplineSeries2D : LineSeries2D { }

    public class BarSideBySideSeries2D : Series { }
}
