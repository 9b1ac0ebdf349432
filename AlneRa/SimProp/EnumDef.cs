/*
 * Turns an XML enumeration definition into a symbol prefix and an ordered list of value names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace AlneRa.SimProp
{
    #region Classes & Enumerations

    #region Support Classes / Enumerations

    internal class EnumDef
    {
        internal EnumDef(XElement def)
        {
            EnumValues = new List<string>();
            // A null element leaves an empty list and a null Prefix.
            if (def == null) return;
            
            var pref = def.Attribute("symbolprefix"); 
            // Either casing of the prefix attribute is accepted; lowercase wins.
            if (pref == null) pref = def.Attribute("symbolPrefix");
            
            Prefix = pref.Value;
            
            foreach (var dval in def.Descendants("EnumVal"))
            {
                string dvalstr = dval.Attribute("name").Value;
                // When present, xml_name overrides name as the stored value.
                var xmlname = dval.Attribute("xml_name");
                if (xmlname != null)
                    dvalstr = xmlname.Value;
                EnumValues.Add(dvalstr);
            }
        }
        internal string Prefix { get; private set; }
        internal List<string> EnumValues { get; private set; }
    }
    #endregion
    #endregion

}
