/*
 * Builds the definition of a SimProp set from its XML schema element. The constructor reads the
 * policy, optionally copies the member lists of a basedOn set, then appends one entry per property
 * element to the name, localize and cardinality lists. PropertySet uses these lists whenever
 * children are created or added. It finds a member's position in propertyNames and reads
 * properties and propertyCardinalityOverrides at that same position, so the lists must stay
 * index-aligned. It also refuses unlisted children when the policy is Inclusive.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace AlneRa.SimProp 
{
    /// <summary>
    /// Describes a SimProp Set
    /// </summary>
    /// <remarks>
    /// PropertySetDef classes describe SimProp sets. Sets have a policy which indicate the structure of the set.  Additionally they can contain a list of properties.
    /// </remarks>
    class PropertySetDef : SymbolDef
    {
        /// <summary>
        /// Left at the enum's default value when the element has no policy attribute; only
        /// Inclusive makes PropertySet reject children that are missing from the member lists.
        /// </summary>
        internal Policy policy;
        internal List<Guid> properties;
        internal List<string> propertyNames;
        /// <summary>
        /// Unknown means no override, in which case PropertySet falls back to the cardinality of
        /// the member's own symbol definition.
        /// </summary>
        internal List<Cardinality> propertyCardinalityOverrides;
        internal List<Localize> propertyLocalizeOverrides;

        internal PropertySetDef(Symbols symbols, NamespaceDef namespaceDef, XElement def) : 
            base(namespaceDef, def, Cardinality.Multiple)
        {
            this.Type = symbols.LookupTypeDefByName("SET");

            XAttribute policyAttrib = def.Attribute("policy");
            if (policyAttrib != null)
            {
                this.policy = LookupPolicyByName(policyAttrib.Value);
            }

            XAttribute baseOf = def.Attribute("basedOn");
            if (baseOf != null)
            {
                PropertySetDef baseOfSet = namespaceDef.LookupSetDefByName(baseOf.Value);
                if (baseOfSet != null)
                {
                    // The base set's lists are copied rather than shared, so members appended
                    // below extend this set only; for example, a base with two members plus one
                    // property element here gives three entries.
                    this.properties = new List<Guid>(baseOfSet.properties);
                    this.propertyNames = new List<string>(baseOfSet.propertyNames);
                    this.propertyLocalizeOverrides = new List<Localize>(baseOfSet.propertyLocalizeOverrides);
                    this.propertyCardinalityOverrides = new List<Cardinality>(baseOfSet.propertyCardinalityOverrides);
                }
                else
                {
                    throw new Exception("Unknown basedOn set '" + baseOf.Value + "'");
                }
            }
            else
            {
                this.properties = new List<Guid>();
                this.propertyNames = new List<string>();
                this.propertyLocalizeOverrides = new List<Localize>();
                this.propertyCardinalityOverrides = new List<Cardinality>();
            }

            // Descendants matches property elements at any depth under this element, and each one
            // must carry a name attribute; a missing localize or cardinality attribute records
            // Unknown, keeping all lists the same length.
            foreach (XElement propertyElement in def.Descendants("property"))
            {
                string propertyName = propertyElement.Attribute("name").Value;
                this.propertyNames.Add(propertyName);

                Localize localization = Localize.Unknown;
                XAttribute localizeAttrib = propertyElement.Attribute("localize");
                if (localizeAttrib != null)
                {
                    localization = LookupLocalizeByName(localizeAttrib.Value);
                }

                Cardinality cardinality = Cardinality.Unknown;
                XAttribute cardinalityAttrib = propertyElement.Attribute("cardinality");
                if (cardinalityAttrib != null)
                {
                    cardinality = LookupCardinalityByName(cardinalityAttrib.Value);
                }

                this.propertyLocalizeOverrides.Add(localization);
                this.propertyCardinalityOverrides.Add(cardinality);
            }
        }

        private static Policy LookupPolicyByName(string name)
        {
            // Matching ignores case, so "Inclusive" and "INCLUSIVE" both give Policy.Inclusive;
            // any other text throws.
            if (name.Equals("unrestricted", StringComparison.OrdinalIgnoreCase))
                return Policy.Unrestricted;
            if (name.Equals("inclusive", StringComparison.OrdinalIgnoreCase))
                return Policy.Inclusive;
            
            throw new Exception("Unknown SimProp policy");
        }
    }
}
