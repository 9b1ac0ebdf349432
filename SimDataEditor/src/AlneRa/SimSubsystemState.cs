/*
 * Base class that turns a subclass's UnitValue properties into simulator requests and copies the
 * answers back. AddStates, called at the end of each subclass constructor, builds stateList with
 * one subsystem, property, unit and index entry per public property. UpdateStates fetches a list
 * of doubles for stateList from ConnectionManager into results, which is matched to stateList by
 * position. Update then looks up each property's value, replaces the changed ones and raises
 * PropertyChanged.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;

namespace AlneRa
{
    public class SimSubsystemState : INotifyPropertyChanged
    {
         // Values are only valid if we are connected and data is available. 
        private IList<double> results;
        /// <summary>
        /// Returned for every lookup without an answer, so properties show -9999 in their own unit,
        /// for example before the first successful fetch.
        /// </summary>
        const double INVALID_VALUE = -9999.0;

        protected string SubSystem { get; private set; }
        protected int SubSystemIndex { get; private set; }

        /// <summary>
        /// Entry i here pairs with results[i]; the two lists are matched only by position.
        /// </summary>
        private readonly List<SimStateParams> stateList = new List<SimStateParams>();

        protected SimSubsystemState(string subSystem, int index)
        {
            this.SubSystem = subSystem;
            this.SubSystemIndex = index;
        }

        protected void AddStates()
        {
            var properties = this.GetType().GetProperties();
            foreach (var prop in properties)
            {
                // This key logic is repeated in Update, and the two must agree or every lookup
                // returns INVALID_VALUE.
                var subsystem = this.SubSystem;
                var propName = prop.Name;

                var subsystemAttr = prop.GetCustomAttributes(typeof(SimSubsystemNameAttribute), false).FirstOrDefault() as SimSubsystemNameAttribute;
                if (subsystemAttr != null) subsystem = subsystemAttr.SubsystemName;

                var propNameAttr = prop.GetCustomAttributes(typeof(SimPropertyNameAttribute), false).FirstOrDefault() as SimPropertyNameAttribute;
                if (propNameAttr != null) propName = propNameAttr.PropertyName;

                // Every public property must be a non-null UnitValue at this point, or the cast or
                // GetUnits throws.
                var displayUnit = ((UnitValue)prop.GetValue(this, null)).GetUnits();
                stateList.Add(new SimStateParams(subsystem, propName, displayUnit, SubSystemIndex));
            }
        }

        protected double GetStateValue(string subsystem, string property, int index)
        {
            if (results == null) return INVALID_VALUE;

            // With duplicate keys the first entry wins.
            var idx = stateList.FindIndex((x) => x.subSystem == subsystem && x.prop == property && x.index == index);
            if (idx < 0) return INVALID_VALUE;
            // Guards against a results list shorter than stateList.
            if (idx >= results.Count) return INVALID_VALUE;
            return results[idx];
        }

        public void UpdateStates()
        {
            // When not connected, results keeps what the last fetch left, so Update shows those
            // values again.
            if (ConnectionManager.Instance.IsConnected)
            {
                try
                {
                    var task = ConnectionManager.Instance.GetSimStatesAsync(stateList);
                    // Blocks this thread until the fetch ends; a failed task makes Wait throw, and
                    // results drops to null.
                    task.Wait();
                    this.results = task.Result;
                }
                catch (Exception)
                {
                    this.results = null;
                }
            }
            Update();
        }

        public void Update()
        {
            var properties = this.GetType().GetProperties();
            foreach (var prop in properties)
            {
                var subsystem = this.SubSystem;
                var propName = prop.Name;

                var subsystemAttr = prop.GetCustomAttributes(typeof(SimSubsystemNameAttribute), false).FirstOrDefault() as SimSubsystemNameAttribute;
                if (subsystemAttr != null) subsystem = subsystemAttr.SubsystemName;

                var propNameAttr = prop.GetCustomAttributes(typeof(SimPropertyNameAttribute), false).FirstOrDefault() as SimPropertyNameAttribute;
                if (propNameAttr != null) propName = propNameAttr.PropertyName;

                var val = GetStateValue(subsystem, propName, SubSystemIndex);
                if (prop.PropertyType == typeof(UnitValue))
                {
                    // GetAccessors() returns only public accessors, and the setters are private,
                    // so index 0 is the getter.
                    var v = (UnitValue)prop.GetAccessors()[0].Invoke(this, null);
                    // Only changed values are replaced, with a new UnitValue in the old unit set
                    // through the private setter.
                    if (v.GetValue() != val)
                    {
                        UnitValue newVal = new UnitValue(v.GetUnits());
                        newVal.op_Assign(val);
                        prop.SetValue(this, newVal, null);
                    }
                }
                else throw new Exception("Unsupported property type");
            }

            // Raised once per pass even when nothing changed; the empty name tells listeners that
            // any property may have changed.
            NotifyPropertyChanged(string.Empty);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
