/*
 * Maps each asset kind to a fixed Guid, a default file extension and a display name, and converts
 * between kinds and Guids both ways. The enum's integer value is the index into every table, so
 * going from kind to ID or extension is a direct array lookup. Going from an ID back to a kind is
 * a linear search. An unrecognised ID degrades to Unknown rather than failing.
 */
using System;
using System.Linq;

namespace AlneRa
{
    /// <summary>
    /// TypeIDs, TypeFileExtensions and TypeNames are parallel tables indexed by the Type value. A
    /// new Type member needs an entry at the same position in all three, or lookups land on the
    /// wrong kind.
    /// </summary>
    public static class Asset
    {
        /// <summary>
        /// Position equals the Type value. Config is 7, so TypeIDs[7] is the C5354E13 ID that
        /// ConfigAsset uses. Index 0 is Guid.Empty, so Unknown maps to the empty ID.
        /// </summary>
        public static readonly Guid[] TypeIDs = 
        {
            Guid.Parse("{00000000-0000-0000-0000-000000000000}"),
            Guid.Parse("{C05A557A-371C-4946-ABF3-078EF1DB7B5E}"),
            Guid.Parse("{F742E2BF-9723-4820-B678-8681EF7B3D62}"),
            Guid.Parse("{B083A657-C6E4-4AD4-93F3-8BCF61AE3629}"),
            Guid.Parse("{B1CDF304-D3AD-4AF3-90FA-D8BC6E2BF071}"),
            Guid.Parse("{CBE4B7E4-A2E7-4078-B031-BA309E04417A}"),
            Guid.Parse("{BBABBEB3-B295-4CC4-AE72-9DB62680CB44}"),
            Guid.Parse("{C5354E13-3570-4414-B7E7-5EE1FF032FF4}"),
            Guid.Parse("{FAAC47A8-FF97-411B-938C-CABD3AA77143}"),
            Guid.Parse("{149526D6-9DA3-E2B6-EE67-753BC8E1764E}"),
            Guid.Parse("{36EF08DD-F76D-4DD7-AE36-999BE101B48F}"),
            Guid.Parse("{BD37C5DF-10D5-44B6-94BA-CB55A6FEBB90}"),
            Guid.Parse("{4C4F5F62-A978-483E-9957-6604D12107A5}"),
            Guid.Parse("{CAEC7915-544F-4A0C-A847-E4C1E7A69A2D}"),
            Guid.Parse("{203F9E4F-6CA6-4871-8CF6-12EE9BBD38E3}"),
            Guid.Parse("{95A95F60-42CE-46F3-9549-5661693AE31B}"),
            Guid.Parse("{4E2F1A96-357C-4352-BF75-A4A82D447E2E}"),
            Guid.Parse("{3CE048D5-243F-473C-A434-157D145DFEB7}"),
            Guid.Parse("{493F150D-6CB0-6E18-D536-5E51E3052F8E}"),
            Guid.Parse("{77D674EE-455F-4548-8E0C-19B6BAFD03E2}"),
            Guid.Parse("{0710F63A-84AE-440E-A833-F38B003BA034}"),
            Guid.Parse("{FFA3F4BB-EF63-421A-8644-C5C07AB5F4C0}"),
            Guid.Parse("{0AE690DF-84B6-4D7A-BCE0-7957AF256BC9}"),
            Guid.Parse("{16101B95-FA6C-4EC7-B989-C08DEE92005B}"),
            Guid.Parse("{18FAB254-80D5-4EC0-B8CA-D14BE4A6B728}"),
            Guid.Parse("{B8B939B7-5A74-44BE-801E-1B78781B4616}"),
            Guid.Parse("{299DC5BE-D00F-4DD4-8C76-D7AF5D836C9A}"),
            Guid.Parse("{B4079602-BE2F-4A15-8421-AF32CBADDBF4}")
        };

