/*
 * Two attributes that reroute a state property's request: one replaces the subsystem name, the
 * other the property name, and AddStates and Update apply whichever is present.
 */
using System;

namespace AlneRa
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class SimSubsystemNameAttribute : Attribute
    {
        public string SubsystemName;
        public SimSubsystemNameAttribute(string subsystemName)
        {
            this.SubsystemName = subsystemName;
        }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class SimPropertyNameAttribute : Attribute
    {
        public string PropertyName;
        public SimPropertyNameAttribute(string propertyName)
        {
            this.PropertyName = propertyName;
        }
    }
}
