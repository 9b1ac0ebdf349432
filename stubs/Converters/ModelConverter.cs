// Stand-in for the native model converter ModelConverter (not rebuilt). A model here is a
// placeholder in a line form of its own, one item per line:
//   id {model id}          the model's id (without it, an id is made from the model's name)
//   texture <file>         a texture the model uses
//   collision <values>     collision geometry
//   any other line         geometry, carried over as it is
// Converting keeps the lines, names each texture by the output format, and converts the textures
// (found in the search paths) through the DDSConverter stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using AlneRa.SimProp;

namespace AlneRa
{
    public class ModelConverter
    {
        private ILogger logger;
        private PropertySet conversionOptions;

        /// <summary>
        /// The converted models by id, in the order converted.
        /// </summary>
        public Dictionary<Guid, ModelAsset> Models { get; } = new Dictionary<Guid, ModelAsset>();

        public void SetConversionOptions(ILogger logger, PropertySet conversionOptions)
        {
            this.logger = logger;
            this.conversionOptions = conversionOptions;
        }

        /// <summary>
        /// Textures are written into outputTexturePath unless it is empty or modelOnly is set;
        /// reserved is not used by the stand-in.
        /// </summary>
        public void ConvertMDL(Stream mdl, string name, string[] textureSearchPaths, string outputTexturePath, ILogger logger, OutputTextureFormat textureFormat, bool reserved, bool modelOnly)
        {
            List<string> lines;
            using (var reader = new StreamReader(mdl))
                lines = reader.ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();

            string idLine = lines.FirstOrDefault(x => x.StartsWith("id "));
            Guid id = idLine != null ? Guid.Parse(idLine.Substring(3)) : new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(name)));
            for (int i = 0; i < lines.Count; i++)
            {
                if (lines[i].StartsWith("texture "))
                    lines[i] = "texture " + ConvertTexture(lines[i].Substring(8).Trim(), textureSearchPaths, modelOnly ? "" : outputTexturePath, textureFormat, logger);
            }

            var model = new ModelAsset(new AssetMetadata { ID = id, Type = Asset.ToGuid(Asset.Type.Model), VirtualPath = name + ".model" });
            model.RawData = Encoding.UTF8.GetBytes(string.Join("\n", lines) + "\n");
            Models[id] = model;
        }

        /// <summary>
        /// Replaces the collision lines of the target model with those of the source model.
        /// </summary>
        public void CopyCollisionGeometry(ILogger logger, Stream source, Stream target)
        {
            string[] sourceLines = new StreamReader(source).ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            string[] targetLines = new StreamReader(target).ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            var collision = sourceLines.Where(x => x.StartsWith("collision ")).ToList();
            logger.WriteLine(ILogger.Level.Verbose, "{0} collision lines copied", collision.Count);
            byte[] data = Encoding.UTF8.GetBytes(string.Join("\n", targetLines.Where(x => !x.StartsWith("collision ")).Concat(collision)) + "\n");
            target.SetLength(0);
            target.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Returns the texture's name in the output format; writes it into outputPath when that is
        /// not empty and the texture is found.
        /// </summary>
        private static string ConvertTexture(string texture, string[] searchPaths, string outputPath, OutputTextureFormat textureFormat, ILogger logger)
        {
            var fileType = textureFormat == OutputTextureFormat.PSD ? DDSConverter.DDSConverter.FileType.PSD : DDSConverter.DDSConverter.FileType.DDS;
            string outputName = textureFormat == OutputTextureFormat.Original ? texture : Path.ChangeExtension(texture, textureFormat == OutputTextureFormat.PSD ? ".psd" : ".dds");
            string inputPath = (searchPaths ?? new string[0]).Select(x => Path.Combine(x, texture)).FirstOrDefault(File.Exists);
            if (inputPath == null)
            {
                logger.WriteLine(ILogger.Level.Warning, "Texture {0} not found", texture);
            }
            else if (!string.IsNullOrEmpty(outputPath))
            {
                Directory.CreateDirectory(outputPath);
                using (var input = File.OpenRead(inputPath))
                using (var output = File.Create(Path.Combine(outputPath, outputName)))
                {
                    var nativeType = DDSConverter.DDSConverter.FileType.Unknown;
                    int format = 0, width = 0;
                    DDSConverter.DDSConverter.ConvertTo(input, DDSConverter.DDSConverter.ConversionFlags.Normal, fileType, 0, 0, -1, -1, ref nativeType, ref format, ref width, output);
                }
            }
            return outputName;
        }
    }
}
