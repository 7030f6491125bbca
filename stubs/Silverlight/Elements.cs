// Stand-in for Silverlight's elements: they hold what the application gives them and draw nothing.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace System.Windows
{
    public class DependencyProperty { }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new();
        /// <summary>
        /// A property that was never set gives null in this stub, unlike Silverlight, which gives
        /// the property's default value, such as 0 for Canvas.Left; the host's Write uses the null
        /// to skip elements that have no Canvas position.
        /// </summary>
        public object GetValue(DependencyProperty dp) => values.GetValueOrDefault(dp);
        public void SetValue(DependencyProperty dp, object value) => values[dp] = value;
    }

    public class UIElement : DependencyObject
    {
        public Transform RenderTransform { get; set; }
        public Point RenderTransformOrigin { get; set; }
        public event MouseEventHandler MouseEnter;
        public event MouseEventHandler MouseLeave;

        // The host's part: the elements right below this one, and the pointer entering, leaving or
        // clicking this one.
        public virtual IEnumerable<UIElement> Parts => Enumerable.Empty<UIElement>();
        public void RaiseMouseEnter() => MouseEnter?.Invoke(this, new MouseEventArgs());
        public void RaiseMouseLeave() => MouseLeave?.Invoke(this, new MouseEventArgs());
        public virtual void RaiseClick() { }
    }

    public class FrameworkElement : UIElement
    {
        public static readonly DependencyProperty NameProperty = new();
        internal readonly Dictionary<string, DependencyObject> names = new();
        /// <summary>
        /// Name can only be read here, unlike Silverlight, where it also has a setter; this stub
        /// sets it only through NameProperty.
        /// </summary>
        public string Name => (string)GetValue(NameProperty);
        public VerticalAlignment VerticalAlignment { get; set; }
        public Thickness Margin { get; set; }

        // The names the XAML gave first, then this element and those below it.
        public object FindName(string name) => names.TryGetValue(name, out DependencyObject named) ? named
            : Name == name ? this : Parts.Select(part => (part as FrameworkElement)?.FindName(name)).FirstOrDefault(found => found != null);
    }

    public struct Thickness
    {
        public double Left, Top, Right, Bottom;
    }

    public record struct Point(double X, double Y);
    public enum VerticalAlignment { Top, Bottom }
    public enum FontWeight { Normal, Bold }

    public static class FontWeights
    {
        public static FontWeight Normal => FontWeight.Normal;
        public static FontWeight Bold => FontWeight.Bold;
    }
}

namespace System.Windows.Controls
{
    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new();
        public override IEnumerable<UIElement> Parts => Children;
    }

    public class Grid : Panel { }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = new();
        public static readonly DependencyProperty TopProperty = new();
    }

    public class Control : FrameworkElement
    {
        public FontWeight FontWeight { get; set; }
        public SolidColorBrush Foreground { get; set; }
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
        public override IEnumerable<UIElement> Parts => Content is UIElement part ? new[] { part } : base.Parts;
    }

    public class UserControl : Control
    {
        public UIElement Content { get; set; }
        public override IEnumerable<UIElement> Parts => Content == null ? base.Parts : new[] { Content };
    }

    public class HyperlinkButton : ContentControl
    {
        public Uri NavigateUri { get; set; }
        public string TargetName { get; set; }
        public override void RaiseClick() => HtmlPage.Window.Navigate(NavigateUri, TargetName);
    }

    public class Image : FrameworkElement
    {
        public BitmapImage Source { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }
}

namespace System.Windows.Media
{
    public struct Color { }

    public static class Colors
    {
        public static Color Black => default;
    }

    public class SolidColorBrush
    {
        /// <summary>
        /// The color is dropped in this stub, unlike Silverlight, which keeps it in the brush's
        /// Color property.
        /// </summary>
        public SolidColorBrush(Color color) { }
    }

    public class Transform { }
    public class TransformGroup : Transform
    {
        public List<Transform> Children { get; } = new();
    }

    public class ScaleTransform : Transform { }
    public class RotateTransform : Transform { }
    public class TranslateTransform : Transform { }
    public class SkewTransform : Transform { }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage
    {
        public BitmapImage(Uri uriSource) => UriSource = uriSource;
        public Uri UriSource { get; }
    }
}

namespace System.Windows.Media.Animation
{
    /// <summary>
    /// Silverlight's ClockState also has Filling, which this stub never reports.
    /// </summary>
    public enum ClockState { Active, Stopped }
    public class Timeline : DependencyObject { }
    public class PointAnimationUsingKeyFrames : Timeline { }
    public class DoubleAnimationUsingKeyFrames : Timeline { }

    // Begin and Stop change only the state: nothing is animated.
    public class Storyboard : Timeline
    {
        public static readonly DependencyProperty TargetNameProperty = new();
        private ClockState state = ClockState.Stopped;
        public List<Timeline> Children { get; } = new();
        public void Begin() => state = ClockState.Active;
        public void Stop() => state = ClockState.Stopped;
        public ClockState GetCurrentState() => state;
    }
}

namespace System.Windows.Input
{
    public class MouseEventArgs : EventArgs { }
    public delegate void MouseEventHandler(object sender, MouseEventArgs e);
}
