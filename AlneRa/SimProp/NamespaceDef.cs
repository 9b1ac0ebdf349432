/*
 * Holds one symbol namespace parsed from a SymbolDef XML element. The constructor reads its name
 * and the filenames of its SymbolInclude entries. A later Validate call receives the included
 * NamespaceDef objects, builds the property and set dictionaries keyed by id, and resolves each
 * set's property names into ids. Lookups search this namespace's properties first, then its sets,
 * then each included namespace in list order, recursing into their includes. PropertyDefs, SetDefs
 * and Includes stay null until Validate runs, so every lookup needs Validate to have been called
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;

namespace AlneRa.SimProp
{
    internal class NamespaceDef
    {
        /// <summary>
        /// Shared symbol registry: it is passed to each PropertyDef and PropertySetDef, and
        /// GetNamespaceAndName uses it to resolve a qualified prefix to another namespace.
        /// </summary>
        private Symbols symbols;
        /// <summary>
        /// Namespaces this one includes, assigned in Validate and searched in list order after the
        /// local dictionaries.
        /// </summary>
        private List<NamespaceDef> Includes;

        /// <summary>
        /// Reads only the name and the include filenames; property and set definitions are parsed
        /// later by Validate. The includeFiles list is handed back to the caller and is not stored
        /// here.
        /// </summary>
        internal NamespaceDef(Symbols symbols, XElement def, out List<string> includeFiles)
        {
            if (!String.Equals(def.Name.LocalName, "SymbolDef"))
                throw new InvalidDataException("Error parsing propdef, SymbolDef is missing.");

            this.symbols = symbols;
            Name = def.Attribute("name").Value;

            includeFiles = new List<string>();

            var fileDefs = def.Descendants("SymbolInclude");
            foreach (var file in fileDefs)
            {
                string filename = file.Attribute("filename").Value;
                // A missing filename or id attribute throws on .Value, and Guid.Parse throws on a
                // malformed id, so each include must carry both attributes.
                Guid id = Guid.Parse(file.Attribute("id").Value);

                // An include whose filename is empty or whose id equals Guid.Empty aborts parsing
                // of the whole SymbolDef instead of being skipped.
                if (filename != String.Empty && id != Guid.Empty)
                {
                    includeFiles.Add(filename);
                }
                else
                {
                    throw new InvalidDataException("Error parsing SymbolInclude");
                }
            }

        }

        internal void Validate(XElement def, List<NamespaceDef> includeNamespaceDefs)
        {
            Includes = includeNamespaceDefs;

            var propertyDefs = def.Descendants("PropertyDef");
            // Dictionary.Add throws on a repeated id, so ids must be unique among this namespace's
            // properties, and separately among its sets.
            PropertyDefs = new Dictionary<Guid, SymbolDef>();
            foreach (var property in propertyDefs)
            {
                PropertyDef pd = new PropertyDef(symbols, this, property);
                PropertyDefs.Add(pd.Id, pd);
            }

            // as of 10.0, the top level var is SetDef and not "SetDev". retaining SetDev for reverse compat however.
            var setDefs = def.Descendants("SetDef").Union(def.Descendants("SetDev"));
            SetDefs = new Dictionary<Guid, SymbolDef>();
            foreach (var set in setDefs)
            {
                PropertySetDef pd = new PropertySetDef(symbols, this, set);
                SetDefs.Add(pd.Id, pd);
            }

            // Look up all the properties in the property set
            foreach (var item in SetDefs)
            {
                PropertySetDef setDef = (PropertySetDef)item.Value;
                if (setDef.propertyNames == null)
                    continue;
                // A set based on an included set already holds the base's resolved ids.
                foreach(string propertyName in setDef.propertyNames.Skip(setDef.properties.Count))
                {
                    // Names resolve through LookupSymbolIDByName, so a listed name may match a
                    // property or a set, either here or in an include. For example, if
                    // propertyNames holds 5 entries and properties already holds 2, only the last
                    // 3 names are looked up and appended.
                    Guid nameGuid = LookupSymbolIDByName(propertyName);
                    if (nameGuid != Guid.Empty)
                        {
                            setDef.properties.Add(nameGuid);
                            continue;
                    }
                    // Any name that is defined nowhere in the include chain stops validation here.
                    throw new InvalidDataException(String.Format("Warning: Unknown property '{0}' in set '{1}' while processing symbol file '{2}'", propertyName, setDef.Name, this.Name));
                }
            }
        }

        internal string Name { get; private set; }
        internal Dictionary<Guid, SymbolDef> PropertyDefs { get; private set; }
        internal Dictionary<Guid, SymbolDef> SetDefs { get; private set; }


        /// <summary>
        /// Searches only this namespace, properties before sets, and returns null when neither
        /// dictionary holds the id.
        /// </summary>
        internal SymbolDef GetLocalSymbolDef(Guid guid)
        {
            SymbolDef value;
            if (PropertyDefs.TryGetValue(guid, out value))
                return value;
            else if (SetDefs.TryGetValue(guid, out value))
                return value;
            else
                return null;
        }

        /// <summary>
        /// Depth-first search: local definitions come first, then each include together with its
        /// own includes, in list order. The first hit wins.
        /// </summary>
        internal SymbolDef GetSymbolDef(Guid guid)
        {
            SymbolDef value = GetLocalSymbolDef(guid);

            if (value != null)
                return value;

            foreach (var includeNamespace in Includes)
            {
                value = includeNamespace.GetSymbolDef(guid);
                if (value != null)
                    return value;
            }
            return null;
        }

        /// <summary>
        /// Matching ignores case. When several entries match, the first in dictionary enumeration
        /// order is returned, and a property shadows a set with the same name.
        /// </summary>
        internal SymbolDef GetSymbolDef(string name)
        {
            // Brute force search through all symbols for a matching name
            var matchingPropDefs = PropertyDefs.Where(x => x.Value.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (matchingPropDefs.Count() > 0)
            {
                return matchingPropDefs.First().Value;
            }
            var matchingSetDefs = SetDefs.Where(x => x.Value.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (matchingSetDefs.Count() > 0)
            {
                return matchingSetDefs.First().Value;
            }

            // Look through the includes
            foreach (var item in Includes)
            {
                SymbolDef sd = item.GetSymbolDef(name);
                if (sd != null)
                {
                    return sd;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the same search order as GetSymbolDef(string) but returns the key. Guid.Empty means
        /// the name was not found anywhere in the include chain.
        /// </summary>
        internal Guid LookupSymbolIDByName(string name)
        {
            // Brute force search through all symbols for a matching name
            var matchingPropDefs = PropertyDefs.Where(x => x.Value.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (matchingPropDefs.Count() > 0)
            {
                return matchingPropDefs.First().Key;
            }
            var matchingSetDefs = SetDefs.Where(x => x.Value.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (matchingSetDefs.Count() > 0)
            {
                return matchingSetDefs.First().Key;
            }

            // Look through the includes
            foreach(var item in Includes)
            {
                Guid id = item.LookupSymbolIDByName(name);
                if (id != Guid.Empty)
                {
                    return id;
                }
            }
            return Guid.Empty;
        }

        /// <summary>
        /// Considers sets only, so a property with the same name is never returned. The cast holds
        /// because Validate fills SetDefs only with PropertySetDef values.
        /// </summary>
        internal PropertySetDef LookupSetDefByName(string name)
        {
            // Brute force search through all symbols for a matching name
            var matchingSetDefs = SetDefs.Where(x => x.Value.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (matchingSetDefs.Count() > 0)
            {
                return (PropertySetDef)(matchingSetDefs.First().Value);
            }

            // Look through the includes
            foreach (var item in Includes)
            {
                PropertySetDef psd = item.LookupSetDefByName(name);
                if (psd != null)
                {
                    return psd;
                }
            }
            return null;
        }

        /// <summary>
        /// For example, "Ns.Width" yields the namespace that symbols returns for "Ns" together with
        /// the name "Width", and "Width" yields this namespace. "a.b.c" splits into three parts and
        /// throws ArgumentException.
        /// </summary>
        internal void GetNamespaceAndName(string name, out NamespaceDef newNamespace, out string newName)
        {
            string[] parts = name.Split('.');
            if (parts.Count() == 2)
            {
                newNamespace = symbols.GetNamespaceDef(parts[0]);
                newName = parts[1];
                return;
            }
            else if (parts.Count() == 1)
            {
                newNamespace = this;
                newName = parts[0];
                return;
            }
            throw new ArgumentException("Invalid name", "name");
        }
    }
}
