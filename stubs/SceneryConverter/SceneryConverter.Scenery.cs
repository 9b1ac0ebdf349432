// Stand-in for the native core of SceneryConverter (not rebuilt): reading and writing the binary
// scenery files (BGL, .agn) and converting the models they hold. The files it reads are
// placeholders in a line form of their own, one record per line:
//   object {model id} <lat> <lon>    a placement of a library model (OBX)
//   airport <ICAO> <lat> <lon>       an airport (APX)
//   vector {shape id}                a vector shape (CVX, and lclookup-*.bgl in the simulator)
//   autogen {class id}               an autogen annotation (.agn)
//   model {model id} <name>          a library model: its MDL text follows, up to a line "end"
// A converted file keeps the placements, airports, vectors and annotations and drops the models,
// which become .model assets of their own; textures are handed to the DDSConverter stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace AlneRa
{
    public partial class SceneryConverter
    {
        public static void ConvertFSXBglToFlight(string inputPath, string outputPath)
        {
            WriteRecords(ReadRecords(inputPath).Where(x => x[0] != "model"), outputPath);
        }

        /// <summary>
        /// Adds the autogen class ids the annotation references to autogenReferences when given.
        /// </summary>
        public static void ConvertFSXAutogenAnnotationToFlight(string inputPath, string outputPath, HashSet<Guid> autogenReferences)
        {
            var records = ReadRecords(inputPath).Where(x => x[0] == "autogen").ToList();
            autogenReferences?.UnionWith(records.Select(x => Guid.Parse(x[1])));
            WriteRecords(records, outputPath);
        }

        public static void GetVectorShapeIdsFromLclookup(Stream lclookup, HashSet<Guid> shapeIds)
        {
            using (var reader = new StreamReader(lclookup))
                shapeIds.UnionWith(ReadRecords(reader).Where(x => x[0] == "vector").Select(x => Guid.Parse(x[1])));
        }

        /// <summary>
        /// Converts the models an OBX file places (found in the bgl files or folders of
        /// modelSearchPaths) into outputPath, then the OBX file itself.
        /// </summary>
        public void ConvertFSXOBXToFlight(string obxPath, string[] modelSearchPaths, string[] textureSearchPaths, string outputPath, ILogger logger, IProgress<double> progress)
        {
            m_modelIdToBglPath = new Dictionary<Guid, string>();
            foreach (string path in modelSearchPaths)
            {
                foreach (string bgl in Directory.Exists(path) ? Directory.GetFiles(path, "*.bgl") : new[] { path })
                    AddModelLibrary(bgl);
            }
            ConvertModels(GetModelReferences(obxPath), textureSearchPaths, outputPath, logger);
            progress.Report(0.5);
            ConvertFSXBglToFlight(obxPath, Path.Combine(outputPath, Path.GetFileName(obxPath)));
            progress.Report(1.0);
        }

        private void AddModelLibrary(string bglPath)
        {
            foreach (var record in ReadRecords(bglPath).Where(x => x[0] == "model"))
                m_modelIdToBglPath[Guid.Parse(record[1])] = bglPath;
        }

        private static IEnumerable<Guid> GetModelReferences(string bglPath)
        {
            return ReadRecords(bglPath).Where(x => x[0] == "object").Select(x => Guid.Parse(x[1]));
        }

        /// <summary>
        /// Each referenced model found in a library becomes outputPath\model\{id}.model with its
        /// .meta, its textures outputPath\texture\*.dds; models not found are logged.
        /// </summary>
        private void ConvertModels(IEnumerable<Guid> modelIds, string[] textureSearchPaths, string outputPath, ILogger logger)
        {
            var converter = new ModelConverter();
            converter.SetConversionOptions(logger, conversionOptionsDoc);
            foreach (Guid id in modelIds.Distinct())
            {
                string bglPath;
                if (!m_modelIdToBglPath.TryGetValue(id, out bglPath))
                {
                    logger.WriteLine(ILogger.Level.Warning, "Model {0} is in no model library", id);
                    continue;
                }
                var mdl = new MemoryStream(Encoding.UTF8.GetBytes(ReadModelText(bglPath, id)));
                converter.ConvertMDL(mdl, id.ToString(), textureSearchPaths, Path.Combine(outputPath, "texture"), logger, OutputTextureFormat.DDS, false, false);
            }
            foreach (var model in converter.Models)
            {
                string modelPath = Path.Combine(outputPath, "model", "{" + model.Key + "}.model");
                Directory.CreateDirectory(Path.GetDirectoryName(modelPath));
                File.WriteAllBytes(modelPath, model.Value.RawData);
                var meta = new AssetMetadata { ID = model.Key, Type = Asset.ToGuid(Asset.Type.Model), VirtualPath = modelPath };
                using (var stream = File.Create(modelPath + ".meta"))
                    meta.Save(stream);
            }
        }

        private static void ConvertTexture(string inputPath, string outputPath)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(outputPath));
            using (var input = File.OpenRead(inputPath))
            using (var output = File.Create(outputPath))
            {
                var fileType = DDSConverter.DDSConverter.FileType.Unknown;
                int format = 0, width = 0;
                DDSConverter.DDSConverter.ConvertTo(input, DDSConverter.DDSConverter.ConversionFlags.Normal, DDSConverter.DDSConverter.FileType.DDS, 0, 0, -1, -1, ref fileType, ref format, ref width, output);
            }
        }

        private static string ReadModelText(string bglPath, Guid id)
        {
            var text = new StringBuilder();
            bool inModel = false;
            foreach (string line in File.ReadLines(bglPath))
            {
                string[] fields = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (inModel && line.Trim() == "end")
                    break;
                if (inModel)
                    text.AppendLine(line);
                else if (fields.Length > 1 && fields[0] == "model" && Guid.Parse(fields[1]) == id)
                    inModel = true;
            }
            return text.ToString();
        }

        private static List<string[]> ReadRecords(string path)
        {
            using (var reader = new StreamReader(path))
                return ReadRecords(reader);
        }

        /// <summary>
        /// The record lines (a model's MDL text is skipped), split into fields.
        /// </summary>
        private static List<string[]> ReadRecords(TextReader reader)
        {
            var records = new List<string[]>();
            bool inModel = false;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] fields = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (inModel)
                    inModel = line.Trim() != "end";
                else if (fields.Length > 1)
                {
                    records.Add(fields);
                    inModel = fields[0] == "model";
                }
            }
            return records;
        }

        private static void WriteRecords(IEnumerable<string[]> records, string outputPath)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(outputPath)));
            File.WriteAllLines(outputPath, records.Select(x => string.Join(" ", x)));
        }
    }
}