        /// <summary>
        /// Members take implicit values 0 to 27 in declaration order. Reordering or inserting a
        /// member therefore shifts every later kind onto other entries of the three tables.
        /// </summary>
        public enum Type {
            Unknown,
            Livery,
            Material,
            MaterialVariation,
            Model,
            /// <summary>
            /// Value 5 selects TypeIDs[5], the same ID that GenericSimpropAsset declares in its
            /// AssetType attribute.
            /// </summary>
            GenericSimprop,
            Effect,
            Config,
            Texture,
            Sound,
            /// <summary>
            /// Panel (10), WeatherTheme (14), Gauge (15) and SkyVariation (19) are the kinds whose
            /// IDs GenericSimpropFactory registers. Those assets all load as GenericSimpropAsset
            /// property sets.
            /// </summary>
            Panel,
            Animation,
            SeasonalVariation,
            Mission,
            WeatherTheme,
            Gauge,
            ShaderPipeline,
            USM,
            DLL,
            SkyVariation,
            Cloud,
            /// <summary>
            /// Aircraft, value 21, also maps to ".xml". A file's extension alone therefore does not
            /// tell Aircraft from GenericSimprop.
            /// </summary>
            Aircraft,
            Paint,
            Submodel,
            Visual,
            FDk,
            Manifest,
            Autogen
        }

        /// <summary>
        /// GenericSimprop uses plain ".xml" rather than an extension of its own.
        /// </summary>
        public static string[] TypeFileExtensions = {
            ".unknown",
            ".livery",
            ".material",
            ".materialVar",
            ".model",
            ".xml",
            ".effect",
            ".cfg",
            ".dds",
            ".sound",
            ".panel",
            ".animation",
            ".seasonalVar",
            ".mission",
            ".weatherTheme",
            ".gauge",
            ".shaderPipeline",
            ".usm",
            ".dll",
            ".skyVar",
            ".cloud",
            ".xml",
            ".paint",
            ".submodel",
            ".visual",
            ".fdk",
            ".manifest",
            ".autogen"
        };

        /// <summary>
        /// Each entry is spelled exactly like its enum member, so TypeNames[(int)t] gives the same
        /// text as t.ToString() for any defined value.
        /// </summary>
        public static string[] TypeNames =
        {
            "Unknown",
            "Livery",
            "Material",
            "MaterialVariation",
            "Model",
            "GenericSimprop",
            "Effect",
            "Config",
            "Texture",
            "Sound",
            "Panel",
            "Animation",
            "SeasonalVariation",
            "Mission",
            "WeatherTheme",
            "Gauge",
            "ShaderPipeline",
            "USM",
            "DLL",
            "SkyVariation",
            "Cloud",
            "Aircraft",
            "Paint",
            "Submodel",
            "Visual",
            "FDk",
            "Manifest",
            "Autogen"
        };

        /// <summary>
        /// Extension method, so it can be called as Asset.Type.Config.ToGuid(), which returns the
        /// C5354E13 ID.
        /// </summary>
        public static Guid ToGuid(this Type type)
        {
            // A value outside 0..27 throws IndexOutOfRangeException.
            return TypeIDs[(int)type];
        }

        public static string GetDefaultFileExtension(this Type type)
        {
            // Indexes directly, the same way ToGuid does: Config (7) gives ".cfg" and Texture (8)
            // gives ".dds". A value outside 0..27 throws IndexOutOfRangeException.
            return TypeFileExtensions[(int)type];
        }

        /// <summary>
        /// Builds a new list from TypeIDs on every call and scans all 28 IDs in order, taking the
        /// first match. For example, the C5354E13 ID is found at index 7 and returns Config. The
        /// index-0 entry is Guid.Empty, so the empty ID also yields Unknown.
        /// </summary>
        public static Type ToAssetType(this Guid type)
        {
            // An unlisted ID makes FindIndex return -1, which is taken as Unknown, as Guid.Empty is.
            return (Type)Math.Max(0, TypeIDs.ToList().FindIndex(x => x == type));
        }
    }
}
