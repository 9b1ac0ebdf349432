/*
 * Runs a command-line content converter. It parses the options, opens a logger over a log file and
 * the console, loads an optional conversion-options property set, and then branches on the mode,
 * compared without regard to case. Single-item modes hand the input and output paths straight to a
 * converter. Plural modes collect matching files under the input directory and write each one into
 * the output directory under the same file name. The world mode clears stale outputs by version,
 * checks the required add-ons, converts, splits the results into numbered paks and then exports or
 * installs the package. The listing modes compare source content with installed content and print
 * three sections.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using AlneRa;
using AlneRa.DDSConverter;
using AlneRa.SimProp;
using Ionic.Zip;

namespace ContentConverter
{
	/// <summary>
	/// Holds the entry point and three helpers that work only on their arguments; no state is kept
	/// between calls.
	/// </summary>
	class Program
	{
		/// <summary>
		/// Does nothing when the directory is absent.
		/// </summary>
		static void DeleteDirectoryAndFiles(string path)
		{
			if (Directory.Exists(path))
			{
				// The true flag makes the delete recursive, so a folder that still holds files or
				// subfolders is removed along with its contents instead of throwing.
				Directory.Delete(path, true);
			}
		}

		/// <summary>
		/// Recursively deletes only the files that pass the filter; the directories are left in
		/// place.
		/// </summary>
		static void DeleteFiles(string path, Func<string, bool> filter)
		{
			if (Directory.Exists(path))
			{
				// The filter receives each file's full path, so callers can match on folders as
				// well as on extensions. The pattern matches every file name.
				var allFiles = Directory.EnumerateFiles(path, "*.*", SearchOption.AllDirectories).Where(filter);
				foreach (var f in allFiles)
				{
					File.Delete(f);
				}
			}
		}

		/// <summary>
		/// Adds every file under outputRootPath that passes the filter to numbered paks named
		/// pakPrefix0, pakPrefix1 and so on. The first pak is created even when no file matches.
		/// </summary>
		static void PackFiles(AddonPackage package, string outputRootPath, string virtualPath, Func<string, bool> filter, string pakPrefix)
		{
			// Pak numbering starts at 0, and the first pak is opened before any file is examined.
			int numberPak = 0;
			var allFiles = Directory.EnumerateFiles(outputRootPath, "*.*", SearchOption.AllDirectories).Where(filter);
			var zip = package.ContentPak(pakPrefix + numberPak.ToString(), virtualPath);

			// These two counters describe only the pak currently being filled and are reset
			// whenever a new pak is started.
			long zipSize = 0;
			int fileCount = 0;
			foreach (string f in allFiles)
			{
				// The size is read from disk when the file is reached, so the split reflects the
				// files as they are at packing time.
				long fileSize = new FileInfo(f).Length;
				// A new pak is started before either the entry count reaches ushort.MaxValue or
				// the running byte total would reach 2146483647, so no pak reaches either bound; a
				// single file larger than that still goes alone into a fresh pak.
				if (fileCount >= ushort.MaxValue || zipSize + fileSize >= 2146483647L)
				{
					// For example, with files of 1,500,000,000 and 1,000,000,000 bytes, the second
					// check gives 2,500,000,000, which is at least 2146483647, so the second file
					// goes into pakPrefix1.
					numberPak++;
					zip = package.ContentPak(pakPrefix + numberPak.ToString(), virtualPath);
					zipSize = 0;
					fileCount = 0;
				}

				string directory = Path.GetDirectoryName(f);
				// Files directly in the root have a directory no longer than the root path and are
				// stored with no folder; deeper files keep their path relative to the root, minus
				// the separator.
				if (outputRootPath.Length >= directory.Length)
				{
					directory = "";
				}
				else
				{
					// For example, with root C:\out and file C:\out\model\a.model, the directory
					// is C:\out\model, and Substring(7) leaves "model" as the folder inside the
					// archive.
					directory = directory.Substring(outputRootPath.Length + 1);
				}

				// The second argument is the folder inside the archive. This keeps each file's
				// relative layout while all paks share the one virtual path.
				zip.AddFile(f, directory);
				// The totals are updated only after the file is added, so the next file's check
				// counts this one.
				zipSize += fileSize;
				fileCount++;
			}
		}

		/// <summary>
		/// The main thread runs in a single-threaded COM apartment.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Options options = new Options();
			// If parsing fails, the usage text is printed and the program exits before the log
			// file is created, so nothing is logged.
			if (!CommandLineParser.ParseArguments(args, options))
			{
				CommandLineParser.PrintUsage(options);
				return;
			}

			// The log file is created anew on every run. Three writers share one logger: the file,
			// whose first level follows the Verbose option, and standard output and standard
			// error, which use fixed levels.
			using (var outputToFile = new StreamWriter(options.LogPath))
			using (var logger = new Logger(new[]
			{
				new Logger.Writer(outputToFile, options.Verbose ? ILogger.Level.Verbose : ILogger.Level.Info, ILogger.Level.Error),
				new Logger.Writer(Console.Out, ILogger.Level.Info, ILogger.Level.Warning),
				new Logger.Writer(Console.Error, ILogger.Level.Error, ILogger.Level.Error)
			}))
			{
				// When no options file is present this stays null, and null is what every
				// converter below then receives.
				PropertySet conversionOptions = null;
				if (File.Exists(options.ConversionOptionsPath))
				{
					// Both branches log at Warning level, so the choice of options is visible in
					// every run's output.
					logger.WriteLine(ILogger.Level.Warning, "Using ConversionOptions {0}", options.ConversionOptionsPath);
					conversionOptions = PropertySet.Load(null, options.ConversionOptionsPath);
				}
				else
				{
					logger.WriteLine(ILogger.Level.Warning, "Missing ConversionOptions file.  Content may not be converted properly.");
				}

				// The mode is lowered with the invariant culture, so "Model" and "MODEL" select
				// the same case. An unknown mode falls to the default case, which prints usage.
				switch (options.Mode.ToLowerInvariant())
				{
					case "model":
					{
						// Every mode that needs both paths treats an empty or whitespace-only
						// value as missing and prints usage instead of converting.
						if (!string.IsNullOrWhiteSpace(options.Input) && !string.IsNullOrWhiteSpace(options.Output))
						{
							logger.WriteLine(ILogger.Level.Info, "Converting MDL '{0}' and outputing to '{1}'", options.Input, options.Output);
							var converter = new ModelConverter();
							// The options and the logger must be given to the converter before
							// ConvertMDL runs, because the conversion call does not take the
							// options itself.
							converter.SetConversionOptions(logger, conversionOptions);
							using (var input = File.OpenRead(options.Input))
							{
								// The PSD option picks the texture output format; without it, DDS
								// is used.
								converter.ConvertMDL(input, options.Input, options.TextureSearchPaths, "", logger, options.PSDTextures ? OutputTextureFormat.PSD : OutputTextureFormat.DDS, false, options.ModelOnly);
							}
							// The output is created only after the conversion returns, so a
							// conversion that throws leaves no new output file. File.Create
							// truncates any existing file.
							using (var stream = File.Create(options.Output))
							{
								// Only the first converted model is written out; with no models,
								// model.Value throws.
								var model = converter.Models.FirstOrDefault();
								// The model's raw bytes are written as they are, in a single Write
								// call.
								var data = model.Value.RawData;
								stream.Write(data, 0, data.Length);
							}
						}
						else
						{
							CommandLineParser.PrintUsage(options);
						}
					}
					break;

					case "copycollisiongeometry":
					{
						if (!string.IsNullOrWhiteSpace(options.Input) && !string.IsNullOrWhiteSpace(options.Output))
						{
							logger.WriteLine(ILogger.Level.Info, "Copying collision geometry from '{0}' to '{1}'", options.Input, options.Output);
							// Unlike the model mode, this converter gets no conversion options
							// before it is used.
							ModelConverter converter = new ModelConverter();
							// The output file must already exist; FileMode.Open does not create
							// it.
							using (var input = File.OpenRead(options.Input))
							using (var output = File.Open(options.Output, FileMode.Open))
							{
								// The input is only read, while the output is opened for both
								// reading and writing.
								converter.CopyCollisionGeometry(logger, input, output);
							}
						}
						else
						{
							CommandLineParser.PrintUsage(options);
						}
					}
					break;

					case "aircraft":
					{
						if (!string.IsNullOrWhiteSpace(options.Input) && !string.IsNullOrWhiteSpace(options.Output))
						{
							logger.WriteLine(ILogger.Level.Info, "Converting FSX aircraft '{0}' and outputing to '{1}'", options.Input, options.Output);
							var converter = new AircraftConverter();
							// The aircraft converter takes the options without a logger; the
							// logger is passed to the conversion call instead.
							converter.SetConversionOptions(conversionOptions);
							// Textures are always written as DDS here, whatever the PSD option
							// says.
							converter.ConvertFromFSX(options.Input, options.Output, OutputTextureFormat.DDS, logger);
						}
						else
						{
							CommandLineParser.PrintUsage(options);
						}
					}
					break;

					case "landmark":
					{
						// Both search-path arrays are also required. With a null array, ?.Length
						// gives null, and null > 0 is false, so a missing array leads to printing
						// usage.
						if (!string.IsNullOrWhiteSpace(options.Input) && !string.IsNullOrWhiteSpace(options.Output) && options.ModelSearchPaths?.Length > 0 && options.TextureSearchPaths?.Length > 0)
						{
							logger.WriteLine(ILogger.Level.Info, "Converting FSX scenery objects from '{0}' and outputing to '{1}'", options.Input, options.Output);
							var converter = new SceneryConverter();
							converter.SetConversionOptions(conversionOptions);
							// The Progress instance has no handler, so its reports go nowhere.
							converter.ConvertFSXOBXToFlight(options.Input, options.ModelSearchPaths, options.TextureSearchPaths, options.Output, logger, new Progress<double>());
						}
						else
						{
							CommandLineParser.PrintUsage(options);
						}
					}
					break;

					case "placement":
					{
						if (!string.IsNullOrWhiteSpace(options.Input) && !string.IsNullOrWhiteSpace(options.Output))
						{
							// Placement, airport and vector modes all call the same conversion
							// function; they differ only in the log line and in the file pattern
							// used by their plural forms.
							SceneryConverter.ConvertFSXBglToFlight(options.Input, options.Output);
						}
						else
						{
							CommandLineParser.PrintUsage(options);
						}
					}
					break;

					case "placements":
					{
						if (!string.IsNullOrWhiteSpace(options.Input) && !string.IsNullOrWhiteSpace(options.Output))
						{
							// The search is recursive, and Windows file-name patterns ignore case,
							// so obx*.bgl files match as well.
							var allFiles = Directory.GetFiles(options.Input, "OBX*.bgl", SearchOption.AllDirectories);
							foreach (var f in allFiles)
							{
								// Only the file name is kept, so two inputs with the same name in
								// different subfolders map to the same output path.
								var outputFileName = Path.Combine(options.Output, Path.GetFileName(f));
								SceneryConverter.ConvertFSXBglToFlight(f, outputFileName);
							}
						}
						else
						{
							CommandLineParser.PrintUsage(options);
						}
					}
					break;

					case "airport":
					{
						if (!string.IsNullOrWhiteSpace(options.Input) && !string.IsNullOrWhiteSpace(options.Output))
						{
							SceneryConverter.ConvertFSXBglToFlight(options.Input, options.Output);
						}
						else
						{
							CommandLineParser.PrintUsage(options);
						}
					}
					break;

					case "airports":
					{
						if (!string.IsNullOrWhiteSpace(options.Input) && !string.IsNullOrWhiteSpace(options.Output))
						{
							// The same flow as the placements mode, but it collects files that
							// start with APX.
							var allFiles = Directory.GetFiles(options.Input, "APX*.bgl", SearchOption.AllDirectories);
							foreach (var f in allFiles)
							{
								var outputFileName = Path.Combine(options.Output, Path.GetFileName(f));
								SceneryConverter.ConvertFSXBglToFlight(f, outputFileName);
							}
						}
						else
						{
							CommandLineParser.PrintUsage(options);
						}
					}
					break;

					case "vector":
					{
						if (!string.IsNullOrWhiteSpace(options.Input) && !string.IsNullOrWhiteSpace(options.Output))
						{
							logger.WriteLine(ILogger.Level.Info, "Convert FSX vector data from '{0}' and outputing to '{1}'", options.Input, options.Output);
							SceneryConverter.ConvertFSXBglToFlight(options.Input, options.Output);
						}
						else
						{
							CommandLineParser.PrintUsage(options);
						}
					}
					break;

					case "vectors":
					{
						if (!string.IsNullOrWhiteSpace(options.Input) && !string.IsNullOrWhiteSpace(options.Output))
						{
							// The same flow again, for files that start with CVX; this is the only
							// plural mode that logs each file it converts.
							var allFiles = Directory.GetFiles(options.Input, "CVX*.bgl", SearchOption.AllDirectories);
							foreach (var f in allFiles)
							{
								var outputFileName = Path.Combine(options.Output, Path.GetFileName(f));
								logger.WriteLine(ILogger.Level.Info, "Convert FSX vector data from '{0}' and outputing to '{1}'", f, outputFileName);
								SceneryConverter.ConvertFSXBglToFlight(f, outputFileName);
							}
						}
						else
						{
							CommandLineParser.PrintUsage(options);
						}
					}
					break;

					case "annotation":
					{
						if (!string.IsNullOrWhiteSpace(options.Input) && !string.IsNullOrWhiteSpace(options.Output))
						{
							// The third argument is passed as null here and in the plural
							// annotation mode.
							SceneryConverter.ConvertFSXAutogenAnnotationToFlight(options.Input, options.Output, null);
						}
						else
						{
							CommandLineParser.PrintUsage(options);
						}
					}
					break;

					case "annotations":
					{
						if (!string.IsNullOrWhiteSpace(options.Input) && !string.IsNullOrWhiteSpace(options.Output))
						{
							// Every .agn file anywhere under the input is converted into the flat
							// output directory.
							var allFiles = Directory.GetFiles(options.Input, "*.agn", SearchOption.AllDirectories);
							foreach (var f in allFiles)
							{
								var outputFileName = Path.Combine(options.Output, Path.GetFileName(f));
								SceneryConverter.ConvertFSXAutogenAnnotationToFlight(f, outputFileName, null);
							}
						}
						else
						{
							CommandLineParser.PrintUsage(options);
						}
					}
					break;

					case "texture":
					{
						if (!string.IsNullOrWhiteSpace(options.Input) && !string.IsNullOrWhiteSpace(options.Output))
						{
							// File.Create truncates an existing output before the conversion
							// writes to it.
							using (var input = File.OpenRead(options.Input))
							using (var output = File.Create(options.Output))
							{
								DDSConverter.FileType fileType = DDSConverter.FileType.Unknown;
								int format = 0;
								int width = 0;
								// Width and height of -1 are passed, and the detected type,
								// format and width come back by ref but are not used afterwards.
								DDSConverter.ConvertTo(input, DDSConverter.ConversionFlags.Normal, DDSConverter.FileType.MDL, 0, 0, -1, -1, ref fileType, ref format, ref width, output);
							}
						}
						else
						{
							CommandLineParser.PrintUsage(options);
						}
					}
					break;

					case "listfsxautogen2":
					{
						if (!string.IsNullOrWhiteSpace(options.Input) && !string.IsNullOrWhiteSpace(options.Output))
						{
							// The second list is written beside the main output under a fixed
							// name. If Output has no folder part, GetDirectoryName returns an
							// empty string and the file lands in the current directory.
							string flightOutputPath = Path.Combine(Path.GetDirectoryName(options.Output), "FlightAutogenList.csv");
							using (var input = File.OpenRead(options.Input))
							using (var output = File.Create(options.Output))
							using (var flightOutput = File.Create(flightOutputPath))
							{
								var doc = new XmlDocument();
								// Disabling the resolver stops the XML load from fetching external
								// DTDs or entities.
								doc.XmlResolver = null;
								// The input is read as an XML document whose classes are
								// enumerated further down.
								doc.Load(input);

								// This map holds target ids and names, and both the exact-match
								// test and the word guess below search it.
								var flightIdToName = new Dictionary<Guid, string>();
								
								{
									// Only autogen assets whose tags include the modeled-buildings
									// tag are read; assets with no tags are skipped.
									var assets = AssetLocator.Instance.GetAssetMetadatasByType(Asset.ToGuid(Asset.Type.Autogen));
									var modled = assets.Where(x => x.Tags != null && x.Tags.Contains("@ModeledBuildings"));
									foreach( var asset in modled )
									{
										var propSet = PropertySet.Load(null, FileLocator.Instance.OpenFile(asset.VirtualPath));
										// The groups are read from the Regionalization sets nested
										// inside the variation-groups set.
										var assetSets = propSet.GetChildSets("Autogen.MaterialVariationGroups\\Regionalization");
										// Commas in names are replaced because the output is
										// comma-separated; a duplicate id within one file throws
										// from ToDictionary, while duplicates across files are
										// overwritten, so the last file wins.
										var idToName = assetSets.ToDictionary(x => Guid.Parse(x.GetChildProperty("id").String), y => y.GetChildProperty("FriendlyName").String.Replace(',', ' '));
										foreach (var kv in idToName)
										{
											// The indexer overwrites rather than adds, which is
											// why a repeated id across files does not throw.
											flightIdToName[kv.Key] = kv.Value;
										}
									}
								}

								// This writer is flushed but not disposed; the using on
								// flightOutput closes the underlying stream.
								var writer = new StreamWriter(flightOutput);
								{
									// The companion CSV gets a section title and then a header row
									// before its rows.
									writer.WriteLine("Modelled");
									writer.WriteLine("Name,Id");
									foreach (var kv in flightIdToName)
									{
										writer.WriteLine(string.Format("{0},{1}", kv.Value, kv.Key));
									}
								}

								// Procedural names are kept apart from the modeled map and are
								// used only for the second section of the companion CSV, never for
								// matching.
								var proceduralNames = new Dictionary<Guid, string>();
								{
									var assets = AssetLocator.Instance.GetAssetMetadatasByType(Asset.ToGuid(Asset.Type.Autogen));
									var procedural = assets.Where(x => x.Tags != null && x.Tags.Contains("@ProceduralBuildings"));
									foreach (var asset in procedural)
									{
										var propSet = PropertySet.Load(null, FileLocator.Instance.OpenFile(asset.VirtualPath));
										// Here the groups are the direct child sets of the
										// variation-groups set, with no Regionalization level.
										var assetSets = propSet.GetChildSet("Autogen.MaterialVariationGroups").ChildSets;
										var idToName = assetSets.ToDictionary(x => Guid.Parse(x.GetChildProperty("id").String), y => y.GetChildProperty("FriendlyName").String.Replace(',', ' '));
										foreach (var kv in idToName)
										{
											proceduralNames[kv.Key] = kv.Value;
										}
									}
								}

								{
									// A blank line separates the second section from the first
									// within the same file.
									writer.WriteLine();
									writer.WriteLine("Procedural");
									writer.WriteLine("Name,Id");
									foreach (var kv in proceduralNames)
									{
										writer.WriteLine(string.Format("{0},{1}", kv.Value, kv.Key));
									}
									// The flush pushes the buffered text into the file stream
									// before the using block closes it.
									writer.Flush();
								}

								// Each class row gets nine columns, including two empty spacer
								// columns that match the blank headings.
								var outputWriter = new StreamWriter(output);
								outputWriter.WriteLine("FSX Class Name,FSX Id,,Flight Id,Width,Height,,Possible Flight Id,Possible Flight Name");
								// The path is relative to the document root. If a class lacks a
								// NAME or GUID node, SelectSingleNode returns null and the
								// InnerText read below throws.
								foreach (XmlNode autogenClass in doc.SelectNodes("AUTOGEN/REGION/CLASS"))
								{
									var name = autogenClass.SelectSingleNode("NAME");
									var guid = autogenClass.SelectSingleNode("GUID");

									// Commas are removed for the CSV, and the z_ and y_ markers
									// are dropped wherever they appear in the name, not only as
									// prefixes.
									var newName = name.InnerText.Replace(',', ' ').Replace("z_", "").Replace("y_", "");
									// The text is read as a braced GUID at fixed offsets: 8 hex
									// digits, then two 4-digit groups taken in swapped order
									// (offset 12 before 8), then the last 8 bytes with each 4-byte
									// run reversed, so the stored layout differs from Guid's own
									// field order.
									int a = int.Parse(guid.InnerText.Substring(0, 8), NumberStyles.HexNumber);
									// The offsets read only the first 32 characters, and all of
									// them must be hex digits. For example, text
									// 11223344AAAABBBB0102030405060708 gives a = 0x11223344, b
									// from BBBB and c from AAAA.
									short b = short.Parse(guid.InnerText.Substring(12, 4), NumberStyles.HexNumber);
									short c = short.Parse(guid.InnerText.Substring(8, 4), NumberStyles.HexNumber);
									// Bytes 16..23 of the text give d[3]..d[0] and bytes 24..31
									// give d[7]..d[4]; changing any offset yields a different id
									// and silently breaks the exact match against the asset ids.
									byte[] d = new byte[]
									{
										byte.Parse(guid.InnerText.Substring(22,2), NumberStyles.HexNumber),
										byte.Parse(guid.InnerText.Substring(20,2), NumberStyles.HexNumber),
										byte.Parse(guid.InnerText.Substring(18,2), NumberStyles.HexNumber),
										byte.Parse(guid.InnerText.Substring(16,2), NumberStyles.HexNumber),
										byte.Parse(guid.InnerText.Substring(30,2), NumberStyles.HexNumber),
										byte.Parse(guid.InnerText.Substring(28,2), NumberStyles.HexNumber),
										byte.Parse(guid.InnerText.Substring(26,2), NumberStyles.HexNumber),
										byte.Parse(guid.InnerText.Substring(24,2), NumberStyles.HexNumber)
									};
									// The bytes from that example are 04,03,02,01,08,07,06,05, so
									// the id prints as 11223344-bbbb-aaaa-0403-020108070605.
									Guid fsxId = new Guid(a, b, c, d);

									// Guid.Empty stands for no candidate; it later leaves the
									// guessed name column empty.
									Guid possibleFlightId = Guid.Empty;
									// An exact id match is preferred; only when it fails is a name
									// guess made from shared words.
									if (flightIdToName.ContainsKey(fsxId))
									{
										possibleFlightId = fsxId;
									}
									else
									{
										// Words are compared case-insensitively and the asset with
										// the highest count wins; ties keep the first asset seen,
										// and zero shared words leave the id as Guid.Empty.
										string[] fsxWords = newName.Split(new[] { ' ', ',' });

										// Because the counter starts at zero and the test is
										// strictly greater, an asset must share at least one word
										// to be picked. For example, "Office Tower Small" against
										// "small office" scores 2.
										int mostMatches = 0;
										foreach (var kv in flightIdToName)
										{
											string[] words = kv.Value.Split(new[] { ' ', ',' });
											int matches = 0;
											foreach (string word in fsxWords)
											{
												// This is the LINQ Contains overload that takes a
												// comparer, so "Tower" and "tower" count as the same
												// word.
												if (words.Contains(word, StringComparer.OrdinalIgnoreCase))
												{
													matches++;
												}
											}
											if (matches > mostMatches)
											{
												possibleFlightId = kv.Key;
												mostMatches = matches;
											}
										}
									}

									// The Flight Id column is filled only for an exact match; a
									// word-based guess appears in the Possible columns alone, so
									// readers can tell the two apart.
									var metadataString = string.Format("{0},{1},,{2},0,0,,{3},{4}", newName, fsxId, fsxId == possibleFlightId ? possibleFlightId.ToString() : "", possibleFlightId, possibleFlightId != Guid.Empty ? flightIdToName[possibleFlightId] : "");
									// The Width and Height columns are always written as 0.
									outputWriter.WriteLine(metadataString);
								}
								// The writer is flushed, not disposed; the using on output closes
								// the file.
								outputWriter.Flush();
							}
						}
						else
						{
							CommandLineParser.PrintUsage(options);
						}
					}
					break;

					case "fsx":
					{
						if (!string.IsNullOrWhiteSpace(options.Input) && !string.IsNullOrWhiteSpace(options.Output))
						{
							logger.WriteLine(ILogger.Level.Info, "Converting FSX terrain\\scenery\\autogen from '{0}' and outputing to '{1}'", options.Input, options.Output);
							try
							{
								// One fixed id is both the package id and, wrapped as a ContentID,
								// the key used to find an installed copy to replace.
								Guid fsxGuid = Guid.Parse("{29CFD9BC-3363-46BC-B219-CE34EAED5F36}");
								ContentID flightId = new ContentID(fsxGuid);

								// Conversion results are read back from this subfolder for
								// packing, and the status file lives there too.
								var outputDirectory = Path.Combine(options.Output, "FSX World");
								var tempOutputDirectory = Path.Combine(options.Output, "Temp");
								// The temp folder is emptied and recreated on every run, so
								// nothing from an earlier install step is left in it.
								if (Directory.Exists(tempOutputDirectory))
								{
									Directory.Delete(tempOutputDirectory, true);
								}
								Directory.CreateDirectory(tempOutputDirectory);

								Version currentConvertVersion = new Version(1, 0, 7, 0);
								Version previousConvertVersion = new Version(0, 0, 0, 0);
								string statusFile = Path.Combine(outputDirectory, "OutputStatus.txt");
								if (File.Exists(statusFile))
								{
									using (var inputStatus = new StreamReader(statusFile))
									{
										// If the line does not parse, TryParse sets the value to
										// null. Version's < operator treats null as lower than any
										// version, so all flags are set then too.
										Version.TryParse(inputStatus.ReadLine(), out previousConvertVersion);
									}
								}
								// Each output version bump lists which earlier outputs became
								// stale; a previous version below a threshold sets the matching
								// delete flags, so jumping several versions deletes the union of
								// their sets.
								if (previousConvertVersion < currentConvertVersion)
								{
									bool bDeleteModels = false;
									bool bDeleteOBXBGLs = false;
									bool bDeleteCVXBGLs = false;
									bool bDeleteDEMBGLs = false;
									bool bDeleteAPXBGLs = false;
									bool bDeleteAGN = false;
									bool bDeleteTerrainTextures = false;

									if (previousConvertVersion < new Version(1, 0, 7, 0))
									{
										bDeleteAGN = true;
									}
									if (previousConvertVersion < new Version(1, 0, 6, 0))
									{
										bDeleteAPXBGLs = true;
										bDeleteOBXBGLs = true;
									}
									if (previousConvertVersion < new Version(1, 0, 5, 0))
									{
										bDeleteAPXBGLs = true;
										bDeleteOBXBGLs = true;
									}
									if (previousConvertVersion < new Version(1, 0, 3, 0))
									{
										bDeleteModels = true;
										bDeleteAPXBGLs = true;
										bDeleteAGN = true;
									}
									if (previousConvertVersion < new Version(1, 0, 2, 0))
									{
										bDeleteAPXBGLs = true;
									}
									if (previousConvertVersion < new Version(1, 0, 1, 0))
									{
										bDeleteModels = true;
									}

									// The four model-related folders are deleted whole, not
									// filtered by file type.
									if (bDeleteModels)
									{
										DeleteDirectoryAndFiles(Path.Combine(outputDirectory, "material"));
										DeleteDirectoryAndFiles(Path.Combine(outputDirectory, "materialVar"));
										DeleteDirectoryAndFiles(Path.Combine(outputDirectory, "model"));
										DeleteDirectoryAndFiles(Path.Combine(outputDirectory, "texture"));
									}

									if (bDeleteOBXBGLs || bDeleteCVXBGLs || bDeleteDEMBGLs || bDeleteAPXBGLs)
									{
										// Only numbered files such as obx123.bgl are matched; the
										// separator in each pattern anchors the prefix to the
										// start of the file name.
										DeleteFiles(Path.Combine(outputDirectory, "scenery"), s =>
											bDeleteOBXBGLs && Regex.IsMatch(s, @"[\\/]obx[0-9]+\.bgl", RegexOptions.IgnoreCase) ||
											bDeleteCVXBGLs && Regex.IsMatch(s, @"[\\/]cvx[0-9]+\.bgl", RegexOptions.IgnoreCase) ||
											bDeleteDEMBGLs && Regex.IsMatch(s, @"[\\/]dem[0-9]+\.bgl", RegexOptions.IgnoreCase) ||
											bDeleteAPXBGLs && Regex.IsMatch(s, @"[\\/]apx[0-9]+\.bgl", RegexOptions.IgnoreCase));
									}

									if (bDeleteTerrainTextures || bDeleteAGN)
									{
										// Only this texture folder is searched, and extensions are
										// compared without regard to case.
										DeleteFiles(Path.Combine(outputDirectory, "scenery", "World", "texture"), s =>
										{
											string extension = Path.GetExtension(s);
											return bDeleteTerrainTextures && extension.Equals(".dds", StringComparison.OrdinalIgnoreCase) ||
											       bDeleteAGN && extension.Equals(".agn", StringComparison.OrdinalIgnoreCase);
										});
									}
								}

								// The status is written before the conversion runs, so a failed
								// run still records the current version and the next run skips the
								// stale-output cleanup.
								Directory.CreateDirectory(Path.GetDirectoryName(statusFile));
								// The StreamWriter overwrites the status file, which holds just
								// one line.
								using (var outputVersion = new StreamWriter(statusFile))
								{
									outputVersion.WriteLine(currentConvertVersion);
								}

								// FirstOrDefault gives null for an add-on that is not installed,
								// and the check below treats that the same as one that is
								// disabled.
								var shared = DLCManager.Instance.InstalledAddons.FirstOrDefault(x => x.AddonPackage.ID == new ContentID("B2101D64F9B60BE2BAA0671D710C0C957CFD3DA4"));
								var cold = DLCManager.Instance.InstalledAddons.FirstOrDefault(x => x.AddonPackage.ID == new ContentID("208FF0A175569D6E76AE2019A6EAE54F04A486F9"));
								var gridden = DLCManager.Instance.InstalledAddons.FirstOrDefault(x => x.AddonPackage.ID == new ContentID("2B2A32FCE7EFC6806355990BC540D1B586CE2A78"));
								var temperate = DLCManager.Instance.InstalledAddons.FirstOrDefault(x => x.AddonPackage.ID == new ContentID("DE89BCC501A1909CD3B5648582E66811B93831BC"));
								var universal = DLCManager.Instance.InstalledAddons.FirstOrDefault(x => x.AddonPackage.ID == new ContentID("F4CDE55C9A4158C4915759B1B3C00A49719EC8FF"));
								// All five add-ons must be installed and enabled, because their
								// textures and lclookup files are opened below and they are listed
								// as package dependencies.
								if (shared == null || !shared.Enabled ||
								    cold == null || !cold.Enabled ||
								    gridden == null || !gridden.Enabled ||
								    temperate == null || !temperate.Enabled ||
								    universal == null || !universal.Enabled)
								{
									logger.WriteLine(ILogger.Level.Error, "Error: Conversion requires the following Flight DLC to be installed, and enabled: Shared Resources, Temperate Climate LC, Gridden Urban LC, Universal LC, Cold CLimate LC");
									// This return leaves Main with nothing converted; the using
									// blocks still dispose the logger and the log file.
									return;
								}

								// The default HashSet comparer is case-sensitive, so names that
								// differ only in case count as different. Names repeated across
								// the add-ons collapse into one entry.
								HashSet<string> filesToSkip = new HashSet<string>();
								// Terrain textures whose names already exist in these add-ons are
								// collected so the converter can skip producing them.
								FileLocator.Instance.EnumerateFiles(@"Core\scenery\World\texture", x => filesToSkip.Add(Path.GetFileNameWithoutExtension(x.VirtualPath.Replace('\\', '/'))));
								FileLocator.Instance.EnumerateFiles(@"Temperate_Climate_Wilderness_LC\scenery\World\texture", x => filesToSkip.Add(Path.GetFileNameWithoutExtension(x.VirtualPath.Replace('\\', '/'))));
								FileLocator.Instance.EnumerateFiles(@"Gridded_Urban_LC\scenery\World\texture", x => filesToSkip.Add(Path.GetFileNameWithoutExtension(x.VirtualPath.Replace('\\', '/'))));
								FileLocator.Instance.EnumerateFiles(@"Universal_LC\scenery\World\texture", x => filesToSkip.Add(Path.GetFileNameWithoutExtension(x.VirtualPath.Replace('\\', '/'))));
								FileLocator.Instance.EnumerateFiles(@"Cold_Climate_Wilderness_LC\scenery\World\texture", x => filesToSkip.Add(Path.GetFileNameWithoutExtension(x.VirtualPath.Replace('\\', '/'))));

								// The five lookup streams are opened in a fixed order and handed
								// to the converter as one list.
								List<Stream> lclookups = new List<Stream>();
								lclookups.Add(FileLocator.Instance.OpenFile(@"Core\scenery\World\lclookup-Core.bgl"));
								lclookups.Add(FileLocator.Instance.OpenFile(@"Temperate_Climate_Wilderness_LC\scenery\World\lclookup-Temperate_Climate_Wilderness_LC.bgl"));
								lclookups.Add(FileLocator.Instance.OpenFile(@"Gridded_Urban_LC\scenery\World\lclookup-Gridded_Urban_LC.bgl"));
								lclookups.Add(FileLocator.Instance.OpenFile(@"Universal_LC\scenery\World\lclookup-Universal_LC.bgl"));
								lclookups.Add(FileLocator.Instance.OpenFile(@"Cold_Climate_Wilderness_LC\scenery\World\lclookup-Cold_Climate_Wilderness_LC.bgl"));

								// The ids of the vegetation material variation groups are passed
								// to the converter as the procedural set.
								var proceduralNames = new HashSet<Guid>(PropertySet.Load(null, FileLocator.Instance.OpenFile(@"Core\Repositories\Autogen\VegetationDescriptions.spb"))
									.GetChildSets("Autogen.MaterialVariationGroups\\Regionalization")
									.Select(x => Guid.Parse(x.GetChildProperty("id").String)));

								SceneryConverter converter = new SceneryConverter();
								converter.SetConversionOptions(conversionOptions);
								// The input folder must hold scenery.cfg and terrain.cfg at its
								// top level; the output root is passed, and packing reads the
								// named subfolder.
								converter.ConvertFSXSceneryToFlight(Path.Combine(options.Input, "scenery.cfg"), Path.Combine(options.Input, "terrain.cfg"), options.Output,
									filesToSkip, proceduralNames, lclookups, logger, new Progress<double>());

								logger.WriteLine(ILogger.Level.Info, "Generating addon files");
								// The package carries the same version that was written to the
								// status file.
								var package = new AddonPackage("FSX World", fsxGuid, currentConvertVersion);
								package.Author = "Microsoft";
								package.Description = "FSX converted content";
								package.URL = "www.content-tools.example";
								package.Dependencies.Add(new DLCDependency(new ContentID("B2101D64F9B60BE2BAA0671D710C0C957CFD3DA4"), new Version(0, 0, 0, 0), "Shared Resources", "http://download.xbox.com/content/4d5308d2/4d5308d2000a0000.cab"));
								package.Dependencies.Add(new DLCDependency(new ContentID("F4CDE55C9A4158C4915759B1B3C00A49719EC8FF"), new Version(0, 0, 0, 0), "Cold Climate Wilderness LC", "http://download.xbox.com/content/4d5308d2/4d5308d2000c0000.cab"));
								package.Dependencies.Add(new DLCDependency(new ContentID("2B2A32FCE7EFC6806355990BC540D1B586CE2A78"), new Version(0, 0, 0, 0), "Gridded Urban LC", "http://download.xbox.com/content/4d5308d2/4d5308d2000d0000.cab"));
								package.Dependencies.Add(new DLCDependency(new ContentID("208FF0A175569D6E76AE2019A6EAE54F04A486F9"), new Version(0, 0, 0, 0), "Temperate Climate Wilderness LC", "http://download.xbox.com/content/4d5308d2/4d5308d2000e0000.cab"));
								package.Dependencies.Add(new DLCDependency(new ContentID("DE89BCC501A1909CD3B5648582E66811B93831BC"), new Version(0, 0, 0, 0), "Universal LC", "http://download.xbox.com/content/4d5308d2/4d5308d2000f0000.cab"));
								// Each file type goes into its own group of paks, with the suffix
								// filters deciding membership; a file that matches no filter is
								// not packaged.
								PackFiles(package, outputDirectory, package.Name, x => x.EndsWith(".meta", StringComparison.OrdinalIgnoreCase), "FSXWorldMeta");
								// EndsWith compares the whole suffix, so .material does not pick
								// up .materialVar files, which go to the next group.
								PackFiles(package, outputDirectory, package.Name, x => x.EndsWith(".material", StringComparison.OrdinalIgnoreCase), "FSXWorldMaterial");
								PackFiles(package, outputDirectory, package.Name, x => x.EndsWith(".materialVar", StringComparison.OrdinalIgnoreCase), "FSXWorldMaterialVariation");
								PackFiles(package, outputDirectory, package.Name, x => x.EndsWith(".model", StringComparison.OrdinalIgnoreCase), "FSXWorldModel");
								PackFiles(package, outputDirectory, package.Name, x => x.EndsWith(".dds", StringComparison.OrdinalIgnoreCase), "FSXWorldTexture");
								// The scenery.cfg suffix test also matches any name ending in it,
								// not only the exact file.
								PackFiles(package, outputDirectory, package.Name, x => x.EndsWith(".bgl", StringComparison.OrdinalIgnoreCase) || x.EndsWith("scenery.cfg", StringComparison.OrdinalIgnoreCase), "FSXWorldScenery");
								PackFiles(package, outputDirectory, package.Name, x => x.EndsWith(".agn", StringComparison.OrdinalIgnoreCase), "FSXWorldAutogen");

								// With SaveAddon set, the package goes into a single file and
								// nothing installed is touched; otherwise it is installed straight
								// into the add-on folder.
								if (options.SaveAddon)
								{
									var addonPath = Path.Combine(options.Output, "FSXWorld.flightAddon");
									logger.WriteLine(ILogger.Level.Info, $"Writing .flightAddon to {addonPath}");
									package.Export(addonPath, "", new Progress<double>(), System.Threading.CancellationToken.None);
								}
								else
								{
									// When an older copy of this add-on is installed it is removed
									// first, and the add-ons that were enabled at that time are
									// enabled again after the refresh, because the uninstall
									// returns that list.
									List<ContentID> oldAddonEnabledList = null;

									// A non-null result means a copy is installed and must be
									// uninstalled before the new files are saved.
									if (DLCManager.Instance.GetAddon(flightId) != null)
									{
										logger.WriteLine(ILogger.Level.Info, "Uninstalling existing addon");
										// The uninstall fills the list of add-ons that were
										// enabled; it stays null when nothing was uninstalled.
										DLCManager.Instance.UninstallAddon(flightId, out oldAddonEnabledList, false, true);
									}

									logger.WriteLine(ILogger.Level.Info, "Writing addon files to the DLC folder");
									package.SaveToDLC(tempOutputDirectory, new Progress<double>(), System.Threading.CancellationToken.None);

									if (oldAddonEnabledList != null)
									{
										// The refresh runs before the ids are looked up, so
										// GetAddon sees the newly saved package.
										DLCManager.Instance.Refresh();
										foreach (var id in oldAddonEnabledList)
										{
											DLCManager.Instance.GetAddon(id).Enabled = true;
										}
									}
								}

								logger.WriteLine(ILogger.Level.Info, "Complete!");
							}
							catch (Exception ex)
							{
								// The messages of the whole inner-exception chain are logged,
								// followed by the stack trace of the innermost exception only.
								string stack = "";
								// For example, an outer error "A" with inner error "B" logs A and
								// B on separate lines, followed by B's stack trace.
								Exception current = ex;
								while (true)
								{
									stack += Environment.NewLine + current.Message;
									if (current.InnerException == null) break;
									current = current.InnerException;
								}
								stack += Environment.NewLine + current.StackTrace;

								logger.WriteLine(ILogger.Level.Error, "Error: FSX conversion failed: " + stack);
							}
						}
						else
						{
							CommandLineParser.PrintUsage(options);
						}
					}
					break;

					case "listlctextures":
					{
						// Nested maps group the variants first by the mapping path of the add-on
						// that supplies the file, then by the four-character key.
						var dlcTextures = new Dictionary<string, Dictionary<string, HashSet<string>>>();
						FileLocator.Instance.EnumerateFiles("", x =>
						{
							// The pattern matches names like 123a2bc4.dds: the first four
							// characters form the key and characters 5 and 6 are the variant; LM
							// variants are ignored.
							if (Regex.IsMatch(x.VirtualPath, @"[0-9][0-9][0-9][a-z]2[a-z][a-z][0-9][.]dds", RegexOptions.IgnoreCase))
							{
								// For example, 123a2bc4.dds gives the key "123A" from offsets 0 to
								// 3 and the variant "BC" from offsets 5 and 6; both are
								// upper-cased so comparisons ignore case.
								string key = Path.GetFileNameWithoutExtension(x.VirtualPath.Replace('\\', '/')).Substring(0, 4).ToUpperInvariant();
								string variant = Path.GetFileNameWithoutExtension(x.VirtualPath.Replace('\\', '/')).Substring(5, 2).ToUpperInvariant();
								if (variant != "LM")
								{
									if (!dlcTextures.ContainsKey(x.MappingVirtualPath))
									{
										// Inner maps and sets are created on first use, so an
										// add-on with no matching texture never appears.
										dlcTextures.Add(x.MappingVirtualPath, new Dictionary<string, HashSet<string>>());
									}
									if (!dlcTextures[x.MappingVirtualPath].ContainsKey(key))
									{
										dlcTextures[x.MappingVirtualPath].Add(key, new HashSet<string>());
									}
									dlcTextures[x.MappingVirtualPath][key].Add(variant);
								}
							}
						});

						// This merges the variants from every add-on under each key and drops the
						// per-add-on grouping for the comparison below.
						Dictionary<string, HashSet<string>> allDLCTextures = new Dictionary<string, HashSet<string>>();
						foreach (var x in dlcTextures)
						{
							Console.WriteLine(x.Key);
							foreach (var y in x.Value)
							{
								Console.WriteLine($"  {y.Key} ({string.Join(",", y.Value)})");
								if (!allDLCTextures.ContainsKey(y.Key))
								{
									allDLCTextures.Add(y.Key, new HashSet<string>());
								}
								allDLCTextures[y.Key].UnionWith(y.Value);
							}
						}

						var fsxTextures = new Dictionary<string, HashSet<string>>();
						var filteredFSXTextures = new Dictionary<string, HashSet<string>>();

						// Only the top level of the input folder is scanned, and the source side
						// matches .bmp rather than .dds.
						var allFiles = Directory.EnumerateFiles(options.Input);
						foreach (var f in allFiles)
						{
							if (Regex.IsMatch(f, @"[0-9][0-9][0-9][a-z]2[a-z][a-z][0-9][.]bmp", RegexOptions.IgnoreCase))
							{
								string key = Path.GetFileNameWithoutExtension(f).Substring(0, 4).ToUpperInvariant();
								string variant = Path.GetFileNameWithoutExtension(f).Substring(5, 2).ToUpperInvariant();
								if (variant != "LM")
								{
									if (!fsxTextures.ContainsKey(key))
									{
										fsxTextures.Add(key, new HashSet<string>());
									}
									// Every non-LM source variant is listed, while filtered ones
									// also go into the second map below.
									fsxTextures[key].Add(variant);

									// An FSX texture is listed as filtered when no add-on texture
									// shares its key and variant.
									if (!allDLCTextures.ContainsKey(key) || !allDLCTextures[key].Contains(variant))
									{
										if (!filteredFSXTextures.ContainsKey(key))
										{
											filteredFSXTextures.Add(key, new HashSet<string>());
										}
										filteredFSXTextures[key].Add(variant);
									}
								}
							}
						}

						// Three sections follow: all source textures, all target textures, and the
						// source textures that have no target counterpart.
						Console.WriteLine("FSX");
						foreach (var x in fsxTextures)
						{
							Console.WriteLine($"  {x.Key} ({string.Join(",", x.Value)})");
						}

						Console.WriteLine("Flight");
						foreach (var x in allDLCTextures)
						{
							Console.WriteLine($"  {x.Key} ({string.Join(",", x.Value)})");
						}

						Console.WriteLine("Filtered FSX");
						foreach (var x in filteredFSXTextures)
						{
							Console.WriteLine($"  {x.Key} ({string.Join(",", x.Value)})");
						}
					}
					break;

					case "listareas":
					{
						// A four-digit folder name in the path is taken as the area; paths
						// containing nvx or atx files are excluded on the Flight side.
						string pattern = @"[\\/](?<Area>[0-9][0-9][0-9][0-9])[\\/]";
						// Each area is a four-digit folder name; the separators on both sides keep
						// it from matching digits inside a file name.
						var flightAreas = new HashSet<string>();
						FileLocator.Instance.EnumerateFiles("", x =>
						{
							// Regex.Match returns the first such folder in the path, so only one
							// area is taken per file.
							Match m = Regex.Match(x.VirtualPath, pattern, RegexOptions.IgnoreCase);
							if (m.Success)
							{
								// The exclusion looks only for a backslash before nvx or atx, so
								// paths that use forward slashes are not excluded.
								if ((x.VirtualPath.IndexOf("\\nvx", StringComparison.OrdinalIgnoreCase) < 0) &&
								    (x.VirtualPath.IndexOf("\\atx", StringComparison.OrdinalIgnoreCase) < 0))
								{
									flightAreas.Add(m.Groups["Area"].Value);
								}
							}
						});

						var fsxPlacements = new HashSet<string>();
						var filteredFSXPlacements = new HashSet<string>();

						// The source side is searched recursively for .bgl files and has no nvx or
						// atx exclusion.
						var allFiles = Directory.EnumerateFiles(options.Input, "*.bgl", SearchOption.AllDirectories);
						foreach (var f in allFiles)
						{
							Match m = Regex.Match(f, pattern, RegexOptions.IgnoreCase);
							if (m.Success)
							{
								string area = m.Groups["Area"].Value;
								fsxPlacements.Add(area);
								// An area is filtered when the target has no file in the same
								// area.
								if (!flightAreas.Contains(area))
								{
									filteredFSXPlacements.Add(area);
								}
							}
						}

						Console.WriteLine("FSX");
						foreach (var x in fsxPlacements)
						{
							Console.WriteLine($"  {x}");
						}

						Console.WriteLine("Flight");
						foreach (var x in flightAreas)
						{
							Console.WriteLine($"  {x}");
						}

						Console.WriteLine("FSX Filtered");
						foreach (var x in filteredFSXPlacements)
						{
							Console.WriteLine($"  {x}");
						}
					}
					break;

					case "listareas2":
					{
						// The area is taken from the file name prefix here rather than from a
						// folder. For apx the digit after the four area digits must be 0.
						string[] patterns = new[]
						{
							@"[\\/]apx(?<Area>[0-9][0-9][0-9][0-9])0",
							@"[\\/]cvx(?<Area>[0-9][0-9][0-9][0-9])",
							@"[\\/]obx(?<Area>[0-9][0-9][0-9][0-9])",
						};
						// For example, apx12340.bgl gives area 1234 and cvx5678.bgl gives 5678,
						// while apx12341.bgl matches nothing.
						var flightAreas = new HashSet<string>();
						FileLocator.Instance.EnumerateFiles("", x =>
						{
							// Excluded paths are dropped before any pattern is tried, so they add
							// no area at all.
							if ((x.VirtualPath.IndexOf("\\nvx", StringComparison.OrdinalIgnoreCase) >= 0) ||
							    (x.VirtualPath.IndexOf("\\atx", StringComparison.OrdinalIgnoreCase) >= 0))
							{
								return;
							}

							foreach (var pattern in patterns)
							{
								// Every pattern is tried on each path, and all matches are added
								// rather than only the first one.
								Match m = Regex.Match(x.VirtualPath, pattern, RegexOptions.IgnoreCase);
								if (m.Success)
								{
									flightAreas.Add(m.Groups["Area"].Value);
								}
							}
						});

						var fsxPlacements = new HashSet<string>();
						var filteredFSXPlacements = new HashSet<string>();

						// The source side uses the same patterns, again recursively over .bgl
						// files.
						var allFiles = Directory.EnumerateFiles(options.Input, "*.bgl", SearchOption.AllDirectories);
						foreach (var f in allFiles)
						{
							// A path matching several patterns adds the same area once, since the
							// sets remove duplicates.
							foreach (var pattern in patterns)
							{
								Match m = Regex.Match(f, pattern, RegexOptions.IgnoreCase);
								if (m.Success)
								{
									string area = m.Groups["Area"].Value;
									fsxPlacements.Add(area);
									if (!flightAreas.Contains(area))
									{
										filteredFSXPlacements.Add(area);
									}
								}
							}
						}

						Console.WriteLine("FSX");
						foreach (var x in fsxPlacements)
						{
							Console.WriteLine($"  {x}");
						}

						Console.WriteLine("Flight");
						foreach (var x in flightAreas)
						{
							Console.WriteLine($"  {x}");
						}

						Console.WriteLine("FSX Filtered");
						foreach (var x in filteredFSXPlacements)
						{
							Console.WriteLine($"  {x}");
						}
					}
					break;

					case "listvectorshapes":
					{
						// This collects lookup files from seven content roots, two more than the
						// world conversion opens.
						List<FileEntry> lclookupFiles = new List<FileEntry>();
						FileLocator.Instance.EnumerateFiles(@"Core\scenery", x =>
						{
							// string.Contains is ordinal and case-sensitive, so a path with
							// LCLookup in upper case would be missed.
							if (x.VirtualPath.Contains("lclookup"))
							{
								lclookupFiles.Add(x);
							}
						});
						FileLocator.Instance.EnumerateFiles(@"Temperate_Climate_Wilderness_LC\scenery", x =>
						{
							if (x.VirtualPath.Contains("lclookup"))
							{
								lclookupFiles.Add(x);
							}
						});
						FileLocator.Instance.EnumerateFiles(@"Gridded_Urban_LC\scenery", x =>
						{
							if (x.VirtualPath.Contains("lclookup"))
							{
								lclookupFiles.Add(x);
							}
						});
						FileLocator.Instance.EnumerateFiles(@"Universal_LC\scenery", x =>
						{
							if (x.VirtualPath.Contains("lclookup"))
							{
								lclookupFiles.Add(x);
							}
						});
						FileLocator.Instance.EnumerateFiles(@"Cold_Climate_Wilderness_LC\scenery", x =>
						{
							if (x.VirtualPath.Contains("lclookup"))
							{
								lclookupFiles.Add(x);
							}
						});
						FileLocator.Instance.EnumerateFiles(@"Alaska_Shared\scenery", x =>
						{
							if (x.VirtualPath.Contains("lclookup"))
							{
								lclookupFiles.Add(x);
							}
						});
						FileLocator.Instance.EnumerateFiles(@"Alaska\scenery", x =>
						{
							if (x.VirtualPath.Contains("lclookup"))
							{
								lclookupFiles.Add(x);
							}
						});


						HashSet<Guid> flightShapeIds = new HashSet<Guid>();
						foreach (var x in lclookupFiles)
						{
							// Each lookup file adds its shape ids to one shared set, so duplicates
							// across files appear once.
							SceneryConverter.GetVectorShapeIdsFromLclookup(FileLocator.Instance.OpenFile(x), flightShapeIds);
						}

						HashSet<Guid> fsxShapeIds = new HashSet<Guid>();
						// Here the input option names the terrain configuration to read, not a
						// folder.
						SceneryConverter.GetVectorShapeIdsFromTerrainCfg(options.Input, fsxShapeIds);

						Console.WriteLine("FSX");
						foreach (Guid shapeId in fsxShapeIds)
						{
							Console.WriteLine($"  {shapeId}");
						}
						Console.WriteLine("Flight");
						foreach (Guid shapeId in flightShapeIds)
						{
							Console.WriteLine($"  {shapeId}");
						}
						// The filtered section lists, in the order of the source set, the source
						// shapes the target does not have.
						Console.WriteLine("FSX Filtered");
						foreach (Guid shapeId in fsxShapeIds)
						{
							if (!flightShapeIds.Contains(shapeId))
							{
								Console.WriteLine($"  {shapeId}");
							}
						}
					}
					break;

					default:
						// An unknown mode prints usage and converts nothing; the log file has
						// already been created at this point.
						CommandLineParser.PrintUsage(options);
						break;
				}
			}
		}
	}
}
