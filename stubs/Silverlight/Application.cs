// Stand-in for the Silverlight plug-in's application model, dispatcher, WebClient and bridge to the
// web page, whose Eval and Navigate are written to standard output.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        public Application() => Current = this;
        public static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }
        internal Uri Source { get; private set; }
        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        // The host's part: the application is loaded from source, and Startup waits on the dispatcher.
        public void Start(Uri source)
        {
            Source = source;
            Deployment.Current.Dispatcher.BeginInvoke(() => Startup?.Invoke(this, new StartupEventArgs()));
        }

        public void End() => Exit?.Invoke(this, EventArgs.Empty);

        internal bool Report(Exception exception)
        {
            var args = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
            UnhandledException?.Invoke(this, args);
            return args.Handled;
        }

        // Makes each x:Name'd element, registers it for FindName and adds it to the named element
        // around it, or to the component.
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString.Split(";component/")[1];
            XElement root = XDocument.Load(component.GetType().Assembly.GetManifestResourceStream(path)).Root;
            XName key = XName.Get("Name", "http://schemas.microsoft.com/winfx/2006/xaml");
            var names = (component as FrameworkElement)?.names;
            foreach (XElement element in root.Descendants().Where(e => e.Attribute(key) != null))
            {
                var made = (DependencyObject)Activator.CreateInstance(typeof(Application).Assembly.GetTypes().First(t => t.Name == element.Name.LocalName));
                made.SetValue(FrameworkElement.NameProperty, element.Attribute(key).Value);
                names[element.Attribute(key).Value] = made;
                XElement around = element.Ancestors().FirstOrDefault(e => e.Attribute(key) != null);
                switch (around == null ? component : names[around.Attribute(key).Value])
                {
                    case Storyboard storyboard:
                        storyboard.Children.Add((Timeline)made);
                        break;
                    case UserControl control when made is UIElement content:
                        control.Content = content;
                        break;
                }
            }
        }
    }

    public class StartupEventArgs : EventArgs { }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new();
        public Dispatcher Dispatcher { get; } = new();
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        private readonly Queue<Action> queue = new();
        public void BeginInvoke(Action a) => queue.Enqueue(a);

        // The host's part: runs what is queued, and what that queues. An exception that escapes goes
        // to Application.UnhandledException, and is thrown on unless that marks it handled.
        public void Run()
        {
            while (queue.Count > 0)
            {
                try
                {
                    queue.Dequeue()();
                }
                catch (Exception e)
                {
                    if (!Application.Current.Report(e))
                    {
                        throw;
                    }
                }
            }
        }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new();
    }

    public class HtmlWindow
    {
        public object Eval(string code)
        {
            Console.WriteLine("eval: " + code);
            return null;
        }

        public void Navigate(Uri navigateToUri, string target) => Console.WriteLine("navigate: " + navigateToUri + " in " + target);
    }
}

namespace System.Windows.Ink
{
    public class Stroke { }
}

namespace System.Windows.Documents
{
    public class Inline { }
}

namespace System.Net
{
    public delegate void DownloadStringCompletedEventHandler(object sender, DownloadStringCompletedEventArgs e);

    public class DownloadStringCompletedEventArgs : EventArgs
    {
        public string Result { get; init; }
        public Exception Error { get; init; }
    }

    // Reads what the address names, relative to where the application was loaded from, and hands
    // the text or the error on later, through the dispatcher.
    public class WebClient
    {
        public event DownloadStringCompletedEventHandler DownloadStringCompleted;

        public void DownloadStringAsync(Uri address)
        {
            DownloadStringCompletedEventArgs args;
            try
            {
                args = new DownloadStringCompletedEventArgs { Result = File.ReadAllText(new Uri(Application.Current.Source, address).LocalPath) };
            }
            catch (Exception e)
            {
                args = new DownloadStringCompletedEventArgs { Error = e };
            }
            Deployment.Current.Dispatcher.BeginInvoke(() => DownloadStringCompleted?.Invoke(this, args));
        }
    }
}
