using System.Windows.Input;

namespace AlneRa
{
    /// <summary>
    /// Commands of the add-on builder and the asset viewer; each carries its default key gesture.
    /// The file is compiled into each of those programs, because their XAML finds it in its own
    /// assembly.
    /// </summary>
    public class AppCommands
    {
        public static RoutedUICommand Export = new RoutedUICommand("Export", "Export", typeof(AppCommands), new InputGestureCollection
        {
            new KeyGesture(Key.E, ModifierKeys.Control)
        });

        public static RoutedUICommand Refresh = new RoutedUICommand("Refresh", "Refresh", typeof(AppCommands), new InputGestureCollection
        {
            new KeyGesture(Key.F5)
        });

        public static RoutedUICommand LoadMission = new RoutedUICommand("Load Mission", "LoadMission", typeof(AppCommands));

        public static RoutedUICommand CloseMission = new RoutedUICommand("Close Mission", "CloseMission", typeof(AppCommands));

        public static RoutedUICommand Exit = new RoutedUICommand("Exit", "Exit", typeof(AppCommands), new InputGestureCollection
        {
            new KeyGesture(Key.F4, ModifierKeys.Alt)
        });
    }
}
