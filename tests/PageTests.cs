/*
 * Tests the BindingXML page by running it on the Silverlight stubs. Each test writes a link file
 * into a new temporary folder, starts App there and drains the dispatcher so that startup and the
 * file download finish. It then raises pointer events through the same dispatcher and checks the
 * element tree and the lines the stubs print, such as "navigate:" from HtmlWindow.Navigate and
 * "eval:" from HtmlWindow.Eval.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Xunit;

namespace BindingXML.Tests
{
    // One class: Application.Current, the dispatcher and the console are shared.
    public class PageTests
    {
        private readonly StringWriter output = new StringWriter();

        /// <summary>
        /// xUnit makes a new instance for each test, so each test starts with an empty writer;
        /// SetOut changes the console for the whole process.
        /// </summary>
        public PageTests() => Console.SetOut(output);

        // Starts the application as the host does, from a folder holding only these links, if any.
        private static Page Start(params string[] links)
        {
            // The trailing slash makes the folder a base address, so a relative name such as
            // MainPageLinks.xml resolves inside it and not in its parent.
            string folder = Directory.CreateTempSubdirectory().FullName + "/";
            // With no links no file is written, so the download fails; the first test expects an
            // empty page and no output in that case.
            if (links.Length > 0)
            {
                File.WriteAllText(folder + "MainPageLinks.xml", "<Links>" + string.Concat(links) + "</Links>");
            }
            var app = new App();
            app.Start(new Uri(folder));
            // Startup and the WebClient result both come through the dispatcher, so the page is
            // only complete once Run returns.
            Deployment.Current.Dispatcher.Run();
            return (Page)app.RootVisual;
        }

        private static string Link(int no, string url) => $"<Link No=\"{no}\"><Text>Link {no}</Text><URL>{url}</URL></Link>";

        /// <summary>
        /// Input goes through the dispatcher as it does in the host, so an exception it throws
        /// reaches Application.UnhandledException before the test sees it.
        /// </summary>
        private static void Do(Action input)
        {
            Deployment.Current.Dispatcher.BeginInvoke(input);
            Deployment.Current.Dispatcher.Run();
        }

        /// <summary>
        /// Cast throws if the grid holds anything but buttons, so every test that calls this also
        /// checks that.
        /// </summary>
        private static HyperlinkButton[] Buttons(Page page) => ((Grid)page.Content).Children.Cast<HyperlinkButton>().ToArray();

        [Fact]
        public void StartWithoutALinkFileGivesAnEmptyPage()
        {
            Page page = Start();
            Assert.Same(page.FindName("LayoutRoot"), page.Content);
            Assert.IsType<Storyboard>(page.FindName("Storyboard1"));
            Assert.Empty(Buttons(page));
            Assert.Equal("", output.ToString());
        }

        [Fact]
        public void EveryLinkAtAnyDepthBecomesAButtonThatOpensANewWindow()
        {
            HyperlinkButton[] buttons = Buttons(Start(Link(1, "http://one.example/"), "<Group>" + Link(7, "http://seven.example/") + "</Group>"));
            Assert.Equal(new[] { "Button1", "Button7" }, buttons.Select(b => b.Name));
            // The second link sits one level deeper, inside Group, yet its button is placed 20
            // below the first, so depth changes neither the order nor the spacing.
            Assert.Equal(new object[] { 40.0, 60.0 }, buttons.Select(b => b.GetValue(Canvas.TopProperty)));
            var parts = ((Canvas)buttons[1].Content).Children;
            Assert.Equal("Image7", ((Image)parts[0]).Name);
            Assert.Equal("Link 7", ((TextBlock)parts[1]).Text);
            Do(buttons[1].RaiseClick);
            Assert.Equal("navigate: http://seven.example/ in _blank" + Environment.NewLine, output.ToString());
        }

        [Fact]
        public void HoverMakesTheButtonBoldAndZoomsItsImage()
        {
            Page page = Start(Link(12, "http://twelve.example/"));
            HyperlinkButton button = Buttons(page)[0];
            var storyboard = (Storyboard)page.FindName("Storyboard1");
            Do(button.RaiseMouseEnter);
            Assert.Equal(FontWeights.Bold, button.FontWeight);
            Assert.Equal(ClockState.Active, storyboard.GetCurrentState());
            Assert.All(storyboard.Children, animation => Assert.Equal("Image12", animation.GetValue(Storyboard.TargetNameProperty)));
            Do(button.RaiseMouseLeave);
            Assert.Equal(FontWeights.Normal, button.FontWeight);
            Assert.Equal(ClockState.Stopped, storyboard.GetCurrentState());
        }

        [Fact]
        public void AnUnhandledErrorIsReportedOnOneLineAndTheEarlierButtonsStay()
        {
            // The second URL, "two", is not absolute; the report says "Invalid URI", and no button
            // is made for link 3, which comes after it.
            Page page = Start(Link(1, "http://one.example/"), Link(2, "two"), Link(3, "http://three.example/"));
            Assert.Equal(new[] { "Button1" }, Buttons(page).Select(b => b.Name));
            // Exactly one non-empty line shows that the report itself holds no line break.
            string report = Assert.Single(output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
            Assert.StartsWith("eval: throw new Error(\"Unhandled Error in Silverlight 2 Application Invalid URI", report);
            Assert.EndsWith("\");", report);
        }

        [Fact]
        public void TheReportDoublesBackslashesAndMakesDoubleQuotesSingle()
        {
            // In C# this is <Link No=\>, which the XML parser rejects; its message names '\' and
            // '"', and the assertion expects '\\' and ''' in the report.
            Start("<Link No=\\>");
            Assert.Contains(@"Application '\\' is an unexpected token. The expected token is ''' or '''.", output.ToString());
        }
    }
}
