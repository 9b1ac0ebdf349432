using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;

namespace AlneRa.SimProp
{
    //! Represents an object containing Properties, or Sets of Properties.
    /*!
     *
     * This is the container which represents objects in Simprop.  It can contain both Sets and/or Properties.
     * These objects can be bound to a PropertyGrid and changed directly within the UI.
     *
     * ### Members
     *
     * | Item                                               | Args                        | Return              | Purpose                                                               |
     * |----------------------------------------------------|-----------------------------|---------------------|-----------------------------------------------------------------------|
     * | \ref AlneRa::SimProp::PropertySet::Load     | Symbols,string              | PropertySet         | Load a SimProp set or document from the specified file                |
     * | \ref AlneRa::SimProp::PropertySet::Create   | Symbols,string              | PropertySet         | Create a new SimProp set from the specified namespace                 |
     * | \ref AlneRa::SimProp::PropertySet::Save     | string, format              | void                | Save the current PropertySet to the specified file                    |
     * | \ref AlneRa::SimProp::PropertySet::Load     | Symbols, System.IO::Stream  | PropertySet         | Load a SimProp set or document from the specified stream              |
     * | \ref AlneRa::SimProp::PropertySet::Save     | System.IO::Stream, format   | void                | Save the current PropertySet to the specified stream                  |
     * | \ref AlneRa::SimProp::PropertySet::ToXML    | none                        | string              | Returns the PropertySet encoded as an XML string                      |
     * | \ref AlneRa::SimProp::PropertySet::Name     | none                        | string              | The name of this PropertySet                                          |
     * | \ref AlneRa::SimProp::PropertySet::DefId    | none                        | Guid                | The globally unique ID of the definition for this Simprop             |
     * | \ref AlneRa::SimProp::PropertySet::NamespacedName | none                  | string              | Containing namespace plus the Name of the set                         |
     * | \ref AlneRa::SimProp::PropertySet::ChildProperites | none                 | IEnumerable<Property> | Returns an enumerable containing all properties of this PropertySet |
     * | \ref AlneRa::SimProp::PropertySet::ChildSets | none                      | IEnumerable<PropertySet> | Returns an enumerable containing all sets of this PropertySet    |
     * | \ref AlneRa::SimProp::PropertySet::RemoveChildProperty | Property        | bool                | Removes the specified child property                                  |
     * | \ref AlneRa::SimProp::PropertySet::RemoveChildProperty | string          | bool                | Removes the first child properties with the specified symbol name     |
     * | \ref AlneRa::SimProp::PropertySet::RemoveChildProperties | string        | bool                | Removes all child properties with the specified symbol name           |
     * | \ref AlneRa::SimProp::PropertySet::RemoveChildSet | PropertySet          | bool                | Removes the specified child set                                       |
     * | \ref AlneRa::SimProp::PropertySet::RemoveChildSet | string               | bool                | Removes the first child set with the specified name                   |
     * | \ref AlneRa::SimProp::PropertySet::RemoveChildSets | string              | bool                | Removes all child sets with the specified name                        |
     * | \ref AlneRa::SimProp::PropertySet::CreateChildSet | string               | PropertySet         | Creates a new child set with the specified name and returns it.       |
     * | \ref AlneRa::SimProp::PropertySet::AddChildSet | PropertySet             | void                | Adds a set as a child of the current Set                              |
     * | \ref AlneRa::SimProp::PropertySet::CreateChildProperty | string          | Property            | Creates a new Property with the specified name and adds it to the PropertySet |
     * | \ref AlneRa::SimProp::PropertySet::AddChildProperty | Property           | void                | Adds an existing property to the set |
     * | \ref AlneRa::SimProp::PropertySet::GetChildSet | string                  | PropertySet         | Returns the first child set with a given name                         |
     * | \ref AlneRa::SimProp::PropertySet::GetChildSets | string                 | IEnumerable<PropertySet> | Returns all child sets with a given name (not thhat PropertySets can have multiple cardinality) |
     * | \ref AlneRa::SimProp::PropertySet::GetChildProperties | string            | IEnumerable<Property> | Returns all child properties with a given name                        |
     * | \ref AlneRa::SimProp::PropertySet::GetChildProperty | string              | Property            | Returns the first child property of a specified name                  |
     */    
    public class PropertySet : ICustomTypeDescriptor
    {
        /// <summary>
        /// Descriptor cache for the property grid. It is reset to null by every add or remove, but
        /// GetProperties never stores into it, so each call builds a fresh collection.
        /// </summary>
        PropertyDescriptorCollection propertyDescCollection;

        /// <summary>
        /// Definition this set was built from. It supplies Name, Id, namespace, policy and the
        /// per-name cardinality overrides checked on every add.
        /// </summary>
        PropertySetDef def;
        /// <summary>
        /// Holds attribute-serialized properties ahead of the others when they are added through
        /// CreateChildProperty. Repeats are allowed for multiple-cardinality properties.
        /// </summary>
        List<Property> childProperties;
        /// <summary>
        /// Child sets in insertion order, which is also the order they are written to XML and
        /// binary.
        /// </summary>
        List<PropertySet> childSets;

        public AttributeCollection GetAttributes()
        {
            return new AttributeCollection(new Attribute[] { });
        }

        public string GetClassName()
        {
            return "PropertySet";
        }

