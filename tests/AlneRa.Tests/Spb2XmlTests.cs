/*
 * Runs the spb2xml program inside the test process with console output captured, checks that bad
 * arguments print usage text, and checks that XML converted to binary in either mode converts back
 * to the same XML. Every conversion passes the SimPropTests symbol set with -s:.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using Xunit;

namespace AlneRa.Tests
{
    public class Spb2XmlTests
    {
        static string RunProgram(params string[] args)
        {
            // The spb2xml assembly is loaded by name and run through its entry point.
            var main = Assembly.Load("spb2xml").EntryPoint;
            var output = new StringWriter();
            var saved = Console.Out;
            // Console output is redirected so that the usage text can be returned, and the finally
            // block restores the original writer even when Invoke throws.
            Console.SetOut(output);
            // The arguments are wrapped in an object array because the entry point takes the whole
            // string array as its single parameter.
            try { main.Invoke(null, new object[] { args }); }
            finally { Console.SetOut(saved); }
            return output.ToString();
        }

        [Fact]
        public void MissingArgumentPrintsUsage()
        {
            // A mode with no file paths should print usage text that mentions the 2fsx_spb mode.
            Assert.Contains("2fsx_spb", RunProgram("2xml"));
        }

        [Fact]
        public void UnknownModePrintsUsage()
        {
            // The test expects 2XML, which differs from 2xml only in case, to be rejected with
            // usage text.
            Assert.Contains("2fsx_spb", RunProgram("-s:" + SimPropTests.SampleSymbols, "2XML", "in.xml", "out.xml"));
        }

        const string Document = @"<SimBase.Document>
  <Asset.Metadata>
    <id>{8E1F2C3A-0B4D-4E5F-9A6B-7C8D9E0F1A2B}</id>
    <Type>{FAAC47A8-FF97-411B-938C-CABD3AA77143}</Type>
    <Tag>livery</Tag>
    <Tag>red</Tag>
  </Asset.Metadata>
  <DLC.CompiledContent>
    <ContentID>A1</ContentID>
    <Dependencies>
      <ContentID>B2</ContentID>
    </Dependencies>
    <LocaleSpecificContentInfo>
      <LocaleName>en-US</LocaleName>
      <DisplayName>Sample add-on</DisplayName>
    </LocaleSpecificContentInfo>
  </DLC.CompiledContent>
</SimBase.Document>";

        [Theory]
        [InlineData("2spb", 2)]
        [InlineData("2fsx_spb", 1)]
        public void ConvertsToBinaryAndBackToXml(string mode, int format)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Each file name includes the mode so that the two theory cases write separate files.
            string xml = Path.Combine(dir, mode + ".in.xml"), spb = Path.Combine(dir, mode + ".spb"), back = Path.Combine(dir, mode + ".out.xml");
            File.WriteAllText(xml, Document);
            RunProgram("-s:" + SimPropTests.SampleSymbols, mode, xml, spb);
            // The 32-bit integer at byte offset 6 of the output must equal the case's format
            // number: 2 for 2spb and 1 for 2fsx_spb.
            Assert.Equal(format, BitConverter.ToInt32(File.ReadAllBytes(spb), 6));
            RunProgram("-s:" + SimPropTests.SampleSymbols, "2xml", spb, back);
            // Both sides are parsed and reserialized, so layout whitespace is ignored, but element
            // names, order and values must survive the round trip.
            Assert.Equal(XElement.Parse(Document).ToString(), XElement.Load(back).ToString());
        }
    }
}
