/*
 * Marks a property as a switch matched by a single character or a long name, and is required
 * unless told otherwise.
 */
using System;

namespace AlneRa
{
    public class OptionAttribute : Attribute
    {
        public char Character;
        public string Name;
        public string Description;
        public bool Required = true;

        public OptionAttribute(char character, string name)
        {
            this.Character = character;
            this.Name = name;
        }
    }
}