        public string GetComponentName()
        {
            return "PropertySet";
        }

        public TypeConverter GetConverter()
        {
            return null;
        }

        public EventDescriptor GetDefaultEvent()
        {
            return null;
        }

        public System.ComponentModel.PropertyDescriptor GetDefaultProperty()
        {
            return null;
        }

        public object GetEditor(System.Type editorBaseType)
        {
            return null;
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return new EventDescriptorCollection(new EventDescriptor[] { });
        }

        public EventDescriptorCollection GetEvents()
        {
            return new EventDescriptorCollection(new EventDescriptor[] { });
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        /// <summary>
        /// Call this after any change to childProperties or childSets, so a cached collection never
        /// describes children that are gone.
        /// </summary>
        void InvalidatePropertyDescriptors()
        {
            propertyDescCollection = null;
        }

        /// <summary>
        /// Properties come first and sets after. Each descriptor gets its list index so that
        /// repeated names still get distinct descriptor names, such as "Offsets0" and "Offsets1".
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            if (propertyDescCollection == null)
            {
                List<System.ComponentModel.PropertyDescriptor> props = new List<System.ComponentModel.PropertyDescriptor>();
                for (int i = 0; i < childProperties.Count; i++)
                {
                    props.Add(new PropertyDescriptor(this, childProperties[i], i));
                }

                for (int i = 0; i < childSets.Count; i++)
                {
                    props.Add(new PropertySetDescriptor(this, childSets[i], i));
                }

                return new PropertyDescriptorCollection(props.ToArray());
            }
            else
            {
                return propertyDescCollection;
            }
        }

        public object GetPropertyOwner(System.ComponentModel.PropertyDescriptor pd)
        {
            return this;
        }

        //! Create a new empty document
        /*!
         * Create a brand new, empty document using the SimBase.Document definiton as a base.
         *
         * @param symbols  A collection of namespaces loaded via SimProp.Symbols.Load(). This may be
         *      null, in which case the definitions are loaded via Symbols.Load
         */
        public static PropertySet CreateDocument(Symbols symbols)
        {
            // A null table loads the default definitions. Every document created this way
            // therefore pays for a full symbol load.
            symbols = symbols ?? Symbols.Load(null);

            return new PropertySet(symbols, "SimBase.Document");
        }

        //! Create a new empty PropertySet of a specified type
        /*!
         * Create a brand new, empty PropertySet of the requested type
         *
         * @param symbols  A collection of namespaces loaded via SimProp.Symbols.Load(). This may be
         *      null, in which case the definitions are loaded via Symbols.Load
         * @param name     The name of the PropertySet (ie: SimBase.Document)
         */
        public static PropertySet Create(Symbols symbols, string name)
        {
            symbols = symbols ?? Symbols.Load(null);

            return new PropertySet(symbols, name);
        }

        //! Loads an existing Set or Document from a stream
        /*!
         * The stream may contain either SimProp Binary (SPB) or SimProp XML data.
         *
         * @param symbols       A collection of namespaces loaded via SimProp.Symbols.Load(). This may be
         *      null, in which case the definitions are loaded via Symbols.Load
         * @param inputStream   The stream to read the data from
         */
        public static PropertySet Load(Symbols symbols, Stream inputStream)
        {
            symbols = symbols ?? Symbols.Load(null);

            // The format is chosen by probing the stream, so anything that does not pass the SPB
            // check is parsed as XML.
            if (SPB.IsSPBFormat(inputStream))
            {
                return SPB.Read(symbols, inputStream);
            }

            return XML.Read(symbols, inputStream);
        }

        //! Loads an existing Set or Document from a file
        /*!
         * The file may contain either SimProp Binary (SPB) or SimProp XML data.
         *
         * @param symbols   A collection of namespaces loaded via SimProp.Symbols.Load()
         * @param input     The path of the file to load
         */
        public static PropertySet Load(Symbols symbols, string input)
        {
            using (FileStream sr = File.OpenRead(input))
            {
                return PropertySet.Load(symbols, sr);
            }
        }

        //! Saves the PropertySet and it's children to a stream containing SimProp XML or SimProp Binary data
        /*!
         * @param outputStream  A System.IO.Stream that will contain the saved data
         * @param format        The save format for the data
         */
        public void Save(Stream outputStream, Format format)
        {
            // Only the two binary formats go to SPB. Any other Format value is written as XML.
            if (format == Format.FSXBinary || format == Format.FlightBinary)
            {
                SPB.Write(this, outputStream, format);
            }
            else
            {
                XML.Write(this, outputStream);
            }
        }

        //! Saves the PropertySet and it's children to a file containing SimProp XML or SimProp Binary data
        /*!
         * The file is created, or overwritten if it already exists.
         *
         * @param output        A string representing the pathname to save the file
         * @param format        The save format for the file
         */
        public void Save(string output, Format format)
        {
            // FileMode.Create truncates an existing file, so a save that fails partway leaves a
            // damaged file instead of the old one.
            using (FileStream sr = File.Open(output, FileMode.Create, FileAccess.Write))
            {
                Save(sr, format);
            }
        }

