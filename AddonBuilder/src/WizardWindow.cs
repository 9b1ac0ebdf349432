using System.Windows;
using System.Windows.Navigation;

namespace AlneRa
{
    /// <summary>
    /// The add-content wizard, shown as a dialog: its pages (Intro, AssetSelect, LiveryDetails)
    /// navigate from one to the next and close it when done or cancelled.
    /// </summary>
    public class WizardWindow : NavigationWindow
    {
        public WizardWindow()
        {
            Title = "Add Content";
            Width = 600;
            Height = 500;
            ShowsNavigationUI = false;
            Owner = Application.Current.MainWindow;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }
    }
}
