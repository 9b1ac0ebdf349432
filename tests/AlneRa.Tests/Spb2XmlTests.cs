using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace AlneRa.Tests
{
    public class Spb2XmlTests
    {
        static string RunProgram(params string[] args)
        {
            var main = Assembly.Load("spb2xml").EntryPoint;
            var output = new StringWriter();
            var saved = Console.Out;
            Console.SetOut(output);
            try { main.Invoke(null, new object[] { args }); }
            finally { Console.SetOut(saved); }
            return output.ToString();
        }

        [Fact]
        public void MissingArgumentPrintsUsage()
        {
            Assert.Contains("2fsx_spb", RunProgram("2xml"));
        }
    }
}
