/*
 * Runs the ContentConverter program's modes through its entry point inside the test process, each
 * test writing into its own fresh folder under the sample install. Run swaps the console writers
 * to capture everything the program prints and always adds a log file option, so each mode leaves
 * its log in that folder. Inputs come from the fsx sample folder copied beside the test binaries.
 * Assertions compare converted files with their sources, check expected names, or match the
 * printed lists and usage text.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Ionic.Zip;
using Xunit;

namespace AlneRa.Tests
{
    // ContentConverter's modes through its Main, on the older simulator's sample (stubs/fsx, laid
    // beside the tests as fsx/) and the sample install.
    public class ContentConverterTests
    {
        /// <summary>
        /// The older simulator's sample content, found in the fsx folder beside the test binaries.
        /// </summary>
        static readonly string Fsx = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "fsx");
        static readonly string NL = Environment.NewLine;
        /// <summary>
        /// A unique folder per test instance; xUnit builds a new instance for each test, so no two
        /// tests share an output folder.
        /// </summary>
        readonly string output = Path.Combine(SampleInstall.Folder, "converted-" + Guid.NewGuid().ToString("N"));

        public ContentConverterTests()
        {
            Directory.CreateDirectory(output);
        }

        // ExecuteAssembly runs Main as the program's entry assembly, which Options reads.
        string Run(params string[] args)
        {
            // Both standard output and standard error go into the same writer, and the original
            // writers come back in the finally block even if the program throws.
            var console = new StringWriter();
            TextWriter savedOut = Console.Out, savedError = Console.Error;
            Console.SetOut(console);
            Console.SetError(console);
            // Every run also gets /l: pointing into the output folder, so the program's log file
            // lands there.
            try { AppDomain.CurrentDomain.ExecuteAssembly(Assembly.Load("ContentConverter").Location, args.Concat(new[] { "/l:" + Path.Combine(output, "ContentConverter.log") }).ToArray()); }
            finally { Console.SetOut(savedOut); Console.SetError(savedError); }
            return console.ToString();
        }

        static string Sample(string path)
        {
            // Sample paths are written with '/', split and joined again with the platform's
            // separator.
            return Path.Combine(new[] { Fsx }.Concat(path.Split('/')).ToArray());
        }

        /// <summary>
        /// Each case is invalid: an unknown mode, model without /i:, and landmark missing /m:,
        /// which the landmark test below passes.
        /// </summary>
        [Theory]
        [InlineData("bogus", "/i:x", "/o:y")]
        [InlineData("model", "/o:y")]
        [InlineData("landmark", "/i:x", "/o:y", "/s:z")]
        public void AWrongCallPrintsUsage(params string[] args)
        {
            Assert.Contains("Usage:", Run(args));
        }

        [Fact]
        public void ConvertsAModelNamingItsTexturesByTheOutputFormat()
        {
            // The target is first filled with 1000 bytes, more than the result, so an output
            // written over it without truncation would leave stale bytes and fail the equality.
            File.WriteAllText(Path.Combine(output, "sample.model"), new string('x', 1000));
            Run("model", "/i:" + Sample("SimObjects/Airplanes/Sample/model/sample.mdl"), "/s:" + Sample("SimObjects/Airplanes/Sample/texture"), "/o:" + Path.Combine(output, "sample.model"));
            // The converted model must equal its source except that the texture reference's .bmp
            // becomes .dds.
            Assert.Equal(File.ReadAllText(Sample("SimObjects/Airplanes/Sample/model/sample.mdl")).Replace("sample_t.bmp", "sample_t.dds"), File.ReadAllText(Path.Combine(output, "sample.model")));
        }

        [Fact]
        public void CopiesCollisionGeometryIntoAnExistingModel()
        {
            string target = Path.Combine(output, "target.model");
            File.WriteAllText(target, "triangles 0 1 2\n");
            Run("copycollisiongeometry", "/i:" + Sample("SimObjects/Airplanes/Sample/model/sample.mdl"), "/o:" + target);
            // The collision line is appended after the target's existing content, which is kept as
            // it was.
            Assert.Equal("triangles 0 1 2\ncollision box -5 -1 -5 5 2 5\n", File.ReadAllText(target));
        }

        [Fact]
        public void ConvertsAnAircraftWithEachVariationsTextures()
        {
            Run("aircraft", "/i:" + Sample("SimObjects/Airplanes/Sample/aircraft.cfg"), "/o:" + output);
            Assert.True(File.Exists(Path.Combine(output, "model", "sample.model")));
            // Each texture variation folder is carried over: texture.red's bitmap lands byte for
            // byte as texture.red/sample_t.dds.
            Assert.Equal(File.ReadAllBytes(Sample("SimObjects/Airplanes/Sample/texture.red/sample_t.bmp")), File.ReadAllBytes(Path.Combine(output, "texture.red", "sample_t.dds")));
        }

        [Fact]
        public void ConvertsALandmarkWithTheModelsItPlaces()
        {
            Run("landmark", "/i:" + Sample("Scenery/0501/scenery/OBX50100.bgl"), "/m:" + Sample("Scenery/0501/scenery"), "/s:" + Sample("Scenery/World/texture"), "/o:" + output);
            // Each placed model is written under the braced form of its id; the box expected here
            // shows the collision data was copied too.
            Assert.Contains("collision box 0 0 0 4 4 40", File.ReadAllText(Path.Combine(output, "model", "{11111111-0000-0000-0000-000000000001}.model")));
            Assert.Equal(File.ReadAllText(Sample("Scenery/0501/scenery/OBX50100.bgl")), File.ReadAllText(Path.Combine(output, "OBX50100.bgl")));
        }

        [Theory]
        [InlineData("placement", "Scenery/0501/scenery/OBX50100.bgl")]
        [InlineData("airport", "Scenery/0501/scenery/APX50100.bgl")]
        [InlineData("vector", "Scenery/0501/scenery/CVX5010.bgl")]
        [InlineData("annotation", "Scenery/World/texture/021230.agn")]
        public void ConvertsOneFile(string mode, string input)
        {
            string converted = Path.Combine(output, Path.GetFileName(input));
            Run(mode, "/i:" + Sample(input), "/o:" + converted);
            Assert.Equal(File.ReadAllText(Sample(input)), File.ReadAllText(converted));
        }

        [Theory]
        [InlineData("placements", "OBX50100.bgl,OBX60100.bgl")]
        [InlineData("airports", "APX50100.bgl")]
        [InlineData("vectors", "CVX5010.bgl")]
        [InlineData("annotations", "021230.agn")]
        public void ConvertsEveryFileOfAFolder(string mode, string files)
        {
            string log = Run(mode, "/i:" + Fsx, "/o:" + output);
            // Output files are listed by name and sorted, leaving out the run's own log; the
            // expected names are given in that order.
            Assert.Equal(files.Split(','), Directory.GetFiles(output, "*.*").Select(Path.GetFileName).Where(x => x != "ContentConverter.log").OrderBy(x => x));
            if (mode == "vectors")
                Assert.Contains(Path.Combine(output, files), log);
        }

        [Fact]
        public void ConvertsATextureOverALongerFile()
        {
            string converted = Path.Combine(output, "101b2su1.dds");
            // Pre-filling with a longer file checks, as with the model, that the result replaces
            // the whole file.
            File.WriteAllText(converted, new string('x', 1000));
            Run("texture", "/i:" + Sample("Scenery/World/texture/101b2su1.bmp"), "/o:" + converted);
            Assert.Equal(File.ReadAllBytes(Sample("Scenery/World/texture/101b2su1.bmp")), File.ReadAllBytes(converted));
        }

        [Fact]
        public void ListsTheAutogenClassesOfEveryRegionAgainstFlights()
        {
            string list = Path.Combine(output, "autogen.csv");
            File.WriteAllText(list, new string('x', 1000));
            Run("listfsxautogen2", "/i:" + Sample("Autogen/default.xml"), "/o:" + list);
            // The first line of the CSV is a header and is skipped; each remaining row lists one
            // autogen class.
            Assert.Equal(new[]
            {
                "Sample houses,22222222-0000-0000-0000-000001000000,,22222222-0000-0000-0000-000001000000,0,0,,22222222-0000-0000-0000-000001000000,Houses  small",
                "Sample sheds,22222222-0000-0000-0000-000002000000,,,0,0,,77777777-0000-0000-0000-000000000001,Wooden sheds"
            }, File.ReadAllLines(list).Skip(1));
            Assert.Contains("City blocks,77777777-0000-0000-0000-000000000002", File.ReadAllText(Path.Combine(output, "FlightAutogenList.csv")));
        }

        [Fact]
        public void FsxModeBuildsAFlightAddonAfterDroppingStaleOutput()
        {
            string world = Path.Combine(output, "FSX World");
            // Files left over from an earlier run at places this mode writes to; both must be gone
            // afterwards.
            string staleBgl = Path.Combine(world, "scenery", "0601", "OBX60100.bgl"), staleAgn = Path.Combine(world, "scenery", "World", "texture", "old.agn");
            Directory.CreateDirectory(Path.GetDirectoryName(staleBgl));
            Directory.CreateDirectory(Path.GetDirectoryName(staleAgn));
            File.WriteAllText(staleBgl, "");
            File.WriteAllText(staleAgn, "");

            Assert.Contains("Complete!", Run("fsx", "/a", "/i:" + Fsx, "/o:" + output));
            Assert.False(File.Exists(staleBgl) || File.Exists(staleAgn));
            // The shed is reached only through a class nested in another.
            Assert.True(File.Exists(Path.Combine(world, "model", "{11111111-0000-0000-0000-000000000003}.model")));
            // 101b2su1 is in the simulator already, 102b2su1 not.
            Assert.Equal(new[] { "102b2su1.dds" }, Directory.GetFiles(Path.Combine(world, "scenery", "World", "texture"), "*.dds").Select(Path.GetFileName));
            // The packed add-on is a zip archive, and it must hold the model package under
            // Content.
            using (var zip = ZipFile.Read(Path.Combine(output, "FSXWorld.flightAddon")))
                Assert.Contains("Content/FSXWorldModel0.pak", zip.EntryFileNames);
        }

        [Fact]
        public void FsxModeSavesIntoTheAddonFolder()
        {
            Assert.Contains("Complete!", Run("fsx", "/i:" + Fsx, "/o:" + output));
            // The add-on's folder name is the string form of this content id.
            var id = new ContentID(new Guid("{29CFD9BC-3363-46BC-B219-CE34EAED5F36}"));
            Assert.True(File.Exists(Path.Combine(SampleInstall.AddonFolder, id.ToString(), "Content", "FSXWorldScenery0.pak")));
        }

        [Fact]
        public void ListsTheLandClassTexturesFlightLacks()
        {
            // The printed list ends with the Flight and Filtered FSX sections, each holding one
            // land-class texture.
            Assert.EndsWith("Flight" + NL + "  101B (SU)" + NL + "Filtered FSX" + NL + "  102B (SU)" + NL, Run("listlctextures", "/i:" + Sample("Scenery/World/texture"), "/o:x"));
        }

        [Theory]
        [InlineData("listareas", "0601")]
        [InlineData("listareas2", "6010")]
        public void ListsTheAreasFlightLacks(string mode, string area)
        {
            // The two modes print the missing area in different forms, 0601 and 6010.
            Assert.EndsWith("FSX Filtered" + NL + "  " + area + NL, Run(mode, "/i:" + Fsx, "/o:x"));
        }

        [Fact]
        public void ListsTheVectorShapesFlightLacks()
        {
            Assert.EndsWith("FSX Filtered" + NL + "  55555555-0000-0000-0000-000000000002" + NL, Run("listvectorshapes", "/i:" + Sample("terrain.cfg"), "/o:x"));
        }
    }
}
