/*
 * Reads an XML enum definition into a symbol prefix and an ordered list of value names. A null
 * element yields an empty list and a null prefix.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace AlneRa
    {
    internal class EnumDef
        {
        internal EnumDef(XElement def)
            {
            EnumValues = new List<string>();
            if (def == null) return;

            var prefixElem = def.Attribute("symbolprefix");
            // Accepts either attribute casing. If neither is present, reading Value throws
            // NullReferenceException.
            if (prefixElem == null) prefixElem = def.Attribute("symbolPrefix");
            Prefix = prefixElem.Value;

            foreach (var el in def.Descendants("EnumVal"))
                {
                string en = el.Attribute("name").Value;
                var xn = el.Attribute("xml_name");
                // A value's xml_name, when given, replaces its name in the list.
                if (xn != null) en = xn.Value;
                EnumValues.Add(en);
                }
            }

        internal string Prefix { private set; get; }

        internal List<string> EnumValues { private set; get; }
        }
    }
