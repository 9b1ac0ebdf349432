using System.Windows;

namespace FlightObjectBrowser
{
    public partial class App : Application
    {
    }
}
