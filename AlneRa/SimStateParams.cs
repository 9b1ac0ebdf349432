namespace AlneRa
{
    /// <summary>
    /// One value asked of the simulator: subsystem, property, the unit to answer in, and the index
    /// of the subsystem instance (engine, tank, ...).
    /// </summary>
    public class SimStateParams
    {
        public string subSystem;
        public string prop;
        public Unit units;
        public int index;

        public SimStateParams(string subSystem, string prop, Unit units, int index)
        {
            this.subSystem = subSystem;
            this.prop = prop;
            this.units = units;
            this.index = index;
        }
    }
}
