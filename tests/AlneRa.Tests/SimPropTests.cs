/*
 * Tests the SimProp symbol loader and property sets against the sample symbol folders plus a
 * namespace of the tests' own. The static fields build on each other: SampleSymbols finds the
 * repository's sample folders, TestFile is written to the output folder, and symbols loads all
 * three folders as one semicolon-separated list. Every test reads or creates property sets against
 * that one Symbols instance. Read parses XML text, and round trips through ToXML or the binary
 * format show what is kept.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using AlneRa.SimProp;
using Xunit;

namespace AlneRa.Tests
{
    public class SimPropTests
    {
        /// <summary>The sample symbol folders in stubs/, found by walking up to the repository root.</summary>
        internal static readonly string SampleSymbols = FindSampleSymbols();

        /// <summary>A namespace of the tests' own, beside the sample, with a set based on an included one.</summary>
        const string TestSymbols = @"<SymbolDef name='Test' id='{C89BC97B-EAC2-409C-A3E8-A8F3A5F0D949}'>
  <SymbolInclude filename='DLC.xml' id='{100FCA6C-8DB0-44FC-8EEB-76AFA94EB51C}' />
  <PropertyDef name='Count' id='{3519F1E8-C0AE-4046-9A1B-03C6CA61C3B6}' type='ULONG' />
  <PropertyDef name='Note' id='{6FA7695A-7D46-4AF5-B129-E03E7811AC99}' type='STRING' />
  <PropertyDef name='Time' id='{57917CCC-025C-4417-93D5-8CB5DA9C8BDD}' type='FILETIME' />
  <TypeDef name='LLA' id='{06348BC2-D4F4-4B03-980A-454CBD8FE419}'><binding type='LATLONALT' /></TypeDef>
  <PropertyDef name='Position' id='{2684334A-297E-4C0A-848C-5B5522D35CEB}' type='LLA' />
  <SetDef name='Locale' id='{0112BAB6-DC96-4666-A780-54903C7B60EF}' basedOn='LocaleSpecificContentInfo'><property name='Note' /></SetDef>
  <SetDef name='Root' id='{40CBB06A-B29B-4E61-BBAA-55AB31911C00}' />
</SymbolDef>";

        static readonly string TestFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SimPropTestSymbols", "Test.xml");
        /// <summary>
        /// Static initializers run in text order; LoadSymbols reads SampleSymbols and TestFile, so
        /// this field must stay below both.
        /// </summary>
        static readonly Symbols symbols = LoadSymbols();

        static string FindSampleSymbols()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the output folder until AlneRa.sln appears; at the drive root Parent
            // is null and the next check throws.
            while (!File.Exists(Path.Combine(dir.FullName, "AlneRa.sln")))
                dir = dir.Parent;
            string root = Path.Combine(dir.FullName, "stubs", "sim", "SimPropSymbols");
            // Two folders joined by ';', the list form Symbols.Load takes.
            return Path.Combine(root, "Flight") + ";" + Path.Combine(root, "Toolkit");
        }

        static Symbols LoadSymbols()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(TestFile));
            File.WriteAllText(TestFile, TestSymbols);
            // The tests' own folder comes last in the list, beside the two sample folders.
            return Symbols.Load(SampleSymbols + ";" + Path.GetDirectoryName(TestFile));
        }

        static PropertySet Read(string xml)
        {
            // Wraps the markup's UTF-8 bytes in a MemoryStream, so tests can pass plain strings.
            return PropertySet.Load(symbols, new MemoryStream(Encoding.UTF8.GetBytes(xml)));
        }

        [Fact]
        public void SymbolFilesAreClosedAfterLoading()
        {
            // FileShare.None fails while any handle on Test.xml is still open, so this passes only
            // if loading released the file.
            File.Open(TestFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Fact]
        public void XmlSiblingsResolveInTheSetsNamespaceWithoutWhitespace()
        {
            // Children are unqualified and adjacent with no whitespace; Note and Locale resolve in
            // Test, and LocaleName through Locale's base set.
            var root = Read("<Test.Root><Asset.Metadata/><Note>a</Note><Locale><LocaleName>en-US</LocaleName></Locale></Test.Root>");
            Assert.Equal("a", root.GetChildProperty("Note").String);
            Assert.Equal("en-US", root.GetChildProperty(@"Locale\LocaleName").String);
        }

        [Fact]
        public void XmlRootMayBeABareSetName()
        {
            // "Root" without the "Test." prefix still resolves to the set.
            Assert.Equal("a", Read("<Root><Note>a</Note></Root>").GetChildProperty("Note").String);
        }

        [Fact]
        public void SymbolFilesIncludingEachOtherThrow()
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SimPropCycleSymbols");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "CycleA.xml"), "<SymbolDef name='CycleA'><SymbolInclude filename='CycleB.xml' id='{BE112ECF-BF4B-4AA6-880E-9CAA00BB2805}' /></SymbolDef>");
            File.WriteAllText(Path.Combine(dir, "CycleB.xml"), "<SymbolDef name='CycleB'><SymbolInclude filename='CycleA.xml' id='{76AF03EB-53ED-47F8-8BA4-5D3E50BE623C}' /></SymbolDef>");
            // Each file includes the other; loading must stop with an exception whose innermost
            // message says the file was already loaded.
            Assert.Contains("already been loaded", Assert.Throws<Exception>(() => Symbols.Load(dir)).GetBaseException().Message);
        }

        [Fact]
        public void NotationLlaIsReadWholeWithDotDecimalsInAnyCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so a culture-bound parse of "47.5"
            // would fail or misread it.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Func<string, double[]> position = text => Read("<Test.Root><Position>" + text + "</Position></Test.Root>")
                    .GetChildProperty("Position").Double.Select(x => Math.Round(x, 6)).ToArray();
                // W gives a negative longitude; altitude 1000 comes back as 304.8, the metre value
                // of 1000 feet.
                Assert.Equal(new[] { 47.5, -9.0, 304.8 }, position("N47.5,W9,1000"));
                // Degrees, minutes, seconds: 40 + 26/60 + 46.3/3600 = 40.446194, and 79 58 56
                // gives 79.982222; 100 becomes 30.48.
                Assert.Equal(new[] { 40.446194, 79.982222, 30.48 }, position("40 26 46.3,79 58 56,100"));
            }
            finally
            {
                // The culture belongs to the thread, so it is restored for tests that run after
                // this one.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void GridEditsAreStoredBeforeListenersHear()
        {
            var root = Read("<Test.Root><Note>a</Note><Count>1</Count></Test.Root>");
            // Grid keys end in the child's position: 0 for Note, 1 for Count.
            var note = root.GetProperties()["Note0"];
            string heard = null;
            // The handler reads the value back, so it sees "b" only if the store happens before
            // the event fires.
            note.AddValueChanged(root, (sender, e) => heard = (string)note.GetValue(root));
            note.SetValue(root, "b");
            Assert.Equal("b", heard);
            // 4000000000 is above Int32.MaxValue (2147483647) and must be written out unchanged.
            root.GetProperties()["Count1"].SetValue(root, 4000000000u);
            Assert.Contains(">4000000000<", root.ToXML());
        }

        [Fact]
        public void ULongKeepsValuesAboveInt32()
        {
            // 4294967295 is UInt32.MaxValue, the largest ULONG value.
            Assert.Contains(">4294967295<", Read("<Test.Root><Count>4294967295</Count></Test.Root>").ToXML());
        }

        [Fact]
        public void UnsetStringAndTimeWriteToBinary()
        {
            var doc = PropertySet.CreateDocument(symbols);
            // Note and Time are created but never assigned; saving to FlightBinary must not fail
            // on them.
            doc.CreateChildProperty(@"Test.Root\Note");
            doc.CreateChildProperty(@"Test.Root\Time");
            var stream = new MemoryStream();
            doc.Save(stream, Format.FlightBinary);
            stream.Position = 0;
            // Read back by the bare set name, the unset string comes back empty.
            Assert.Equal("", PropertySet.Load(symbols, stream).GetChildProperty(@"Root\Note").String);
        }

        [Fact]
        public void SetBasedOnAnIncludedSetFindsItsOwnProperties()
        {
            var locale = PropertySet.Create(symbols, "Test.Locale");
            // LocaleName comes from the base set in the included file and Note from Locale's own
            // declaration; each created child reports its short name.
            Assert.Equal(new[] { "LocaleName", "Note" }, new[] { "LocaleName", "Note" }.Select(x => locale.CreateChildProperty(x).Name));
            // A single property is refused a second time, also by its namespace-prefixed name.
            Assert.Throws<InvalidOperationException>(() => locale.CreateChildProperty("Test.Note"));
        }
    }
}
