using System;

namespace AlneRa
{
    /// <summary>
    /// Settings of the FilePathEditor for one property: the filter its browse dialog offers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FilePathEditorSettingsAttribute : Attribute
    {
        public FilePathEditorSettingsAttribute(string filter)
        {
            Filter = filter;
        }

        public string Filter { get; }
    }
}
