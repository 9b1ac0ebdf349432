/*
 * Holds the command-line settings that Program fills through CommandLineParser: an optional symbol
 * directory given with -s, plus three positional values.
 */
using AlneRa;
namespace spb2xml
{
	internal class Options
	{
		[Option('s', "symbolSearchPath", Required = false, Description = "Path to the directory containing the simprop symbols to use.  Default: Use the symbol files from the Flight installation.")]
		public string SymbolSearchPath
		{
			get;
			set;
		}
		/// <summary>
		/// Positions 0, 1 and 2 fix the argument order: mode first, then the input path, then the
		/// output path.
		/// </summary>
		[Value(0, DisplayName = "Mode", Description = "\n2xml - Converts a SimProp document to xml\n2spb - Converts a SimProp document to Flight binary\n2fsx_spb - Converts a SimProp document to FSX binary")]
		public string Mode
		{
			get;
			set;
		}
		[Value(1, DisplayName = "Input", Description = "Path to the input file (either xml or spb depending on the mode).")]
		public string Input
		{
			get;
			set;
		}
		[Value(2, DisplayName = "Output", Description = "Path to the output file (either spb or xml depending on the mode).")]
		public string Output
		{
			get;
			set;
		}
	}
}
