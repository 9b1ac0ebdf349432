using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;

namespace AlneRa
{
    public class SceneryConverter : INotifyPropertyChanged
    {
        #region Public fields

        public double progress = 0.0;

        #endregion

        #region Public properties

        public double Progress
        {
            get
            {
                return progress;
            }

            set
            {
                progress = value;
                // PropertyChanged is raised on every set, even when the value is unchanged.
                NotifyPropertyChanged(nameof(Progress));
            }
        }

        #endregion

        #region Public events

        #region INotifyPropertyChanged implementation

        public virtual event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #endregion

        #region Public methods

        #region Constructors

        public SceneryConverter() { }

        #endregion

        public void SetConversionOptions(SimProp.PropertySet document)
        {
            conversionOptionsDoc = document;
        }

        #endregion

        #region Private fields

        private Dictionary<Guid, string> m_modelIdToBglPath;
        private SimProp.PropertySet conversionOptionsDoc;

        #endregion

        #region Private methods

        /// <summary>
        /// Returns the model GUIDs that the given references stand for. The caller's set is only
        /// read, never modified.
        /// </summary>
        private static HashSet<Guid> ConvertFSXAutogenReferencesToModelReferences(string fsxRootPath,
            HashSet<Guid> setAutogenReferences, Dictionary<Guid, Guid> FSXToFlightMaterialVariationIds,
            HashSet<Guid> vegetationGroupings, ILogger logger)
        {
            HashSet<Guid> outputSet = new HashSet<Guid>();
            Dictionary<Guid, HashSet<Guid>> groupingsToModels = new Dictionary<Guid, HashSet<Guid>>();
            XmlDocument autogenDoc = new XmlDocument();
            autogenDoc.Load(Path.Combine(fsxRootPath, "Autogen\\default.xml"));

            foreach (XmlNode autogenChild in autogenDoc.SelectNodes("AUTOGEN/REGION"))
            {
                foreach (XmlNode groupingClass in autogenChild.SelectNodes("CLASS"))
                {
                    // A CLASS without a GUID child makes SelectSingleNode return null and throws
                    // here. Malformed GUID text throws FormatException.
                    Guid groupingGuid = Guid.Parse(groupingClass.SelectSingleNode("GUID").InnerText);
                    // The same class GUID may appear under several regions. Its model sets are
                    // merged rather than replaced.
                    if (!groupingsToModels.ContainsKey(groupingGuid))
                    {
                        groupingsToModels[groupingGuid] = new HashSet<Guid>();
                    }

                    foreach (XmlNode libObj in groupingClass.SelectNodes("LIBRARYOBJECT/GUID"))
                    {
                        Guid modelGuid = Guid.Parse(libObj.InnerText);
                        groupingsToModels[groupingGuid].Add(modelGuid);
                    }
                }
            }

            SimProp.PropertySet autogenDescDoc = SimProp.PropertySet.Load(
                SimProp.Symbols.Load(Path.Combine(fsxRootPath, "propdefs")),
                Path.Combine(fsxRootPath, "Autogen\\AutogenDescriptions.spb"));


            IEnumerable<SimProp.PropertySet> seasonalModelEntries = autogenDescDoc.GetChildSets("Autogen.SeasonalModels\\ModelEntry");
            Dictionary<Guid, SimProp.PropertySet> guidsToSeas = new Dictionary<Guid, SimProp.PropertySet>();
            foreach (SimProp.PropertySet ps in seasonalModelEntries)
            {
                Guid modelGuid = Guid.Parse(ps.GetChildProperty("id").String);
                // Add throws on a repeated id, so every ModelEntry id must be unique. The same
                // applies to the grouping and regionalization tables below.
                guidsToSeas.Add(modelGuid, ps);
            }

            IEnumerable<SimProp.PropertySet> autogenGroupings = autogenDescDoc.GetChildSets("Autogen.AutogenGroupings\\Grouping");
            Dictionary<Guid, SimProp.PropertySet> guidsToGroupings = new Dictionary<Guid, SimProp.PropertySet>();
            foreach (SimProp.PropertySet ps in autogenGroupings)
            {
                Guid modelGuid = Guid.Parse(ps.GetChildProperty("id").String);
                guidsToGroupings.Add(modelGuid, ps);
            }


            IEnumerable<SimProp.PropertySet> regionalizations = autogenDescDoc.GetChildSets("Autogen.AutogenGroupings\\Regionalization");
            Dictionary<Guid, SimProp.PropertySet> guidsToRegs = new Dictionary<Guid, SimProp.PropertySet>();
            foreach (SimProp.PropertySet ps in regionalizations)
            {
                Guid modelGuid = Guid.Parse(ps.GetChildProperty("id").String);
                guidsToRegs.Add(modelGuid, ps);
            }

            HashSet<Guid> autogenReferences = setAutogenReferences;
            while (autogenReferences.Count > 0)
            {
                HashSet<Guid> newAutogenReferences = new HashSet<Guid>();
                foreach (Guid reference in autogenReferences)
                {
                    // References in vegetationGroupings are skipped before any lookup. They
                    // produce no output and no log entry, even when default.xml defines them as a
                    // class.
                    if (vegetationGroupings.Contains(reference))
                    {
                        continue;
                    }

                    // A GUID listed in several tables is handled by the first match, in this
                    // order: grouping, regionalization, seasonal model, then default.xml class.
                    // The first three are only logged at Diagnostic level and add nothing to the
                    // result.
                    if (guidsToGroupings.ContainsKey(reference))
                    {
                        logger.WriteLine(ILogger.Level.Diagnostic, "Vegetation grouping referenced that doesn't exist in Flight");
                    }
                    else if (guidsToRegs.ContainsKey(reference))
                    {
                        logger.WriteLine(ILogger.Level.Diagnostic, "Vegetation regionalization referenced that doesn't exist in Flight");
                    }
                    else if (guidsToSeas.ContainsKey(reference))
                    {
                        logger.WriteLine(ILogger.Level.Diagnostic, "Vegetation seasonalized model referenced that doesn't exist in Flight");
                    }
                    else if (groupingsToModels.ContainsKey(reference))
                    {
                        foreach (Guid modelGuid in groupingsToModels[reference])
                        {
                            outputSet.Add(modelGuid);
                        }
                    }
                    else
                    {
                        outputSet.Add(reference);
                    }
                }
                autogenReferences = newAutogenReferences;
            }

            return outputSet;
        }

        #region INotifyPropertyChanged implementation

        private void NotifyPropertyChanged(string info)
        {
            // With no subscribers, nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        #endregion

        #endregion
    }

    internal struct SceneryArea
    {
        public string sceneryPath;
        public string texturePath;
    }
}
