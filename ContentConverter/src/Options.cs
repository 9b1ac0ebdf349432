/*
 * Holds the settings for one content conversion run as attributed properties, each tied to a short
 * and a long switch name, with the positional Mode value choosing the kind of conversion. The
 * constructor fills defaults for verbosity, model-only output, the log file and the conversion
 * options file, so these hold unless something assigns the properties afterwards.
 */
using System.IO;
using System.Reflection;

using AlneRa;

namespace ContentConverter
{
    class Options
    {
        /// <summary>
        /// The conversion options file is looked for beside the entry assembly rather than in the
        /// working directory, so launching from elsewhere still finds it.
        /// </summary>
        public Options()
        {
            Verbose = false;
            ModelOnly = false;
            LogPath = Path.Combine(Logger.DefaultLogPath, "ContentConverter.log");
            // Assembly.GetEntryAssembly() returns null when there is no managed entry point, and
            // this line then throws.
            ConversionOptionsPath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "ConversionOptions.xml");
        }

        /// <summary>
        /// Whether this names a file or a directory depends on Mode, for example an FSX .mdl for
        /// model but an install directory for fsx.
        /// </summary>
        [Option('i', "input")]
        public string Input { get; set; }

        /// <summary>
        /// Like Input, this is a file for single-item modes and a directory for aircraft, landmark,
        /// fsx and the plural modes.
        /// </summary>
        [Option('o', "output")]
        public string Output { get; set; }

        [Option('v', "verbose", Required = false, Description = "Logging verbosity level")]
        public bool Verbose { get; set; }

        [Option('l', "log", Required = false, Description = "Log output path")]
        public string LogPath { get; set; }

        [Option('a', "saveAddon", Required = false, Description = "For use with FSX mode.  Instead of directly installing the converted content, builds a .flightAddon file in the output folder.")]
        public bool SaveAddon { get; set; }

        /// <summary>
        /// In the Mode usage text this appears only for the model mode, alongside /p for
        /// PSDTextures.
        /// </summary>
        [Option('f', "modelOnly", Required = false)]
        public bool ModelOnly { get; set; }

        [Option('p', "psd", Required = false)]
        public bool PSDTextures { get; set; }

        [Option('c', "conversionOptions", Required = false)]
        public string ConversionOptionsPath { get; set; }

        [Option('w', "terrainCfg", Required = false)]
        public string TerrainCfgPath { get; set; }

        /// <summary>
        /// The usage text asks for a semicolon delimited list, and only the landmark mode takes it.
        /// </summary>
        [Option('m', "modelSearchPaths", Required = false)]
        public string[] ModelSearchPaths { get; set; }

        /// <summary>
        /// Both the model and landmark modes take this to locate referenced textures.
        /// </summary>
        [Option('s', "textureSearchPaths", Required = false)]
        public string[] TextureSearchPaths { get; set; }

        /// <summary>
        /// Each line of the description, split by \r\n, pairs one mode name with its switches, and
        /// bracketed switches are optional.
        /// </summary>
        [Value(0, DisplayName = "Mode", Description = "\r\nmodel [/c:(path to conversion options xml)] [/modelOnly] [/p] /i:(path to FSX .mdl) /s:(semicolon delimited list of paths containing the referenced textures) /o:(output file for Flight .model)\r\naircraft [/c:(path to conversion options xml)] /i:(path to FSX aircraft.cfg) /o:(output folder for converted assets)\r\nlandmark [/c:(path to conversion options xml)] /i:(path to FSX OBX bgl) /m:(semicolon delimited list of paths to bgls containing the referenced models) /s:(semicolon delimited list of paths containing the referenced textures) /o:(path to directory for Flight OBX*.bgl and converted assets)\r\nplacement /i:(path to FSX OBX bgl) /o:(path to output Flight OBX bgl)\r\nplacements /i:(path to root directory containing FSX OBX*.bgls) /o:(path to directory to output Flight FSX*.bgls)\r\nairport /i:(path to FSX APX bgl) /o:(path to output Flight APX bgl)\r\nairports /i:(path to root directory containing FSX APX*.bgls) /o:(path to directory to output Flight APX*.bgls)\r\nvector /i:(path to FSX CVX bgl) /o:(path to output Flight CVX bgl)\r\nvectors /i:(path to root directory containing FSX CVX*.bgls) /o:(path to directory to output Flight CVX*.bgls)\r\nannotation /i:(path to FSX agn) /o:(path to output Flight agn file)\r\nannotations /i:(path to root directory containing FSX agn files) /o:(path to directory to output Flight agn files)\r\nfsx [/a] [/c:(path to conversion options xml)] /i:(path to FSX install directory) /o:(path to directory to output Flight files)")]
        public string Mode { get; set; }
    }

}