        //! Returns the PropertySet and it's children encoded as SimProp XML within an XML string
        /*!
         * This method returns the PropertySet and all child sets/properties encoded as indented XML text.  This
         * means you can parse and use it with normal .NET XDocument mechanisms as well.
         *
         * @returns String representing the encoded PropertySet
         */
        public string ToXML()
        {
            using (var textWriter = new StringWriter())
            {
                using (var xmlWriter = new XmlTextWriter(textWriter) { Formatting = Formatting.Indented })
                {
                    // A null parent namespace makes the root element carry its full
                    // "Namespace.Name" prefix.
                    WriteXML(null, xmlWriter);
                }

                return textWriter.ToString();
            }
        }

        //! Returns the name of this SimProp object as it is defined in the Symbols table
        public string Name
        {
            get
            {
                return this.def.Name;
            }
        }

        //! Returns the type id of this document
        public Guid DefId
        {
            get { return this.def.Id; }
        }

        //! Returns the type name, including namespace.
        public string NamespacedName
        {
            // For example, a set named "Config" in namespace "FSX" gives "FSX.Config". The path
            // lookups accept this form as well as the bare Name.
            get { return string.Format("{0}.{1}", this.def.namespaceDef.Name, this.def.Name); }
        }

        //! Returns an IEnumerable containing all of the Child Properties within this set
        /*!
         * A PropertySet can have both child Sets of their own and Properties.  Calling \ref ChildProperties only returns
         * the Properties which exist as children to this set.  There may be repeats in ChildProperties when a property
         * has multiple cardinality.
         */
        public IEnumerable<Property> ChildProperties
        {
            get { return this.childProperties; }
        }


        //! Returns an IEnumerable containing each of the Child PropertySets within this set
        /*!
         * A PropertySet can have both child Sets of their own and Properties.  Calling \ref ChildSets only returns the Sets
         * which exist as children to this set.  There may be repeats in ChildSets when a set has multiple cardinality.
         */
        public IEnumerable<PropertySet> ChildSets
        {
            get { return this.childSets; }
        }

        /// <summary>
        /// A per-set override from the definition takes priority. Unknown falls back to the
        /// symbol's own cardinality. The lookup by name is case-sensitive, unlike the path lookups.
        /// </summary>
        bool IsPropertyMultipleCardinality(NamespaceDef namespaceDef, string name)
        {
            Cardinality card = Cardinality.Unknown;
            int overrideIndex = this.def.propertyNames.IndexOf(name);
            if (overrideIndex >= 0)
            {
                card = def.propertyCardinalityOverrides[overrideIndex];
            }

            if (card == Cardinality.Unknown)
            {
                // GetSymbolDef returning null here would throw a NullReferenceException, so the
                // name must resolve in namespaceDef.
                card = namespaceDef.GetSymbolDef(name).Cardinality;
            }

            return card == Cardinality.Multiple;
        }

        //! Returns the first child set with a given name
        /*!
         * The name may be a path of set names separated by backslashes, for instance:
         *
         * @code{.cpp}
         * document.GetChildSet("G1000\\Offsets");
         * @endcode
         *
         * Returns null if no matching set exists at the end of the path.
         */
        public PropertySet GetChildSet(string name)
        {
            // This path version throws if an intermediate segment has no match, because the
            // private overload calls First. It does not return null in that case.
            return GetChildSets(name.Split('\\'), 0).FirstOrDefault();
        }

        //! Returns all child sets with a given name
        /*!
         * The name may be a path of set names separated by backslashes, for instance:
         *
         * @code{.cpp}
         * foreach (PropertySet set in document.GetChildSets("G1000\\Offsets"))
         * {
         *     Console.WriteLine(set.Name);
         * }
         * @endcode
         *
         * If no matching sets are found at the end of the path, an empty enumeration is returned.
         */
        public IEnumerable<PropertySet> GetChildSets(string name)
        {
            return GetChildSets(name.Split('\\'), 0);
        }



        public PropertySet ChildSet(string name)
        {
            IEnumerable<PropertySet> sets = GetChildSets(name);
            // Count enumerates the deferred query once, and First runs it again.
            if (sets.Count() > 0)
            {
                return sets.First();
            }

            return null;
        }

        //! Returns all child properties with a given name
        /*!
         * The name may be a path of set names followed by the property name, separated by backslashes.
         *
         * Returns null if a set along the path is not found.
         */
        public IEnumerable<Property> GetChildProperties(string name)
        {
            return GetChildProperties(name.Split('\\'), 0);
        }

        public Property GetChildProperty(string name)
        {
            IEnumerable<Property> properties = GetChildProperties(name);
            // Null means a set along the path was missing. An empty sequence means the final name
            // had no match.
            if(properties == null || properties.Count() <= 0)
            {
                return null;
            }

            return properties.First();
        }

        //! Remove a child property from this set
        /*!
         * @param prop    The child property to remove.
         * @returns       Returns true if the removal was successful, false if the property is not a child of this set.
         */
        public bool RemoveChildProperty(Property prop)
        {
            bool result = childProperties.Remove(prop);
            if(result)
            {
                InvalidatePropertyDescriptors();
            }
            return result;
        }

        //! Remove a child property from this set
        /*!
         * This method removes the first occurance of a child property with a given name.
         *
         * @code{.cpp}
         * document.RemoveChildProperty("OnSet");
         * @endcode
         *
         * @param name    A string containing the backslash separated path of the property to remove.
         * @returns       Returns true if the removal was successful, false if the property is unable to be removed.
         */
        public bool RemoveChildProperty(string name)
        {
            // A missing intermediate set throws InvalidOperationException rather than returning
            // false.
            return RemoveChildProperties(name.Split('\\'), 0, false);
        }

