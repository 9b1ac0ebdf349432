/*
 * Names a base entry and five languages with fixed integer values.
 */
namespace AlneRa {
    public enum Language {
        /// <summary>
        /// Zero makes Base the default of any unset Language.
        /// </summary>
        Base = 0,
        German = 1,
        English = 2,
        Spanish = 3,
        French = 4,
        Italian = 5
    }
}
