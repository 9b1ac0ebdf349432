/*
 * Builds the text of a modal about window from the caller's caption, the running program's
 * version, a fixed notice and two clickable links. Each link opens through the same navigation
 * handler. Escape and the close command both run the handler that closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Diagnostics;
using System.Reflection;

namespace AlneRa
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : Window
    {
        /// <summary>
        /// Routed command with Escape as its gesture; the constructor binds it to Ok_Click, so
        /// pressing Escape inside the window closes it.
        /// </summary>
        public static RoutedUICommand CloseCommand = new RoutedUICommand("Close", "Close", typeof(About), new InputGestureCollection() { new KeyGesture(Key.Escape) });

        public About(string appname)
        {
            InitializeComponent();

            // Removes any inlines the XAML placed in Message, so only the text built below is
            // shown.
            Message.Inlines.Clear();
            // The version is read from the entry assembly, the running executable, not necessarily
            // the assembly holding this class.
            Message.Inlines.Add(appname + "\r\n"
                + "Version: " + Assembly.GetEntryAssembly().GetName().Version.ToString() + "\r\n"
                + "Copyright 2013 Contoso Software, Jordan Sample\r\n"
                + "All rights reserved.\r\n\r\n"
                + "Replication or redistribution in whole or in part is expressly\r\n"
                + "prohibited without the prior written consent of Jordan Sample.\r\n\r\n"
                + "Support: ");

            // One variable is reused for both links: each is added to Message, given its visible
            // text and wired to the same handler.
            Hyperlink link;
            Message.Inlines.Add(link = new Hyperlink() { NavigateUri = new Uri("mailto:support@addonsite.example") });
            link.Inlines.Add("support@addonsite.example");
            link.RequestNavigate += Hyperlink_RequestNavigate;

            Message.Inlines.Add("\r\nWebsite: ");
            Message.Inlines.Add(link = new Hyperlink() { NavigateUri = new Uri("http://www.addonsite.example") });
            link.Inlines.Add("www.addonsite.example");
            link.RequestNavigate += Hyperlink_RequestNavigate;

            this.CommandBindings.Add(new CommandBinding(CloseCommand, Ok_Click));
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Passes the link's URI text to Process.Start so it is opened outside this window.
            Process.Start(e.Uri.ToString());
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
