/*
 * About dialog that builds its message from the given application name, the entry assembly's
 * version and fixed notice text. Two hyperlinks are then appended and opened through the shell.
 * Escape closes the dialog through a static routed command.
 */
using System.Windows;
using System.Reflection;
using System.Diagnostics;
using System;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;

namespace AlneRa
{
    public partial class About : Window
    {
        /// <summary>
        /// A single static command serves every About window. Because the Escape gesture belongs to
        /// the command, the constructor's binding is enough to close on Escape.
        /// </summary>
        public static RoutedUICommand CloseCommand = new RoutedUICommand("Close", "Close", typeof(About), new InputGestureCollection() { new KeyGesture(Key.Escape) });

        public About(string appname)
        {
            InitializeComponent();
            // Removes any inline content defined in XAML, so the message holds only what the
            // constructor adds.
            Message.Inlines.Clear();
            // The version comes from the entry assembly, meaning the program that was started, not
            // the assembly that defines this dialog.
            Message.Inlines.Add((appname)
                + "\r\nVersion: " + Assembly.GetEntryAssembly().GetName().Version.ToString()
                + "\r\nCopyright 2013 Contoso Software, Alex Sample"
                + "\r\nAll rights reserved."
                + "\r\n\r\n" +
                "Replication or redistribution in whole or in part is expressly\r\nprohibited without the prior written consent of Alex Sample.\r\n\r\nSupport: ");

            Hyperlink link = new Hyperlink() { NavigateUri = new Uri("mailto:support@contoso.example") };
            link.Inlines.Add("support@contoso.example");
            // Outside a navigation host, a WPF hyperlink does not follow its NavigateUri on its
            // own, so each link handles RequestNavigate.
            link.RequestNavigate += Hyperlink_RequestNavigate;
            Message.Inlines.Add(link);

            Message.Inlines.Add("\r\nWebsite: ");
            link = new Hyperlink() { NavigateUri = new Uri("http://www.contoso.example") };
            link.Inlines.Add("www.contoso.example");
            link.RequestNavigate += Hyperlink_RequestNavigate;
            Message.Inlines.Add(link);

            this.CommandBindings.Add(new CommandBinding(CloseCommand, Ok_Click));
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The shell picks the handler for the URI scheme, for example a mail client for mailto
            // or a browser for http.
            Process.Start(e.Uri.ToString());
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
