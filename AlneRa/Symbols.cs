/*
 * Loads every XML symbol file in a directory into type definitions and named namespace
 * definitions, then answers lookups against them. For one file, LoadSymbolsFromFile records its
 * TypeDef elements by Guid, builds its NamespaceDef, recursively loads its includes, validates it
 * against them and registers it. A filename-to-namespace map kept for one construction makes each
 * file load once, whether it is reached from the directory listing or as an include.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace AlneRa
{
    public class Symbols
    {
        private delegate System.IO.Stream OpenSymbolFile(string filename);

        private Dictionary<Guid, TypeDef> typeDefs;
        private Dictionary<String, NamespaceDef> nameToNamespaceDefs;

        internal Symbols(String symbolPath)
        {
            typeDefs = new Dictionary<Guid, TypeDef>();
            nameToNamespaceDefs = new Dictionary<string, NamespaceDef>(StringComparer.OrdinalIgnoreCase);
            var filenameToNamespaceDef = new Dictionary<string, NamespaceDef>(StringComparer.OrdinalIgnoreCase);
            var filenames = System.IO.Directory.GetFiles(symbolPath, "*.xml");

            // Every filename, include names too, is resolved against symbolPath, so includes are
            // looked up in the same directory.
            OpenSymbolFile symbolFileOpenFunctor = (filename) =>
            {
                return new System.IO.FileStream(System.IO.Path.Combine(symbolPath, filename), System.IO.FileMode.Open, System.IO.FileAccess.Read);
            };

            foreach (var xmlFullFilepath in filenames)
            {
                var filename = System.IO.Path.GetFileName(xmlFullFilepath);
                // Skips files already pulled in as includes of an earlier file, and filename keys
                // compare case-insensitively.
                if (!filenameToNamespaceDef.ContainsKey(filename))
                {
                    try
                    {
                        LoadSymbolsFromFile(filenameToNamespaceDef, filename, symbolFileOpenFunctor);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Failed to load symbol file '" + System.IO.Path.Combine(symbolPath, filename) + "'", ex);
                    }
                }
            }
        }

        internal SymbolDef GetSymbolDef(Guid guid)
        {
            // Returns the match from the first namespace that knows the Guid, in dictionary
            // enumeration order, or null if none does.
            foreach (var nspair in nameToNamespaceDefs)
            {
                var localDef = nspair.Value.GetLocalSymbolDef(guid);
                if (localDef != null)
                    return localDef;
            }

            return null;
        }

        internal NamespaceDef GetNamespaceDef(String name)
        {
            return nameToNamespaceDefs[name];
        }

        internal TypeDef LookupTypeDefByName(String name)
        {
            // A case-insensitive linear match over all types: when several match, the first in
            // enumeration order wins, and no match gives null.
            var typeQuery = typeDefs.Where(x => x.Value.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (typeQuery.Count() > 0)
                return typeQuery.First().Value;

            return null;
        }

        internal void GetNamespaceAndName(String name, out NamespaceDef newNamespace, out String newName)
        {
            var splits = name.Split(new char[] { '.' });
            // Only names with exactly one dot qualify, so "Core.Document" yields namespace "Core"
            // and name "Document", while "Document" or "a.b.c" throw, and an unknown namespace
            // throws from the dictionary lookup.
            if (splits.Count() == 2)
            {
                newNamespace = GetNamespaceDef(splits[0]);
                newName = splits[1];
                return;
            }

            throw new Exception("Expected qualified SimProp symbol name including namespace");
        }

        private void LoadSymbolsFromFile(Dictionary<string, NamespaceDef> filenameToNamespaceDef, string filename, OpenSymbolFile symbolIncludeFunctor)
        {
            var doc = XDocument.Load(symbolIncludeFunctor(filename));

            var nodes = doc.Descendants("TypeDef");

            // Load up the types
            foreach (var node in nodes)
            {
                TypeDef typeDef = new TypeDef(node);
                // Dictionary.Add throws when a Guid was already loaded from any earlier file.
                typeDefs.Add(typeDef.Id, typeDef);
            }

            // Load up the document def hierarchy
            List<String> referencedXmlFilenames;
            NamespaceDef namespaceDef = new NamespaceDef(this, doc.Root, out referencedXmlFilenames);
            {
                // Load any simprop symbol includes, inclusions must form a DAG (no circular references)
                foreach (var includeFilename in referencedXmlFilenames)
                {
                    // A file enters filenameToNamespaceDef only after its own includes finish, so
                    // this check skips completed files but not ones still being loaded.
                    if (!filenameToNamespaceDef.ContainsKey(includeFilename))
                    {
                        try
                        {
                            LoadSymbolsFromFile(filenameToNamespaceDef, includeFilename, symbolIncludeFunctor);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("Failed to load symbol file '" + includeFilename + "'", ex);
                        }
                    }
                }
            }

            // Runs after every include has been registered, so the lookup of each referenced
            // filename finds its NamespaceDef.
            namespaceDef.Validate(doc.Root, referencedXmlFilenames.Select(x => filenameToNamespaceDef[x]).ToList());

            // Adding a second namespace with the same name, compared case-insensitively, throws.
            nameToNamespaceDefs.Add(namespaceDef.Name, namespaceDef);
            filenameToNamespaceDef.Add(filename, namespaceDef);
        }
    }
}
