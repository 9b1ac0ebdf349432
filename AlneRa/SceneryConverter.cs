/*
 * Converts the active scenery areas listed in a scenery.cfg into a folder tree under the output
 * path, and exposes a Progress value with change notification. ConvertFSXSceneryToFlight drives
 * the work: it compares vector shape ids, reads the areas through ReadSceneryAreas, registers
 * every area's bgl files as model libraries, then converts bgl files, autogen annotations and
 * textures one area at a time. Model GUIDs gathered from bgl files are merged with those that
 * ConvertFSXAutogenReferencesToModelReferences resolves from autogen references, and the union
 * goes to ConvertModels. m_modelIdToBglPath is recreated empty at the start of each conversion,
 * before the library pass.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;

namespace AlneRa
{
    public partial class SceneryConverter : INotifyPropertyChanged
    {
        #region Public fields

        /// <summary>
        /// Backing value for Progress; assigning this public field directly skips the
        /// PropertyChanged notification.
        /// </summary>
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

        /// <summary>
        /// Virtual, so a subclass may override the event's accessors; NotifyPropertyChanged raises
        /// whatever handlers are attached.
        /// </summary>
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

        /// <summary>
        /// Converts the active areas of the older simulator's scenery.cfg into outputPath\FSX World:
        /// placements, airports and vectors (scenery), autogen annotations and the terrain textures
        /// the simulator lacks (scenery\World\texture), and the models the placements and the autogen
        /// reference (model, texture). Vector shapes of terrain.cfg that no lclookup holds are
        /// logged.
        /// </summary>
        public void ConvertFSXSceneryToFlight(string sceneryCfgPath, string terrainCfgPath, string outputPath,
            HashSet<string> filesToSkip, HashSet<Guid> vegetationGroupings, List<Stream> lclookups, ILogger logger, IProgress<double> progress)
        {
            // The scenery.cfg folder is treated as the install root: the autogen data, propdefs
            // and each area's Local path are resolved from it.
            string fsxRootPath = Path.GetDirectoryName(sceneryCfgPath);
            string outputRootPath = Path.Combine(outputPath, "FSX World");
            string outputTexturePath = Path.Combine(outputRootPath, "scenery", "World", "texture");

            // One set collects shape ids from all lclookup streams, so a shape present in any of
            // them counts as known; ids in terrain.cfg outside that set only produce warnings, and
            // the conversion goes on.
            HashSet<Guid> flightShapeIds = new HashSet<Guid>();
            foreach (Stream lclookup in lclookups)
            {
                GetVectorShapeIdsFromLclookup(lclookup, flightShapeIds);
            }
            HashSet<Guid> fsxShapeIds = new HashSet<Guid>();
            GetVectorShapeIdsFromTerrainCfg(terrainCfgPath, fsxShapeIds);
            foreach (Guid shapeId in fsxShapeIds.Where(x => !flightShapeIds.Contains(x)))
            {
                logger.WriteLine(ILogger.Level.Warning, "Vector shape {0} has no counterpart in Flight", shapeId);
            }

            List<SceneryArea> areas = ReadSceneryAreas(sceneryCfgPath);
            // Every bgl of every existing area is registered before any area is converted, so the
            // library pass covers all areas before the first conversion starts.
            m_modelIdToBglPath = new Dictionary<Guid, string>();
            foreach (SceneryArea area in areas.Where(x => Directory.Exists(x.sceneryPath)))
            {
                foreach (string bgl in Directory.GetFiles(area.sceneryPath, "*.bgl"))
                {
                    AddModelLibrary(bgl);
                }
            }

            HashSet<Guid> modelReferences = new HashSet<Guid>();
            HashSet<Guid> autogenReferences = new HashSet<Guid>();
            // Areas are handled in scenery.cfg order; a missing scenery or texture folder skips
            // just that half of the area, and progress still advances.
            for (int i = 0; i < areas.Count; i++)
            {
                SceneryArea area = areas[i];
                logger.WriteLine(ILogger.Level.Verbose, "Converting scenery area {0}", area.sceneryPath);
                if (Directory.Exists(area.sceneryPath))
                {
                    // The output folder is named after the last segment of the area's Local path:
                    // Local "Scenery\Global" gives sceneryPath root\Scenery\Global\scenery and
                    // output FSX World\scenery\Global. Two areas ending in the same folder name
                    // write into the same output folder.
                    string outputSceneryPath = Path.Combine(outputRootPath, "scenery", Path.GetFileName(Path.GetDirectoryName(area.sceneryPath)));
                    foreach (string bgl in Directory.GetFiles(area.sceneryPath, "*.bgl"))
                    {
                        string name = Path.GetFileName(bgl);
                        // Only bgl names starting with OBX, APX or CVX, in any case, are
                        // converted, and only these contribute model references; other bgl files
                        // are only registered as libraries.
                        if (name.StartsWith("OBX", StringComparison.OrdinalIgnoreCase) || name.StartsWith("APX", StringComparison.OrdinalIgnoreCase) || name.StartsWith("CVX", StringComparison.OrdinalIgnoreCase))
                        {
                            ConvertFSXBglToFlight(bgl, Path.Combine(outputSceneryPath, name));
                            modelReferences.UnionWith(GetModelReferences(bgl));
                        }
                    }
                }
                if (Directory.Exists(area.texturePath))
                {
                    // Only the top level of the texture folder is scanned. .agn files are
                    // converted and add their autogen GUIDs to autogenReferences; .bmp files
                    // become .dds unless their name without extension is in filesToSkip; other
                    // extensions are ignored. All areas write into the one shared texture folder.
                    foreach (string file in Directory.GetFiles(area.texturePath))
                    {
                        string extension = Path.GetExtension(file);
                        if (extension.Equals(".agn", StringComparison.OrdinalIgnoreCase))
                        {
                            ConvertFSXAutogenAnnotationToFlight(file, Path.Combine(outputTexturePath, Path.GetFileName(file)), autogenReferences);
                        }
                        else if (extension.Equals(".bmp", StringComparison.OrdinalIgnoreCase) && !filesToSkip.Contains(Path.GetFileNameWithoutExtension(file)))
                        {
                            ConvertTexture(file, Path.Combine(outputTexturePath, Path.GetFileNameWithoutExtension(file) + ".dds"));
                        }
                    }
                }
                // The area loop fills the first 80% of the range: with 4 areas the reports are
                // 0.2, 0.4, 0.6 and 0.8. With no areas the loop body never runs, so nothing
                // divides by zero. The rest covers autogen resolution and model conversion.
                // Reports go through the progress argument, not the Progress property.
                progress.Report(0.8 * (i + 1) / areas.Count);
            }

            // Autogen references are resolved only after every area has been scanned, so
            // references from all .agn files are expanded together; the union with placement
            // references means a model named by both is passed once.
            modelReferences.UnionWith(ConvertFSXAutogenReferencesToModelReferences(fsxRootPath, autogenReferences, new Dictionary<Guid, Guid>(), vegetationGroupings, logger));
            // ConvertModels receives the texture path of every active area, whether or not that
            // folder exists.
            ConvertModels(modelReferences, areas.Select(x => x.texturePath).ToArray(), outputRootPath, logger);
            progress.Report(1.0);
        }

        /// <summary>
        /// Adds the ids of the vector shapes terrain.cfg defines (its sections holding a Guid key).
        /// </summary>
        public static void GetVectorShapeIdsFromTerrainCfg(string terrainCfgPath, HashSet<Guid> shapeIds)
        {
            // Keys are matched by name ignoring case, taking the first match in each section; a
            // malformed Guid value throws FormatException, and repeated ids collapse in the set.
            IniFile terrainCfg = new IniFile();
            terrainCfg.Load(File.OpenRead(terrainCfgPath), false);
            foreach (IniFile.IniSection section in terrainCfg.Sections)
            {
                IniFile.IniKey guid = section.Keys.FirstOrDefault(x => x.Name.Equals("Guid", StringComparison.OrdinalIgnoreCase));
                if (guid != null)
                {
                    shapeIds.Add(Guid.Parse(guid.Value));
                }
            }
        }

        #endregion

        #region Private fields

        private Dictionary<Guid, string> m_modelIdToBglPath;
        private SimProp.PropertySet conversionOptionsDoc;

        #endregion

        #region Private methods

        /// <summary>
        /// The active [Area.N] sections of scenery.cfg, in file order; Local is a folder relative to
        /// the install folder (written with \) holding scenery and texture.
        /// </summary>
        private static List<SceneryArea> ReadSceneryAreas(string sceneryCfgPath)
        {
            string fsxRootPath = Path.GetDirectoryName(sceneryCfgPath);
            IniFile sceneryCfg = new IniFile();
            sceneryCfg.Load(File.OpenRead(sceneryCfgPath), false);
            List<SceneryArea> areas = new List<SceneryArea>();
            // Area sections match the prefix "Area." in any case. A section without Local, or
            // whose Active is missing or anything other than TRUE in any case, is skipped.
            foreach (IniFile.IniSection section in sceneryCfg.Sections.Where(x => x.Name.StartsWith("Area.", StringComparison.OrdinalIgnoreCase)))
            {
                string local = section.Keys.Where(x => x.Name.Equals("Local", StringComparison.OrdinalIgnoreCase)).Select(x => x.Value).FirstOrDefault();
                string active = section.Keys.Where(x => x.Name.Equals("Active", StringComparison.OrdinalIgnoreCase)).Select(x => x.Value).FirstOrDefault();
                if (local != null && "TRUE".Equals(active, StringComparison.OrdinalIgnoreCase))
                {
                    // Local is split on backslashes and each segment passed separately to
                    // Path.Combine, so the resulting path uses the platform's own separator.
                    string areaPath = Path.Combine(new[] { fsxRootPath }.Concat(local.Split('\\')).ToArray());
                    areas.Add(new SceneryArea { sceneryPath = Path.Combine(areaPath, "scenery"), texturePath = Path.Combine(areaPath, "texture") });
                }
            }
            return areas;
        }

        /// <summary>
        /// Returns the model GUIDs that the given references stand for. The caller's set is only
        /// read, never modified.
        /// </summary>
        private static HashSet<Guid> ConvertFSXAutogenReferencesToModelReferences(string fsxRootPath,
            HashSet<Guid> setAutogenReferences, Dictionary<Guid, Guid> FSXToFlightMaterialVariationIds,
            HashSet<Guid> vegetationGroupings, ILogger logger)
        {
            // default.xml supplies the class-to-member table, and AutogenDescriptions.spb supplies
            // the groupings, regionalizations and seasonal models that have no counterpart; the
            // loop at the end consults both.
            HashSet<Guid> outputSet = new HashSet<Guid>();
            Dictionary<Guid, HashSet<Guid>> groupingsToModels = new Dictionary<Guid, HashSet<Guid>>();
            XmlDocument autogenDoc = new XmlDocument();
            autogenDoc.Load(Path.Combine(fsxRootPath, "Autogen", "default.xml"));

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
                Path.Combine(fsxRootPath, "Autogen", "AutogenDescriptions.spb"));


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
                Guid groupingGuid = Guid.Parse(ps.GetChildProperty("id").String);
                guidsToGroupings.Add(groupingGuid, ps);
            }


            IEnumerable<SimProp.PropertySet> regionalizations = autogenDescDoc.GetChildSets("Autogen.AutogenGroupings\\Regionalization");
            Dictionary<Guid, SimProp.PropertySet> guidsToRegs = new Dictionary<Guid, SimProp.PropertySet>();
            foreach (SimProp.PropertySet ps in regionalizations)
            {
                Guid regionalizationGuid = Guid.Parse(ps.GetChildProperty("id").String);
                guidsToRegs.Add(regionalizationGuid, ps);
            }

            HashSet<Guid> autogenReferences = setAutogenReferences;
            // Resolution runs in rounds: each round replaces the working set with the members of
            // the classes met in it, and ends when a round finds no classes. Example: reference C
            // is a class listing M1 and M2; round one puts M1 and M2 in the next set, and round
            // two finds neither in any table, so both go to outputSet. Because outputSet is a set,
            // a model reached through several classes appears once.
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
                        // A class may list other classes: they are expanded in the next round.
                        foreach (Guid modelGuid in groupingsToModels[reference])
                        {
                            newAutogenReferences.Add(modelGuid);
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

    /// <summary>
    /// Holds the two folders derived from one area's Local path; neither is checked for existence
    /// when built.
    /// </summary>
    internal struct SceneryArea
    {
        public string sceneryPath;
        public string texturePath;
    }
}
