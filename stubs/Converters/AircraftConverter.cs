// Stand-in for the native aircraft converter AircraftConverter (not rebuilt). It reads the older
// simulator's aircraft.cfg and, for each [fltsim.N] variation, converts the models of its model
// folder (model or model.<model=>) through the ModelConverter stand-in into
// <output>\<folder>\<name>.model, and their textures (texture or texture.<texture=>) into
// <output>\<texture folder>.
using System;
using System.IO;
using System.Linq;
using AlneRa.SimProp;

namespace AlneRa
{
    public class AircraftConverter
    {
        private PropertySet conversionOptions;

        public void SetConversionOptions(PropertySet conversionOptions)
        {
            this.conversionOptions = conversionOptions;
        }

        public void ConvertFromFSX(string aircraftCfgPath, string outputPath, OutputTextureFormat textureFormat, ILogger logger)
        {
            string aircraftPath = Path.GetDirectoryName(Path.GetFullPath(aircraftCfgPath));
            var aircraftCfg = new IniFile();
            aircraftCfg.Load(File.OpenRead(aircraftCfgPath), false);
            foreach (var section in aircraftCfg.Sections.Where(x => x.Name.StartsWith("fltsim.", StringComparison.OrdinalIgnoreCase)))
            {
                Func<string, string> folder = key =>
                {
                    string value = section.Keys.Where(x => x.Name.Equals(key, StringComparison.OrdinalIgnoreCase)).Select(x => x.Value).FirstOrDefault();
                    return string.IsNullOrEmpty(value) ? key : key + "." + value;
                };
                string modelFolder = folder("model"), textureFolder = folder("texture");
                logger.WriteLine(ILogger.Level.Info, "Converting {0} ({1}, {2})", section.Name, modelFolder, textureFolder);

                var converter = new ModelConverter();
                converter.SetConversionOptions(logger, conversionOptions);
                foreach (string mdl in Directory.GetFiles(Path.Combine(aircraftPath, modelFolder), "*.mdl"))
                {
                    using (var stream = File.OpenRead(mdl))
                        converter.ConvertMDL(stream, Path.GetFileNameWithoutExtension(mdl), new[] { Path.Combine(aircraftPath, textureFolder) }, Path.Combine(outputPath, textureFolder), logger, textureFormat, false, false);
                }
                foreach (var model in converter.Models.Values)
                {
                    string modelPath = Path.Combine(outputPath, modelFolder, model.MetaData.VirtualPath);
                    Directory.CreateDirectory(Path.GetDirectoryName(modelPath));
                    File.WriteAllBytes(modelPath, model.RawData);
                }
            }
        }
    }
}
