/*
 * Marks a property as a positional argument, filled in order of Index, with help text.
 */
using System;

namespace AlneRa
{
    public class ValueAttribute : Attribute
    {
        public int Index;
        public string DisplayName;
        public string Description;

        public ValueAttribute(int index)
        {
            this.Index = index;
        }
    }
}
