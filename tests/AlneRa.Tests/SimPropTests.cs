using System;
using System.IO;
using System.Linq;
using System.Text;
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
  <SetDef name='Locale' id='{0112BAB6-DC96-4666-A780-54903C7B60EF}' basedOn='LocaleSpecificContentInfo'><property name='Note' /></SetDef>
  <SetDef name='Root' id='{40CBB06A-B29B-4E61-BBAA-55AB31911C00}' />
</SymbolDef>";

        static readonly string TestFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SimPropTestSymbols", "Test.xml");
        static readonly Symbols symbols = LoadSymbols();

        static string FindSampleSymbols()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "AlneRa.sln")))
                dir = dir.Parent;
            string root = Path.Combine(dir.FullName, "stubs", "sim", "SimPropSymbols");
            return Path.Combine(root, "Flight") + ";" + Path.Combine(root, "Toolkit");
        }

        static Symbols LoadSymbols()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(TestFile));
            File.WriteAllText(TestFile, TestSymbols);
            return Symbols.Load(SampleSymbols + ";" + Path.GetDirectoryName(TestFile));
        }

        static PropertySet Read(string xml)
        {
            return PropertySet.Load(symbols, new MemoryStream(Encoding.UTF8.GetBytes(xml)));
        }

        [Fact]
        public void SymbolFilesAreClosedAfterLoading()
        {
            File.Open(TestFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Fact]
        public void XmlSiblingsResolveInTheSetsNamespaceWithoutWhitespace()
        {
            var root = Read("<Test.Root><Asset.Metadata/><Note>a</Note><Locale><LocaleName>en-US</LocaleName></Locale></Test.Root>");
            Assert.Equal("a", root.GetChildProperty("Note").String);
            Assert.Equal("en-US", root.GetChildProperty(@"Locale\LocaleName").String);
        }

        [Fact]
        public void ULongKeepsValuesAboveInt32()
        {
            Assert.Contains(">4294967295<", Read("<Test.Root><Count>4294967295</Count></Test.Root>").ToXML());
        }

        [Fact]
        public void UnsetStringAndTimeWriteToBinary()
        {
            var doc = PropertySet.CreateDocument(symbols);
            doc.CreateChildProperty(@"Test.Root\Note");
            doc.CreateChildProperty(@"Test.Root\Time");
            var stream = new MemoryStream();
            doc.Save(stream, Format.FlightBinary);
            stream.Position = 0;
            Assert.Equal("", PropertySet.Load(symbols, stream).GetChildProperty(@"Root\Note").String);
        }

        [Fact]
        public void SetBasedOnAnIncludedSetFindsItsOwnProperties()
        {
            var locale = PropertySet.Create(symbols, "Test.Locale");
            Assert.Equal(new[] { "LocaleName", "Note" }, new[] { "LocaleName", "Note" }.Select(x => locale.CreateChildProperty(x).Name));
        }
    }
}
