/*
 * Main window that shows the simulator state in a property grid, keeps it refreshed from a
 * background thread, and lets the user copy, paste and apply positions. Copying writes three
 * comma-separated numbers to the clipboard: position in radians and feet, or orientation in
 * radians. Pasting parses one of three coordinate formats into signed decimal degrees and fills
 * the text boxes. OnApplyPosition range-checks those boxes before sending the position through
 * ConnectionManager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using AlneRa;

namespace SimDataEditor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Created once in the constructor, shown by the property grid and refreshed by the update
        /// thread.
        /// </summary>
        private SimState state;
        private Thread simStateUpdateThread;

        public MainWindow()
        {
            InitializeComponent();
            state = new SimState();
            _propertyGrid.SelectedObject = state;
            // Initialize runs before the update thread starts, so every refresh comes after it.
            ConnectionManager.Instance.Initialize();
            simStateUpdateThread = new Thread(UpdateSimState);
            simStateUpdateThread.Start();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Ends the endless update loop so the window can close.
            simStateUpdateThread.Abort();
        }

        private void UpdateSimState()
        {
            // Waits two seconds before the first refresh, then refreshes every 250 ms, about four
            // times a second, until aborted.
            Thread.Sleep(2000);
            while (true)
            {
                // Runs on this background thread, not the UI thread.
                state.Update();
                Thread.Sleep(250);
            }
        }

        private void OnApplyPosition(object sender, RoutedEventArgs e)
        {
            double latitude = 0, longitude = 0, altitude = 0;
            // && stops at the first failure, so later fields are not parsed; these use the current
            // culture, unlike ParseGroup.
            bool parsed = double.TryParse(_latitude.Text, out latitude)
                && double.TryParse(_longitude.Text, out longitude)
                && double.TryParse(_altitude.Text, out altitude);

            // Latitude and longitude bounds are exclusive, so 90 or -180 is rejected; altitude may
            // be from -500 to 20000 inclusive.
            if (!parsed
                || latitude <= -90.0 || latitude >= 90.0
                || longitude <= -180.0 || longitude >= 180.0
                || altitude < -500.0 || altitude > 20000.0)
            {
                MessageBox.Show("Values are out of the acceptable range.");
                return;
            }

            // The handler returns without waiting for the position to be set.
            ConnectionManager.Instance.SetSimPositionAsync(latitude, longitude, altitude);
        }

        private void OnCopyPosition(object sender, RoutedEventArgs e)
        {
            var world = state.WorldState;
            // Latitude and longitude are written in radians, not the degrees OnPastePosition
            // produces, and formatted in the current culture.
            string text = string.Format("{0}, {1}, {2}",
                world.Latitude.ConvertTo(Unit.RADIANS).GetValue(),
                world.Longitude.ConvertTo(Unit.RADIANS).GetValue(),
                world.Altitude.ConvertTo(Unit.FEET).GetValue());
            // Clipboard errors are ignored and nothing is copied.
            try
            {
                Clipboard.SetText(text);
            }
            catch
            {
            }
        }

        private void OnCopyOrientation(object sender, RoutedEventArgs e)
        {
            var world = state.WorldState;
            string text = string.Format("{0}, {1}, {2}",
                world.Pitch.ConvertTo(Unit.RADIANS).GetValue(),
                world.Bank.ConvertTo(Unit.RADIANS).GetValue(),
                world.Heading.ConvertTo(Unit.RADIANS).GetValue());
            try
            {
                Clipboard.SetText(text);
            }
            catch
            {
            }
        }

        private void OnPastePosition(object sender, RoutedEventArgs e)
        {
            // Patterns are tried in this order, each from the start of the text, and the first that
            // matches is used. Altitude is optional in all three.
            var patterns = new List<Regex>
            {
                // Decimal degrees
                new Regex(@"^\s*(?<latsign>[NnSs+-]?)\s*(?<latdegrees>\d+(?:[.]\d+)?)[Dd°]?\s*,\s*(?<lonsign>[EeWw+-]?)[\s]*(?<londegrees>\d+(?:[.]\d+)?)[Dd°]?(?:\s*,\s*(?<altitude>[+-]?\d+(?:[.]\d+)?))?"),
                // Degrees and decimal minutes
                new Regex(@"^\s*(?<latsign>[NnSs+-]?)\s*(?<latdegrees>\d+)[Dd° ]\s*(?<latminutes>\d+(?:[.]\d+)?)[Mm']\s*,\s*(?<lonsign>[EeWw+-]?)[\s]*(?<londegrees>\d+)[Dd° ]\s*(?<lonminutes>\d+(?:[.]\d+)?)[Mm']?(?:\s*,\s*(?<altitude>[+-]?\d+(?:[.]\d+)?))?"),
                // Degrees, minutes and decimal seconds
                new Regex(@"^\s*(?<latsign>[NnSs+-]?)\s*(?<latdegrees>\d+)[Dd° ]\s*(?<latminutes>\d+)[Mm' ]\s*(?<latseconds>\d+(?:[.]\d+)?)[Ss""]?\s*,\s*(?<lonsign>[EeWw+-]?)\s*(?<londegrees>\d+)[Dd° ]\s*(?<lonminutes>\d+)[Mm' ]\s*(?<lonseconds>\d+(?:[.]\d+)?)[Ss""]?(?:\s*,\s*(?<altitude>[+-]?\d+(?:[.]\d+)?))?"),
            };

            // Lower-casing lets the sign checks below look only for lower-case 's' and 'w'.
            string text = Clipboard.GetText().ToLowerInvariant();

            Match match = null;
            foreach (var pattern in patterns)
            {
                match = pattern.Match(text);
                if (match.Success)
                {
                    break;
                }
            }

            // After the loop match holds the last attempt, so failure here means none of the three
            // matched and the boxes stay unchanged.
            if (!match.Success)
            {
                return;
            }

            // Any 's' or '-' makes latitude negative, any 'w' or '-' longitude; no sign, or n, e
            // or +, keeps it positive.
            double latSign = match.Groups["latsign"].Value.IndexOfAny(new[] { 's', '-' }) >= 0 ? -1 : 1;
            double latDegrees = ParseGroup(match, "latdegrees");
            double latMinutes = ParseGroup(match, "latminutes");
            double latSeconds = ParseGroup(match, "latseconds");

            double lonSign = match.Groups["lonsign"].Value.IndexOfAny(new[] { 'w', '-' }) >= 0 ? -1 : 1;
            double lonDegrees = ParseGroup(match, "londegrees");
            double lonMinutes = ParseGroup(match, "lonminutes");
            double lonSeconds = ParseGroup(match, "lonseconds");

            double altitude = ParseGroup(match, "altitude");

            // For n47°30'36", w122°15'0" the third pattern matches: latitude 47 + (30 + 36/60)/60
            // = 47.51, longitude -(122 + 15/60) = -122.25.
            double latitude = latSign * (latDegrees + (latMinutes + latSeconds / 60.0) / 60.0);
            double longitude = lonSign * (lonDegrees + (lonMinutes + lonSeconds / 60.0) / 60.0);

            // Values only go into the text boxes; OnApplyPosition checks their ranges and sends
            // them.
            _latitude.Text = latitude.ToString();
            _longitude.Text = longitude.ToString();
            _altitude.Text = altitude.ToString();
        }

        /// <summary>
        /// Returns 0 when the group is absent or not a number, because TryParse sets its out value
        /// to 0 on failure. The patterns take '.' decimals, so the invariant culture reads them.
        /// </summary>
        private static double ParseGroup(Match match, string groupName)
        {
            double value;
            double.TryParse(match.Groups[groupName].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            return value;
        }
    }
}