        //! Remove all child properties from this set
        /*!
         * This method removes all occurances of a child property with a given name.
         *
         * @code{.cpp}
         * document.RemoveChildProperties("OnSet");
         * @endcode
         *
         * @param name    A string containing the backslash separated path of the properties to remove.
         * @returns       Returns true if any property is removed, false if none are able to be removed.
         */
        public bool RemoveChildProperties(string name)
        {
            return RemoveChildProperties(name.Split('\\'), 0, true);
        }

        //! Remove the first child set from within this set of a given name.
        /*!
         * This method removes the first occurance of a child set with a given name.
         *
         * @code{.cpp}
         * document.RemoveChildSet("FD");
         * @endcode
         *
         * @param name    A string containing the backslash separated path of the set to remove.
         * @returns       Returns true if the removal was successful, false if the set is unable to be removed.
         */
        public bool RemoveChildSet(string name)
        {
            return RemoveChildSets(name.Split('\\'), 0, false);
        }

        //! Remove the specified child set
        /*!
         * @param set A child PropertySet within this PropertySet
         * @returns       Returns true if the removal was successful, false if the set is unable to be removed.
         */
        public bool RemoveChildSet(PropertySet set)
        {
            bool result = childSets.Remove(set);
            if(result)
            {
                InvalidatePropertyDescriptors();
            }
            return result;
        }

        //! Remove all child sets of the specified name
        /*!
         * This method will remove ALL child sets that match a given name.
         *
         * @code{.cpp}
         * document.RemoveChildSets("FD");
         * @endcode
         * @param name    A string containing the backslash separated path of the sets to remove.
         * @returns       Returns true if any set is removed, false if none are able to be removed.
         */
        public bool RemoveChildSets(string name)
        {
            return RemoveChildSets(name.Split('\\'), 0, true);
        }

        //! Create and Add a child property to this set
        /*!
         * @param name    A string containing the backslash separated path to the property to create.  Missing intermediary sets are created.
         * @returns       Returns the created Property.
         */
        public Property CreateChildProperty(string name)
        {
            return CreateChildProperty(name.Split('\\'), 0);
        }

        //! Create and Add a child property to this set given a pre-split path
        /*!
         * @param names    An array of strings containing the path to the property
         * @param nameIndex The name index of the path
         * @returns       Returns the created Property and creates any missing intermediary PropertySets.
         */
        public Property CreateChildProperty(string[] names, int nameIndex)
        {
            // The last path segment is the property. Earlier segments are set names, and missing
            // sets are created on the way.
            if (nameIndex == names.Length - 1)
            {
                NamespaceDef nm;
                string propertyName;
                def.namespaceDef.GetNamespaceAndName(names[nameIndex], out nm, out propertyName);

                //  Test to ensure the property is part of the defintion
                int index = def.propertyNames.FindIndex(x => x.Equals(propertyName, StringComparison.OrdinalIgnoreCase));

                //  Pull the property from the set namespace if not found
                SymbolDef propertyDef;
                if (index < 0)
                {
                    // An inclusive policy allows only declared children. Unrestricted sets may
                    // hold any property symbol from the resolved namespace.
                    if (def.policy == Policy.Inclusive)
                    {
                        throw new InvalidOperationException("Unexpected child property name '" + propertyName + "' in set '" + this.Name + "'");
                    }
                    else
                    {
                        propertyDef = nm.GetSymbolDef(propertyName);
                        if (propertyDef == null)
                        {
                            throw new InvalidOperationException("Could not find symbol '" + propertyName + "' in namespace '" + nm.Name + "'.  Referenced from set '" + this.Name + "'");
                        }

                        if (!(propertyDef is PropertyDef))
                        {
                            throw new InvalidOperationException("Symbol '" + propertyName + "' in namespace '" + nm.Name + "' is not a property.  Referenced from set '" + this.Name + "'");
                        }

                        if (propertyDef.Cardinality == Cardinality.Single)
                        {
                            // This checks the definition's declared ids, not the children already
                            // present. So an undeclared single property is never rejected here for
                            // being added twice.
                            if (this.def.properties.Contains(propertyDef.Id))
                            {
                                throw new InvalidOperationException("Property '" + propertyName + "'already exists in set '" + this.Name + "'");
                            }
                        }
                    }
                }
                else
                {
                    propertyDef = def.namespaceDef.GetSymbolDef(def.properties[index]);
                    if (propertyDef == null)
                    {
                        throw new InvalidOperationException("Could not find symbol '" + propertyName + "' in namespace '" + def.namespaceDef.Name + "'");
                    }

                    //  Test to ensure it is a property
                    if (!(propertyDef is PropertyDef))
                    {
                        throw new InvalidOperationException("Symbol '" + propertyName + "' in namespace '" + def.namespaceDef.Name + "' is not a property.  Referenced from set '" + this.Name + "'");
                    }

                    // An override of Single, or no override with a Single symbol, permits one
                    // instance. The duplicate test compares the name without its namespace prefix.
                    if (this.def.propertyCardinalityOverrides[index] == Cardinality.Single || (this.def.propertyCardinalityOverrides[index] == Cardinality.Unknown && propertyDef.Cardinality == Cardinality.Single))
                    {
                        if (childProperties.FirstOrDefault(x => x.Name.Equals(propertyName, StringComparison.OrdinalIgnoreCase)) != null)
                        {
                            throw new InvalidOperationException("Property '" + propertyName + "'already exists in set '" + this.Name + "'");
                        }
                    }
                }

                Property child = new Property((PropertyDef)propertyDef);
                // Attribute properties are kept ahead of element properties in the list, which
                // keeps the child order matching the XML layout.
                if (child.def.SerializeAsXmlAttribute) //Need to place this before any non-attribute properties
                {
                    // FindLastIndex returns -1 when there is none, so the +1 inserts at 0. For
                    // example, with attributes at 0 and 1, the new one goes in at 2.
                    int i = childProperties.FindLastIndex(x => x.def.SerializeAsXmlAttribute) + 1;  //Insert it after the last attribute property or at the beginning

                    childProperties.Insert(i, child);
                }
                else
                {
                    childProperties.Add(child);
                }

                InvalidatePropertyDescriptors();
                return child;
            }
            else
            {
                IEnumerable<PropertySet> matches = childSets.Where(x => x.Name.Equals(names[nameIndex], StringComparison.OrdinalIgnoreCase) || x.NamespacedName.Equals(names[nameIndex], StringComparison.OrdinalIgnoreCase));

                // An intermediate set that is absent is created with a single-segment path, so its
                // definition and cardinality checks still apply.
                if (matches.Count() == 0)
                {
                    //  Create a missing child set
                    return CreateChildSet(names[nameIndex]).CreateChildProperty(names, nameIndex + 1);
                }
                else
                {
                    return matches.First().CreateChildProperty(names, nameIndex + 1);
                }
            }
        }

