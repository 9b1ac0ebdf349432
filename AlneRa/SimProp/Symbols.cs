/*
 * Loads XML symbol files from one or more semicolon-separated directories into namespaces and type
 * definitions, and caches the result per path string for the process. The constructor opens each
 * top-level .xml file. Each file loads its includes recursively before its own namespace is
 * validated and registered, so the namespaces it includes already exist. Lookups then search the
 * registered namespaces by GUID or name, and the type definitions by name. A dynamic module is
 * created per instance and exposed to the rest of the assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Xml.Linq;

namespace AlneRa.SimProp
{
    /// <summary>
    /// A subset of SimProp symbols for use in parsing files.
    /// </summary>
    public class Symbols
    {
        public static
        Symbols Load(String symbolPath)
        {
            // A null or empty path selects the two default directories next to the assembly.
            if (String.IsNullOrEmpty(symbolPath))
            {
                symbolPath = DefaultSymbolPath;
            }

            // The lock covers both the cache check and construction, so concurrent callers with
            // the same path get one instance, and a new instance loads all its files while the
            // lock is held. The key is the exact string, so differently spelled paths to the same
            // folder load separately.
            lock (symbolSets)
            {
                if (symbolSets.ContainsKey(symbolPath))
                {
                    return symbolSets[symbolPath];
                }

                Symbols newSymbols = new Symbols(symbolPath);
                symbolSets.Add(symbolPath, newSymbols);
                return newSymbols;
            }
        }

        internal
        SymbolDef GetSymbolDef(Guid guid)
        {
            // Namespaces are searched in dictionary order and the first match wins; null means no
            // namespace defines the GUID.
            foreach (var namespaceDefKvp in nameToNamespaceDefs)
            {
                SymbolDef symbol = namespaceDefKvp.Value.GetLocalSymbolDef(guid);
                if (symbol != null)
                {
                    return symbol;
                }
            }

            return null;
        }

        internal
        NamespaceDef GetNamespaceDef(String name)
        {
            // Names match ignoring case; an unknown name throws KeyNotFoundException.
            return nameToNamespaceDefs[name];
        }

        /// <summary>
        /// The first namespace, in dictionary order, that knows a set of that name, or null.
        /// </summary>
        internal
        NamespaceDef GetNamespaceDefOfSet(String name)
        {
            return nameToNamespaceDefs.Values.FirstOrDefault(x => x.LookupSetDefByName(name) != null);
        }

        internal
        void GetNamespaceAndName(String name, out NamespaceDef newNamespace, out String newName)
        {
            // For example, "Ns.Item" gives namespace Ns and name Item; a name with no dot or with
            // two dots throws.
            String[] parts = name.Split('.');
            if (parts.Count() == 2)
            {
                newNamespace = GetNamespaceDef(parts[0]);
                newName = parts[1];
            }
            else
            {
                throw new Exception("Expected qualified SimProp symbol name including namespace");
            }
        }

        internal
        TypeDef LookupTypeDefByName(String name)
        {
            // Matching ignores case and takes the first hit in dictionary order; null if none
            // matches.
            var matching = typeDefs.Where(x => x.Value.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (matching.Count() > 0)
            {
                return matching.First().Value;
            }

            return null;
        }

        private static
        String DefaultSymbolPath
        {
            get
            {
                // CodeBase is a URI, so its path is unescaped to get a file path; the result is
                // two directories under SimPropSymbols, Flight then Toolkit, joined by ';' as Load
                // expects.
                UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                String path = Uri.UnescapeDataString(uri.Path);

                String flightSymbols = Path.Combine(Path.GetDirectoryName(path), "SimPropSymbols", "Flight");
                String toolkitSymbols = Path.Combine(Path.GetDirectoryName(path), "SimPropSymbols", "Toolkit");
                return flightSymbols + ';' + toolkitSymbols;
            }
        }

        private
        Symbols(String symbolPath)
        {
            AppDomain currentDomain = AppDomain.CurrentDomain;
            AssemblyName assemblyName = new AssemblyName("AlneRa.SimProp.Types");
            // The dynamic assembly is run-only: its module lives in memory for this instance and
            // is not saved.
            AssemblyBuilder newAssembly = currentDomain.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Run);
            moduleBuilder = newAssembly.DefineDynamicModule(assemblyName.Name);
            typeDefs = new Dictionary<Guid, TypeDef>();
            nameToNamespaceDefs = new Dictionary<String, NamespaceDef>(StringComparer.OrdinalIgnoreCase);
            // The dictionary of filenames to symbol definitions. This is necessary to enforce
            // that we don't include two definitions of the same file.
            var filenameToNamespaceDefs = new Dictionary<String, NamespaceDef>(StringComparer.OrdinalIgnoreCase);

            String[] symbolPaths = symbolPath.Split(';');
            // Directory.GetFiles throws if a listed directory does not exist; the query runs
            // lazily, once the loop below starts.
            var symbolFiles = symbolPaths.SelectMany(x => Directory.GetFiles(x, "*.xml"));

            // Opens a file by its bare name from the first directory that has it, so a name
            // present in two directories always resolves to the earlier one.
            OpenSymbolFile symbolIncludeFunctor = (String filename) =>
            {
                foreach (String path in symbolPaths)
                {
                    String fullPath = Path.Combine(path, filename);
                    if (File.Exists(fullPath))
                    {
                        return new FileStream(fullPath, FileMode.Open, FileAccess.Read);
                    }
                }
                throw new FileNotFoundException(String.Format("Could not find symbol file '{0}' in search paths {1}", filename, symbolPath), filename);
            };

            // Begin the recursive inclusion process for all top-level symbol files.
            foreach (String file in symbolFiles)
            {
                String filename = Path.GetFileName(file);
                // Files already pulled in as includes of an earlier file are skipped here; keys
                // are bare names, so same-named files in different directories load once.
                if (!filenameToNamespaceDefs.ContainsKey(filename))
                {
                    try
                    {
                        LoadSymbolsFromFile(filenameToNamespaceDefs, filename, symbolIncludeFunctor);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(String.Format("Failed to load symbol file '{0}' in search paths {1}", file, symbolPath), ex);
                    }
                }
            }
        }

        private
        void LoadSymbolsFromFile(Dictionary<String, NamespaceDef> filenameToNamespaceDef, String filename, OpenSymbolFile symbolIncludeFunctor)
        {
            if (filenameToNamespaceDef.ContainsKey(filename))
            {
                // A file is recorded, without its namespace, while its includes load, so an
                // include cycle comes back here and throws.
                throw new Exception("Trying to parse a file that has already been loaded: " + filename);
            }
            filenameToNamespaceDef.Add(filename, null);

            XDocument symbolSet;
            using (Stream symbolFileStream = symbolIncludeFunctor(filename))
            {
                symbolSet = XDocument.Load(symbolFileStream);
            }

            // TypeDef elements are taken at any depth; a GUID already registered by another file
            // makes Dictionary.Add throw.
            foreach (var typedefElement in symbolSet.Descendants("TypeDef"))
            {
                TypeDef typedef = new TypeDef(typedefElement);
                typeDefs.Add(typedef.Id, typedef);
            }

            List<String> includeFiles;
            NamespaceDef namespaceDef = new NamespaceDef(this, symbolSet.Root, out includeFiles);

            foreach (String includedFileName in includeFiles)
            {
                // A file recorded with null is still loading higher up the include chain, so it
                // goes to the recursive call, which throws on it.
                if (!filenameToNamespaceDef.ContainsKey(includedFileName) || filenameToNamespaceDef[includedFileName] == null)
                {
                    try
                    {
                        LoadSymbolsFromFile(filenameToNamespaceDef, includedFileName, symbolIncludeFunctor);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Failed to load symbol file '" + includedFileName + "'", ex);
                    }
                }
            }
            // Each include name maps to its now-loaded NamespaceDef, in the order the file listed
            // them.
            namespaceDef.Validate(symbolSet.Root, includeFiles.Select(x => filenameToNamespaceDef[x]).ToList());

            if (nameToNamespaceDefs.ContainsKey(namespaceDef.Name))
            {
                throw new Exception("Two propdefs exist with the same namespace: " + namespaceDef.Name);
            }

            nameToNamespaceDefs.Add(namespaceDef.Name, namespaceDef);
            // The file's namespace is recorded only after its whole include tree loaded and
            // validated.
            filenameToNamespaceDef[filename] = namespaceDef;
        }

        private delegate
        Stream OpenSymbolFile(String filename);

        internal
        ModuleBuilder moduleBuilder;

        private static readonly Dictionary<String, Symbols> symbolSets = new Dictionary<String, Symbols>();
        private Dictionary<Guid, TypeDef> typeDefs;
        private Dictionary<String, NamespaceDef> nameToNamespaceDefs;
    }
}
