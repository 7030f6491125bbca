// Stand-in for the web page that holds the Silverlight plug-in: starts BindingXML.App from this
// folder and writes the element tree; then passes each line of standard input, "enter NAME",
// "leave NAME" or "click NAME", to the named element and writes the tree again.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            var app = new BindingXML.App();
            var dispatcher = Deployment.Current.Dispatcher;
            app.Start(new Uri(AppContext.BaseDirectory));
            dispatcher.Run();
            var page = (FrameworkElement)app.RootVisual;
            var storyboard = (Storyboard)page.FindName("Storyboard1");
            for (string line = ""; line != null; line = Console.ReadLine())
            {
                string[] words = line.Split(' ', 2);
                if (page.FindName(words.Last()) is UIElement element)
                {
                    dispatcher.BeginInvoke(words[0] switch
                    {
                        "enter" => element.RaiseMouseEnter,
                        "leave" => element.RaiseMouseLeave,
                        "click" => element.RaiseClick,
                        _ => () => { }
                    });
                    dispatcher.Run();
                }
                else if (line != "")
                {
                    Console.WriteLine("no element named " + words.Last());
                    continue;
                }
                Write(page, "");
                Console.WriteLine("Storyboard1 " + storyboard.GetCurrentState());
                foreach (Timeline animation in storyboard.Children)
                {
                    Console.WriteLine($"  {animation.GetValue(FrameworkElement.NameProperty)} target {animation.GetValue(Storyboard.TargetNameProperty)}");
                }
            }
            app.End();
        }

        private static void Write(FrameworkElement element, string indent)
        {
            string text = $"{indent}{element.GetType().Name} {element.Name}".TrimEnd();
            if (element.GetValue(Canvas.LeftProperty) != null)
            {
                text += $" left {element.GetValue(Canvas.LeftProperty)} top {element.GetValue(Canvas.TopProperty)}";
            }
            Console.WriteLine(text + element switch
            {
                HyperlinkButton button => $" {button.FontWeight} {button.NavigateUri} in {button.TargetName}",
                TextBlock block => " text " + block.Text,
                Image image => " source " + image.Source.UriSource,
                _ => ""
            });
            foreach (FrameworkElement part in element.Parts)
            {
                Write(part, indent + "  ");
            }
        }
    }
}