        //! Create and add a child set to this set
        /*!
         * Create a new child set in this set.  This differs from the contructor because
         * it creates sets within sets and returns the set at the end of the path.
         *
         * There is sometimes a need to create not only the child set, but all parent sets needed to build the path as well:
         *
         * @code{.cpp}
         * document.CreateChildSet("G1000\\Offsets\\Data45");
         * @endcode
         *
         * @param name    A string containing the backslash separated path to the set to create.  This will recursivley create child sets to generate the path
         * @returns       Returns a PropertySet for the desired path and creates any missing intermediary PropertySets.
         */
        public PropertySet CreateChildSet(string name)
        {
            return CreateChildSet(name.Split('\\'), 0);
        }

        //! Create and add a child set to this set using a string array
        /*!
         * Unlike the string path version of CreateChildSet, this accepts a pre-split string array generated by
         * name.Split('\\'), or implicitly through the string path version.
         *
         * @param names   A string array containing the path to the set.
         * @param nameIndex   The index to start createing child sets.
         * @returns Returns a PropertySet for the desired path and creates any missing intermediary PropertySets.
         */
        public PropertySet CreateChildSet(string[] names, int nameIndex)
        {
            if (nameIndex == names.Length - 1)
            {
                NamespaceDef nm;
                string childName;
                def.namespaceDef.GetNamespaceAndName(names[nameIndex], out nm, out childName);

                //  Test to ensure the set is part of the defintion
                int index = def.propertyNames.FindIndex(x => x.Equals(childName, StringComparison.OrdinalIgnoreCase));

                //  Pull the set from the set namespace if not found
                SymbolDef childDef;
                if (index < 0)
                {
                    if (def.policy == Policy.Inclusive)
                    {
                        throw new InvalidOperationException("Unexpected child property name '" + childName + "' in set '" + this.Name + "'");
                    }
                    else
                    {
                        childDef = nm.GetSymbolDef(childName);
                        if (childDef == null)
                        {
                            throw new InvalidOperationException("Could not find symbol '" + childName + "' in namespace '" + nm.Name + "'");
                        }

                        //  Test to ensure it is a set
                        if (!(childDef is PropertySetDef))
                        {
                            throw new InvalidOperationException("Symbol '" + childDef.Type.Name + "' in namespace '" + nm.Name + "' is not a set.  Referenced from set '" + this.Name + "'");
                        }
                    }
                }
                else
                {
                    childDef = def.namespaceDef.GetSymbolDef(def.properties[index]);
                    if (childDef == null)
                    {
                        throw new InvalidOperationException("Could not find symbol '" + childName + "' in namespace '" + def.namespaceDef.Name + "'");
                    }

                    //  Test to ensure it is a set
                    if (!(childDef is PropertySetDef))
                    {
                        throw new InvalidOperationException("Symbol '" + childDef.Type.Name + "' in namespace '" + def.namespaceDef.Name + "' is not a set.  Referenced from set '" + this.Name + "'");
                    }
                }

                // The namespace-resolved nm is passed, but the override lookup uses the bare
                // childName. The duplicate test compares names case-sensitively.
                if (IsPropertyMultipleCardinality(nm, childName) == false)
                {
                    if (childSets.FirstOrDefault(x => string.Equals(x.Name, childName)) != null)
                    {
                        throw new InvalidOperationException(string.Format("PropertySet {0} already contains a value for {1}", this.Name, childName));
                    }
                }

                PropertySet childSet = new PropertySet((PropertySetDef)childDef);
                childSets.Add(childSet);

                InvalidatePropertyDescriptors();
                return childSet;
            }
            else
            {
                IEnumerable<PropertySet> matches = childSets.Where(x => x.Name.Equals(names[nameIndex], StringComparison.OrdinalIgnoreCase) || x.NamespacedName.Equals(names[nameIndex], StringComparison.OrdinalIgnoreCase));

                if (matches.Count() == 0)
                {
                    //  Create a missing child set
                    return this.CreateChildSet(names[nameIndex]).CreateChildSet(names, nameIndex + 1);
                }
                else
                {
                    return matches.First().CreateChildSet(names, nameIndex + 1);
                }
            }
        }

