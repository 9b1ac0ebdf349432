using System.Windows.Input;

namespace AlneRa.AddonBuilder
{
    /// <summary>
    /// Commands of the older add-on builder window; each carries its default key gesture.
    /// </summary>
    public class AddonBuilderCommands
    {
        /// <summary>
        /// The gesture is attached to the command itself, so Ctrl+E triggers Export in any window
        /// that has a CommandBinding for it, without an InputBinding of its own.
        /// </summary>
        public static RoutedUICommand Export = new RoutedUICommand("Export", "Export", typeof(AddonBuilderCommands), new InputGestureCollection
        {
            new KeyGesture(Key.E, ModifierKeys.Control)
        });

        public static RoutedUICommand Refresh = new RoutedUICommand("Refresh", "Refresh", typeof(AddonBuilderCommands), new InputGestureCollection
        {
            new KeyGesture(Key.F5)
        });

        public static RoutedUICommand Exit = new RoutedUICommand("Exit", "Exit", typeof(AddonBuilderCommands), new InputGestureCollection
        {
            new KeyGesture(Key.F4, ModifierKeys.Alt)
        });
    }
}
