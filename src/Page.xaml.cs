/*
 * Builds a column of hyperlink buttons from an XML file downloaded when the page is constructed.
 * When the asynchronous download completes, each Link element's Text, URL and No values become one
 * button holding a pencil image with the text over it, stacked 20 units apart on LayoutRoot. Names
 * tie the parts together: Button plus No for the button and Image plus No for its image, so
 * hovering a button can retarget the shared storyboard's animations at that image and start it,
 * and leaving stops it.
 */
using System;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using System.Linq;
using System.Windows.Browser;

namespace BindingXML
{
    public partial class Page : UserControl
    {
            public Page()
            {
                InitializeComponent();
                LoadXMLFile();
            }
            private void LoadXMLFile()
            {
                //  Load the data from the XML file.
                WebClient clientXmlData = new WebClient();
                clientXmlData.DownloadStringCompleted += new DownloadStringCompletedEventHandler(XMLFileLoaded);
                // Returns at once; the buttons appear only when XMLFileLoaded runs, and if the
                // download fails that handler adds nothing.
                clientXmlData.DownloadStringAsync(new Uri("MainPageLinks.xml", UriKind.RelativeOrAbsolute));
            }
            private void XMLFileLoaded(object sender, DownloadStringCompletedEventArgs e)
            {
                /// The x position of the text placed over the image.
                double text_x = 25;
                /// The x position of the image.
                double img_x=10;
                // The y position of the image and the text in the buttons
                double y = 40;
                
                /// Define a margin for the button.
                System.Windows.Thickness but_margin = new Thickness();
                but_margin.Left = 8;
                but_margin.Top = -22;
                but_margin.Right = 143;
                but_margin.Bottom = 0;

                //  The RenderTransformOrigin of the images.
                Point p=new Point(0.5,0.5);
                //  Check if the XML file was loaded successfully.
            
                if (e.Error == null)
                {
                    string strXmlData = e.Result;

                    // Parse throws on malformed XML, and that exception is not caught here.
                    XDocument linkDocument = XDocument.Parse(strXmlData);
                    // Descendants matches Link elements at any depth, not only direct children of
                    // the root.
                    var links = from linkInfo in linkDocument.Descendants()
                                         where linkInfo.Name == "Link"
                                         select linkInfo;
                                         
                    foreach (XElement linkElement in links)
                    {
                        //  Get information about the link.                    
                        string linkName = linkElement.Element("Text").Value;
                        string linkDest = linkElement.Element("URL").Value;
                        // Each Link needs Text and URL child elements and a No attribute; if one
                        // is missing, Value is read from null and the handler throws.
                        string linkNo = linkElement.Attribute("No").Value;
                        
                        //  Compose the button. Include a
                        //  border image, text and a hyperlink.
                        Canvas buttonCanvas = new Canvas();                       

                        Image img = new Image();
                        img.Source = new BitmapImage(new Uri("pencil.jpg", UriKind.Relative));
                        img.VerticalAlignment = VerticalAlignment.Bottom;
                        img.SetValue(Canvas.LeftProperty, img_x);
                        img.SetValue(Canvas.TopProperty, y);
                        // sampleButton_MouseEnter rebuilds this name to point the animations at
                        // this image, so it has to carry the same number as the button.
                        img.SetValue(Image.NameProperty, "Image" + linkNo);
                        img.RenderTransformOrigin = p;

                        /// The transforms over the images
                        TransformGroup tg = new TransformGroup();
                        ScaleTransform st = new ScaleTransform();
                        RotateTransform rt = new RotateTransform();
                        TranslateTransform tt = new TranslateTransform();
                        SkewTransform skt = new SkewTransform();

                        tg.Children.Add(st);
                        tg.Children.Add(rt);
                        tg.Children.Add(tt);
                        tg.Children.Add(skt);

                        // Every image gets its own group of scale, rotate, translate and skew
                        // transforms in that order, turning about the image centre set by p.
                        img.RenderTransform = tg;

                        /// Create the text and place it on top of the images
                        TextBlock text1 = new TextBlock();
                        text1.Text = linkName;

                        text1.SetValue(Canvas.LeftProperty, text_x);
                        text1.SetValue(Canvas.TopProperty, y);

                        buttonCanvas.Children.Add(img);
                        buttonCanvas.Children.Add(text1);

                        HyperlinkButton sampleButton = new HyperlinkButton();
                        sampleButton.TargetName = "_blank";
                        // This Uri constructor needs an absolute address; a relative URL in the
                        // file makes it throw.
                        sampleButton.NavigateUri = new Uri(linkDest);
                        sampleButton.VerticalAlignment = VerticalAlignment.Top;
                        sampleButton.Foreground=new SolidColorBrush(Colors.Black);
                        sampleButton.MouseEnter += this.sampleButton_MouseEnter;
                        sampleButton.MouseLeave += this.sampleButton_MouseLeave;
                        // The six-letter prefix Button is stripped again on hover to recover
                        // linkNo.
                        sampleButton.SetValue(HyperlinkButton.NameProperty, "Button" + linkNo);

                        sampleButton.Margin = but_margin;
                        sampleButton.SetValue(Canvas.LeftProperty, text_x);
                        sampleButton.SetValue(Canvas.TopProperty, y);
                        // Advances the row for the next link: the first button sits at y 40, the
                        // second at 60, the third at 80.
                        y = y + 20;
                        // The canvas with the image and text becomes the button's content, so the
                        // whole row is clickable and opens the link in a new window.
                        sampleButton.Content = buttonCanvas;

                        this.LayoutRoot.Children.Add(sampleButton);
                    }
                }
            }
            private void sampleButton_MouseLeave(object sender, MouseEventArgs e)
            {
                HyperlinkButton hyperlinkButton = (HyperlinkButton)sender;
                hyperlinkButton.FontWeight = System.Windows.FontWeights.Normal;

                // Stopping the storyboard returns the animated image to its unanimated values.
                Storyboard1.Stop();
            }

            private void sampleButton_MouseEnter(object sender, MouseEventArgs e)
            {
                //   Display a little animationary business.

                HyperlinkButton hyperlinkButton = (HyperlinkButton)sender;
                hyperlinkButton.FontWeight = System.Windows.FontWeights.Bold;
                // Takes everything after the first six characters; for Button12 that is
                // Substring(6, 2), giving 12 and the target Image12.
                string linkNo = hyperlinkButton.Name.Substring(6, hyperlinkButton.Name.Length - 6);
                samplePointAnim.SetValue(Storyboard.TargetNameProperty, "Image" + linkNo);
                sampleDoubleAnim1.SetValue(Storyboard.TargetNameProperty, "Image" + linkNo);
                sampleDoubleAnim2.SetValue(Storyboard.TargetNameProperty, "Image" + linkNo);
                // All three animations are retargeted before Begin, so they run on the hovered
                // button's image.
                Storyboard1.Begin();
            }
    }
}
