/*
 * Builds one namespace of symbol definitions from a SymbolDef XML element in two stages. The
 * constructor reads the name and hands back the include file names, so the caller can load those
 * namespaces. Validate then receives them together with the same element and fills the property
 * and set dictionaries. It also turns set member names into GUIDs. Lookups search local
 * properties, then local sets, then each include in turn, and return the first match. Validate
 * must run before any lookup, because the dictionaries and Includes stay null until then.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace AlneRa
    {
    internal class NamespaceDef
        {
        private Symbols symbols;
        private List<NamespaceDef> Includes;

        /// <summary>
        /// Each SymbolInclude needs a non-empty filename and a non-empty GUID id, or
        /// InvalidDataException is thrown. An id that cannot be parsed makes Guid.Parse throw
        /// FormatException.
        /// </summary>
        internal NamespaceDef(Symbols symbols, XElement def, out List<string> includeFiles)
            {
            // Only the local name is checked, so any XML namespace on the element is accepted.
            if (!string.Equals(def.Name.LocalName, "SymbolDef")) throw new System.IO.InvalidDataException("Error parsing propdef, SymbolDef is missing.");

            this.symbols = symbols;
            Name = def.Attribute("name").Value;

            includeFiles = new List<string>();
            var incs = def.Descendants("SymbolInclude");
            foreach (var inc in incs)
                {
                var filename = inc.Attribute("filename").Value;
                var guid = Guid.Parse(inc.Attribute("id").Value);
                if (filename != string.Empty && guid != Guid.Empty)
                    {
                    includeFiles.Add(filename);
                    }
                else
                    throw new InvalidDataException("Error parsing SymbolInclude");
                }
            }

        internal void Validate(XElement def, List<NamespaceDef> includeNamespaceDefs)
            {
            // Includes is assigned first because the third pass resolves member names through
            // LookupSymbolIDByName, which falls through to the included namespaces.
            Includes = includeNamespaceDefs;

            // First pass is for the property definitions.
            var propDefs = def.Descendants("PropertyDef");
            PropertyDefs = new Dictionary<Guid, SymbolDef>();
            foreach (var pd in propDefs)
                {
                var propertyDef = new PropertyDef(symbols, this, pd);
                // A duplicate Id makes Dictionary.Add throw ArgumentException.
                PropertyDefs.Add(propertyDef.Id, propertyDef);
                }

            // Second pass is for the set definitions.
            var setDefs = def.Descendants("SetDef").Union(def.Descendants("SetDev")); // Also find the common spelling errors for SetDef with SetDev.
            // Union drops any element that matched both spellings, so no set is built twice.
            SetDefs = new Dictionary<Guid, SymbolDef>();
            foreach (var sd in setDefs)
                {
                var setDef = new PropertySetDef(symbols, this, sd);
                SetDefs.Add(setDef.Id, setDef);
                }

            // Third pass completes the set definitions.
            foreach (var sd in SetDefs)
                {
                var set = (PropertySetDef)sd.Value;
                // Sets that list no member names are left with whatever properties the constructor
                // gave them.
                if (set.propertyNames == null) continue;
                foreach (var sdName in set.propertyNames)
                    {
                    // Resolution also checks set names after property names, so a set name or a
                    // name from an include can become a member. Guid.Empty means nothing matched,
                    // and the InvalidDataException then ends validation.
                    var propertyDefId = LookupSymbolIDByName(sdName);
                    if (propertyDefId != Guid.Empty)
                        {
                        set.properties.Add(propertyDefId);
                        }
                    else
                        throw new InvalidDataException(string.Format("Warning: Unknown property '{0}' in set '{1}' while processing symbol file '{2}'", sdName, set.Name, this.Name));
                    }
                }
            }

        internal string Name { private set; get; }

        internal Dictionary<Guid, SymbolDef> PropertyDefs { private set; get; }

        internal Dictionary<Guid, SymbolDef> SetDefs { private set; get; }

        /// <summary>
        /// Searches only this namespace. If a GUID sits in both dictionaries, the property
        /// definition wins.
        /// </summary>
        internal SymbolDef GetLocalSymbolDef(Guid guid)
            {
            SymbolDef sd;
            if (PropertyDefs.TryGetValue(guid, out sd))
                return sd;
            if (SetDefs.TryGetValue(guid, out sd))
                return sd;
            return null;
            }

        internal SymbolDef GetSymbolDef(Guid guid)
            {
            var sd = GetLocalSymbolDef(guid);
            if (sd != null)
                return sd;

            // Each include searches its own includes in turn, so the search goes depth-first in
            // list order.
            foreach (var def in Includes)
                {
                sd = def.GetSymbolDef(guid);
                if (sd != null) return sd;
                }

            return null;
            }

        internal SymbolDef GetSymbolDef(string name)
            {
            // Names match case-insensitively, so "width" finds a definition named "Width".
            var matchingPropDefs = PropertyDefs.Where(x => x.Value.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (matchingPropDefs.Count() > 0)
                {
                return matchingPropDefs.First().Value;
                }

            var matchingSetDefs = SetDefs.Where(x => x.Value.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (matchingSetDefs.Count() > 0) return matchingSetDefs.First().Value;

            foreach (var def in Includes)
                {
                var sd = def.GetSymbolDef(name);
                if (sd != null) return sd;
                }

            return null;
            }

        /// <summary>
        /// Runs the same search as GetSymbolDef(string) but returns the key. Guid.Empty is the
        /// not-found result that Validate tests for.
        /// </summary>
        internal Guid LookupSymbolIDByName(string name)
            {
            var matchingPropDefs = PropertyDefs.Where(x => x.Value.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (matchingPropDefs.Count() > 0)
                {
                return matchingPropDefs.First().Key;
                }

            var matchingSetDefs = SetDefs.Where(x => x.Value.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (matchingSetDefs.Count() > 0) return matchingSetDefs.First().Key;

            foreach (var def in Includes)
                {
                var id = def.LookupSymbolIDByName(name);
                if (id != Guid.Empty) return id;
                }

            return Guid.Empty;
            }

        internal PropertySetDef LookupSetDefByName(string name)
            {
            var matchingSetDefs = SetDefs.Where(x => x.Value.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            // The cast relies on SetDefs holding only the PropertySetDef instances added in
            // Validate.
            if (matchingSetDefs.Count() > 0) return (PropertySetDef)matchingSetDefs.First().Value;

            foreach (var def in Includes)
                {
                var setDef = def.LookupSetDefByName(name);
                if (setDef != null) return setDef;
                }

            return null;
            }

        /// <summary>
        /// A name such as "Core.Width" yields the namespace from symbols.GetNamespaceDef("Core")
        /// and the name "Width". "Width" yields this namespace. "a.b.c" throws ArgumentException.
        /// An empty string splits into one empty part and so maps to this namespace with an empty
        /// name.
        /// </summary>
        internal void GetNamespaceAndName(string name, out NamespaceDef newNamespace, out string newName)
            {
            var names = name.Split('.');
            if (names.Count() == 2)
                {
                newNamespace = symbols.GetNamespaceDef(names[0]);
                newName = names[1];
                }
            else if (names.Count() == 1)
                {
                newNamespace = this;
                newName = names[0];
                }
            else
                throw new ArgumentException("Invalid name", "name");
            }
        }
    }