        //! Add an already created set to be a child of this set
        /*!
         * When the set's policy is inclusive, the child set must be one of the set's defined children.  A child set
         * without multiple cardinality may only be added once.
         *
         * @param childSet     The pre-existing set to add to this set.
         */
        public void AddChildSet(PropertySet childSet)
        {
            // Inclusive sets accept only children whose definition id is declared. Unrestricted
            // sets skip this check.
            if (this.def.policy == Policy.Inclusive && !this.def.properties.Contains(childSet.def.Id))
            {
                throw new InvalidOperationException(string.Format("{1} is not a valid child of PropertySet {0}", this.Name, childSet.Name));
            }

            if (IsPropertyMultipleCardinality(childSet.def.namespaceDef, childSet.Name) == false)
            {
                if (childSets.FirstOrDefault(x => string.Equals(x.Name, childSet.Name)) != null)
                {
                    throw new InvalidOperationException(string.Format("PropertySet {0} already contains a value for {1}", this.Name, childSet.Name));
                }
            }

            // The cache is invalidated before the add. The add cannot fail after the checks, so
            // the order is harmless.
            InvalidatePropertyDescriptors();
            childSets.Add(childSet);
        }

        //! Add an already created property to be a child of this set
        /*!
         * When the set's policy is inclusive, the property must be one of the set's defined children.  A property
         * without multiple cardinality may only be added once.
         *
         * @param childProperty     The pre-existing property to add to this set.
         */
        public void AddChildProperty(Property childProperty)
        {
            if (this.def.policy == Policy.Inclusive && !this.def.properties.Contains(childProperty.def.Id))
            {
                throw new InvalidOperationException(string.Format("{1} is not a valid child of PropertySet {0}", this.Name, childProperty.Name));
            }

            if (IsPropertyMultipleCardinality(childProperty.def.namespaceDef, childProperty.Name) == false)
            {
                if (childProperties.FirstOrDefault(x => string.Equals(x.Name, childProperty.Name)) != null)
                {
                    throw new InvalidOperationException(string.Format("PropertySet {0} already contains a value for {1}", this.Name, childProperty.Name));
                }
            }

            InvalidatePropertyDescriptors();
            childProperties.Add(childProperty);
        }

        //! Construct a PropertySet based on Symbols and a qualified name
        /*!
         * Constructs an empty PropertySet based upon the provided symbols table.  The qualified
         * name refers to an abstract PropertySet definition, not a final document or file.
         *
         * @param symbols       A symbols table populated with symbols from the SDK
         * @param qualifiedName A namespece qualified Simprop Set definition, such as 'FSX.Config'
         */
        internal PropertySet(Symbols symbols, string qualifiedname)
        {
            NamespaceDef n;
            string name;
            // qualifiedname must contain a namespace that resolves, such as "SimBase.Document".
            // Otherwise the constructor throws "Invalid namespace".
            symbols.GetNamespaceAndName(qualifiedname, out n, out name);

            if (n == null)
            {
                throw new InvalidOperationException("Invalid namespace");
            }

            this.def = n.GetSymbolDef(name) as PropertySetDef;
            if (this.def == null)
            {
                throw new InvalidOperationException("Invalid symbol");
            }

            this.childProperties = new List<Property>();
            this.childSets = new List<PropertySet>();
        }

        internal PropertySet(PropertySetDef def)
        {
            this.def = def;
            this.childProperties = new List<Property>();
            this.childSets = new List<PropertySet>();
        }

        internal void WriteXML(NamespaceDef parentNamespace, XmlTextWriter xw)
        {
            // The namespace prefix is written only when the parent's namespace does not define
            // this symbol. This keeps nested elements short while still being able to resolve them
            // on read.
            string ns = "";
            if (parentNamespace == null || parentNamespace.GetSymbolDef(this.def.Id) == null)
            {
                ns = this.def.namespaceDef.Name + ".";
            }

            xw.WriteStartElement(ns + this.def.Name);

            // Attribute properties are written first because XML attributes must come before any
            // child content of the start element.
            foreach (Property p in this.childProperties.Where(x => x.Attribute))
            {
                p.WriteXML(this.def.namespaceDef, xw);
            }


            foreach (Property p in this.childProperties.Where(x => !x.Attribute))
            {
                p.WriteXML(this.def.namespaceDef, xw);
            }

            foreach (PropertySet p in this.childSets)
            {
                p.WriteXML(this.def.namespaceDef, xw);
            }

            xw.WriteEndElement();
        }

