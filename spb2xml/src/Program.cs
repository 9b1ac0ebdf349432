/*
 * Converts one SimProp document from the command line: it parses Options, loads symbols, loads the
 * input as a PropertySet and saves it in the mode's format.
 */
using AlneRa;
using AlneRa.SimProp;
using System;
namespace spb2xml
{
	internal class Program
	{
		private static void Main(string[] args)
		{
			Options options = new Options();
			if (!CommandLineParser.ParseArguments(args, options))
			{
				CommandLineParser.PrintUsage(options);
				return;
			}
			Symbols symbols = Symbols.Load(options.SymbolSearchPath);
			// Mode matching is exact and case-sensitive, so "2XML" matches none of the branches.
			if (options.Mode.Equals("2xml"))
			{
				PropertySet.Load(symbols, options.Input).Save(options.Output, Format.XML);
				return;
			}
			if (options.Mode.Equals("2spb"))
			{
				PropertySet.Load(symbols, options.Input).Save(options.Output, Format.FlightBinary);
				return;
			}
			if (options.Mode.Equals("2fsx_spb"))
			{
				PropertySet.Load(symbols, options.Input).Save(options.Output, Format.FSXBinary);
				return;
			}
			// An unrecognised mode writes no output and prints usage instead.
			CommandLineParser.PrintUsage(options);
		}
	}
}
