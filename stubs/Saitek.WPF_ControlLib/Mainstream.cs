// Stand-in for the host's branded application view: a tab for each page, elements laid over the tabs, the
// command sections of a programming page, and the branded message box.
using Saitek.Interfaces;
using Saitek.ProfileControl;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Saitek.Branding.Mainstream
{
    public enum MainstreamTab { Programming, Settings, Support, Update }

    public class Mainstream : UserControl, IApplicationView
    {
        readonly Grid m_grid = new Grid();
        readonly TabControl m_tabs = new TabControl();

        public event EventHandler ViewInitialized;
        public event EventHandler ViewUninitialized;

        public Mainstream()
        {
            m_grid.Children.Add(m_tabs);
            Content = m_grid;
            Loaded += Event_Loaded;
        }

        public TabItem AddPage(MainstreamTab tab)
        {
            var page = new TabItem { Header = tab.ToString() };
            m_tabs.Items.Add(page);
            return page;
        }

        public void AddUIElement(UIElement element)
        {
            m_grid.Children.Add(element);
        }

        /// <summary>
        /// Names the sections after their buttons and lays them out in a column below the page's own buttons.
        /// </summary>
        public void SetupCommandSection(CommandSection[] sections)
        {
            for (int i = 0; i < sections.Length; i++)
            {
                sections[i].Content = "Button " + (i + 1);
                Canvas.SetTop(sections[i], 30 * (i + 1));
            }
        }

        /// <summary>
        /// The view is initialized once shown, and uninitialized once its window has closed.
        /// </summary>
        void Event_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= Event_Loaded;
            ViewInitialized?.Invoke(this, EventArgs.Empty);
            Window.GetWindow(this).Closed += (s, a) => ViewUninitialized?.Invoke(this, EventArgs.Empty);
        }
    }

    public class MessageBox : Window
    {
        readonly TextBlock m_text = new TextBlock { Margin = new Thickness(10) };

        public event RoutedEventHandler OkClick;

        public MessageBox()
        {
            var ok = new Button { Content = "OK", IsDefault = true, Margin = new Thickness(10), MinWidth = 80 };
            ok.Click += (s, e) => { OkClick?.Invoke(this, e); Close(); };
            var panel = new StackPanel();
            panel.Children.Add(m_text);
            panel.Children.Add(ok);
            Content = panel;
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        public string Text
        {
            get { return m_text.Text; }
            set { m_text.Text = value; }
        }
    }
}

namespace Saitek.ProfileControl
{
    /// <summary>
    /// One mouse button's place on the programming page; live between Initialize and Uninitialize.
    /// </summary>
    public class CommandSection : ContentControl
    {
        public void Initialize() { IsEnabled = true; }

        public void Uninitialize() { IsEnabled = false; }
    }
}