        internal void ReadXML(Symbols symbols, XmlTextReader xr)
        {
            // A prefixed name resolves in the namespace it names; unprefixed names resolve in this
            // set's namespace.
            // Depth is recorded while the reader is on the start element, so the matching
            // EndElement has the same depth and ends this set.
            int depth = xr.Depth;
            while (xr.MoveToNextAttribute())
            {
                NamespaceDef namespaceDef = this.def.namespaceDef;
                string[] parts = xr.LocalName.Split('.');
                string localName;
                if (parts.Length > 1)
                {
                    namespaceDef = symbols.GetNamespaceDef(parts[0]);
                    localName = parts[1];
                }
                else
                {
                    localName = parts[0];
                }

                // An unknown attribute name makes symbolDef null and throws
                // NullReferenceException. Only element names get a clear error.
                SymbolDef symbolDef = namespaceDef.GetSymbolDef(localName);
                if (symbolDef.Type.Type != Type.PropertySet)
                {
                    Property p = new Property((PropertyDef)symbolDef);
                    p.ReadXML(xr);
                    this.childProperties.Add(p);
                }
                else
                {
                    throw new InvalidDataException("Invlide symbol type");
                }
            }

            xr.MoveToElement();

            // An empty element such as "<Set/>" has no EndElement, so reading on would consume the
            // parent's content.
            if (!xr.IsEmptyElement)
            {
                while (xr.Read())
                {
                    switch (xr.NodeType)
                    {
                        case XmlNodeType.Element:
                            {
                                NamespaceDef namespaceDef = this.def.namespaceDef;
                                string[] parts = xr.LocalName.Split('.');
                                string localName;
                                if (parts.Length > 1)
                                {
                                    namespaceDef = symbols.GetNamespaceDef(parts[0]);
                                    localName = parts[1];
                                }
                                else
                                {
                                    localName = parts[0];
                                }

                                SymbolDef symbolDef = namespaceDef.GetSymbolDef(localName);
                                if (symbolDef == null)
                                {
                                    throw new Exception("Unknown symbol found while parsing SimProp document: " + localName);
                                }

                                if (symbolDef.Type.Type == Type.PropertySet)
                                {
                                    // Nested sets read recursively and return on their own end
                                    // tag, so this loop continues with the next sibling.
                                    PropertySet set = new PropertySet((PropertySetDef)symbolDef);
                                    set.ReadXML(symbols, xr);
                                    this.childSets.Add(set);
                                }
                                else
                                {
                                    Property p = new Property((PropertyDef)symbolDef);
                                    p.ReadXML(xr);
                                    this.childProperties.Add(p);
                                }

                                break;
                            }
                        case XmlNodeType.EndElement:
                            {
                                if (depth == xr.Depth)
                                {
                                    return;
                                }

                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Ids are added in first-seen depth-first order. The value -1 is only a placeholder. The
        /// index of an id in this table is what the binary writer emits.
        /// </summary>
        internal void BuildGuidTable(OrderedDictionary<Guid, int> idToObjectSizeTable)
        {
            if (!idToObjectSizeTable.ContainsKey(this.def.Id))
            {
                idToObjectSizeTable.Add(this.def.Id, -1);
            }

            foreach (Property p in this.childProperties)
            {
                p.BuildGuidTable(idToObjectSizeTable);
            }

            foreach (PropertySet s in this.childSets)
            {
                s.BuildGuidTable(idToObjectSizeTable);
            }
        }

        internal void WriteBinaryData(OrderedDictionary<Guid, int> idToObjectSizeTable, Format format, BinaryWriter bw)
        {
            // Each record starts with the table index of this set's id. FlightBinary adds an extra
            // zero int after it.
            bw.Write(idToObjectSizeTable.IndexOfKey(this.def.Id));

            if (format == Format.FlightBinary)
            {
                bw.Write(0);
            }

            // Children are written to a buffer first, because the size prefix must come before the
            // body.
            MemoryStream stream = new MemoryStream();
            BinaryWriter bodyWriter = new BinaryWriter(stream);
            foreach (Property p in this.childProperties)
            {
                p.WriteBinaryData(idToObjectSizeTable, format, bodyWriter);
            }

            foreach (PropertySet s in this.childSets)
            {
                s.WriteBinaryData(idToObjectSizeTable, format, bodyWriter);
            }

            // A zero id ends the child list. FlightBinary writes a second zero that the reader
            // skips.
            bodyWriter.Write(0);

            if (format == Format.FlightBinary)
            {
                bodyWriter.Write(0);
            }

            // GetBuffer can be longer than the data, so only Length bytes are copied. For example,
            // a body of 20 bytes produces the int 20 followed by those 20 bytes.
            bw.Write((int)stream.Length);
            bw.Write(stream.GetBuffer(), 0, (int)stream.Length);
        }

        internal void ReadBinaryData(Symbols symbols, OrderedDictionary<Guid, int> idToObjectSizeTable, Format format, BinaryReader br)
        {
            switch (this.def.Type.Type)
            {
                case Type.PropertySet:
                    {
                        if (format == Format.FlightBinary)
                        {
                            br.ReadInt32();
                        }

                        // The size counts body bytes only, and reading stops when the stream
                        // position reaches pos + size.
                        int size = br.ReadInt32();
                        long pos = br.BaseStream.Position;
                        while (br.BaseStream.Position < pos + size)
                        {
                            int id = br.ReadInt32();

                            SymbolDef child = symbols.GetSymbolDef(idToObjectSizeTable.GetKeyByIndex(id));
                            if (child == null)
                            {
                                throw new InvalidDataException("The format of the SimProp file does not appear to match the schema.  Make sure you are not trying to convert an old file.  A symbol with ID '" + idToObjectSizeTable.GetKeyByIndex(id).ToString() + "' was not found.");
                            }

                            // A type value of 0 marks the end record that WriteBinaryData emits as
                            // a zero id.
                            if (child.Type.Type != Type.None)
                            {
                                if (child.Type.Type == Type.PropertySet)
                                {
                                    PropertySet set = new PropertySet((PropertySetDef)child);
                                    set.ReadBinaryData(symbols, idToObjectSizeTable, format, br);
                                    this.childSets.Add(set);
                                }
                                else
                                {
                                    Property p = new Property((PropertyDef)child);
                                    p.ReadBinaryData(idToObjectSizeTable, format, br);
                                    this.childProperties.Add(p);
                                }
                            }
                            else
                            {
                                // For FlightBinary the terminator is followed by one more zero
                                // int, which is consumed here. For FSXBinary it must be the last
                                // int of the body.
                                if (format == Format.FlightBinary && br.BaseStream.Position == pos + size - 4)
                                {
                                    br.ReadInt32();
                                }
                                else if (!(format == Format.FSXBinary && br.BaseStream.Position == pos + size))
                                {
                                    throw new InvalidDataException("Error reading binary format.");
                                }
                            }
                        }

                        break;
                    }
                default:
                    {
                        throw new InvalidDataException("UNEXPECTED TYPE FOR PROPERTY SET");
                    }
            }
        }

        IEnumerable<PropertySet> GetChildSets(string[] names, int nameIndex)
        {
            IEnumerable<PropertySet> matches = childSets.Where(x => x.Name.Equals(names[nameIndex], StringComparison.OrdinalIgnoreCase) || x.NamespacedName.Equals(names[nameIndex], StringComparison.OrdinalIgnoreCase));
            if (nameIndex == names.Length - 1)
            {
                return matches;
            }

            // The deferred filter is returned at the last segment. Intermediate segments use
            // First, which throws when nothing matches.
            return matches.First().GetChildSets(names, nameIndex + 1);
        }


        IEnumerable<Property> GetChildProperties(string[] names, int nameIndex)
        {
            if (nameIndex == names.Length - 1)
            {
                return childProperties.Where(x => x.Name.Equals(names[nameIndex], StringComparison.OrdinalIgnoreCase) || x.NamespacedName.Equals(names[nameIndex], StringComparison.OrdinalIgnoreCase));
            }

            IEnumerable<PropertySet> matches = childSets.Where(x => x.Name.Equals(names[nameIndex], StringComparison.OrdinalIgnoreCase) || x.NamespacedName.Equals(names[nameIndex], StringComparison.OrdinalIgnoreCase));
            if (matches.Count() == 0)
            {
                // The property lookups return null when a set in the path is missing. The set
                // lookups throw instead.
                return null;
            }

            return matches.First().GetChildProperties(names, nameIndex + 1);
        }

        bool RemoveChildProperties(string[] names, int nameIndex, bool removeAll)
        {
            if (nameIndex == names.Length - 1)
            {
                if (removeAll == false)
                {
                    // Removal by name matches only Name, not NamespacedName, unlike the lookups
                    // that match either.
                    int i = childProperties.FindIndex(x => x.Name.Equals(names[nameIndex], StringComparison.OrdinalIgnoreCase));
                    if (i >= 0)
                    {
                        childProperties.RemoveAt(i);
                        InvalidatePropertyDescriptors();
                        return true;
                    }
                    return false;
                }
                else
                {
                    bool result = childProperties.RemoveAll(x => x.Name.Equals(names[nameIndex], StringComparison.OrdinalIgnoreCase)) > 0;
                    if(result)
                    {
                        InvalidatePropertyDescriptors();
                    }
                    return result;
                }
            }
            else
            {
                IEnumerable<PropertySet> matches = childSets.Where(x => x.Name.Equals(names[nameIndex], StringComparison.OrdinalIgnoreCase) || x.NamespacedName.Equals(names[nameIndex], StringComparison.OrdinalIgnoreCase));

                // A missing intermediate set throws from First instead of returning false.
                return matches.First().RemoveChildProperties(names, nameIndex + 1, removeAll);
            }
        }

        bool RemoveChildSets(string[] names, int nameIndex, bool removeAll)
        {
            if (nameIndex == names.Length - 1)
            {
                if (removeAll == false)
                {
                    int i = childSets.FindIndex(x => x.Name.Equals(names[nameIndex], StringComparison.OrdinalIgnoreCase));
                    if (i >= 0)
                    {
                        childSets.RemoveAt(i);
                        InvalidatePropertyDescriptors();
                        return true;
                    }
                    return false;
                }
                else
                {
                    bool result = childSets.RemoveAll(x => x.Name.Equals(names[nameIndex], StringComparison.OrdinalIgnoreCase)) > 0;
                    if(result)
                    {
                        InvalidatePropertyDescriptors();
                    }
                    return result;
                }
            }
            else
            {
                IEnumerable<PropertySet> matches = childSets.Where(x => x.Name.Equals(names[nameIndex], StringComparison.OrdinalIgnoreCase) || x.NamespacedName.Equals(names[nameIndex], StringComparison.OrdinalIgnoreCase));

                return matches.First().RemoveChildSets(names, nameIndex + 1, removeAll);
            }
        }
    }
}
