/*
 * Holds one typed value described by a PropertyDef and converts it between the in-memory value,
 * XML text and a binary record. The constructor allocates a fixed-size array for the def's type,
 * and every typed accessor checks that type before casting the shared data field. ReadXML and
 * WriteXML turn the array into comma-separated text and back. LLA altitude is kept in metres
 * internally but written to XML in feet. The binary methods refer to ids by their position in an
 * ordered table that BuildGuidTable fills.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Text.RegularExpressions;


namespace AlneRa.SimProp {
	public class Property {
		/// <summary>
		/// Definition that supplies the name, type, namespace and localization rule; every accessor
		/// and serializer branches on its type.
		/// </summary>
		internal PropertyDef def;
		/// <summary>
		/// A string for String properties, which stays null until set or read. For every other type
		/// it is an array sized by the constructor, so scalar types still sit in a one-element
		/// array.
		/// </summary>
		object data;
		/// <summary>
		/// Stays Guid.Empty until a localized String is assigned, an _id attribute is read, or a
		/// FlightBinary record supplies an index.
		/// </summary>
		Guid locid;

		public Type      Type { get { return def.Type.Type; } }
		public String    Name { get { return def.Name; } }

		public string NamespacedName { get { return string.Format("{0}.{1}", def.namespaceDef.Name, def.Name); } }
		public Boolean   Attribute { get { return def.SerializeAsXmlAttribute; } }
		public Guid      DefId { get { return def.Id; } }
		public Guid      LocalizationId { get { return locid; } }

		/*
		 * TYPE conversion accessors
		 **/
		public string String {
			get {
				if(def.Type.Type != Type.String)
					throw new InvalidDataException("Property is not of type String");
				return (string)data;
			}
			set {
				if(def.Type.Type != Type.String)
					throw new InvalidDataException("Property is not of type String");
				// Each assignment to a localized string creates a fresh id, so the id changes
				// whenever the text is set again.
				data = value.Trim();
				if(def.Localize == Localize.Yes) locid = Guid.NewGuid();
			}
		}

		public Guid Guid {
			get {
				if(def.Type.Type != Type.Guid)
					throw new InvalidDataException("Property is not of type Guid");
				// The value sits in the one-element array made by the constructor, so the setter
				// writes into that array instead of replacing it.
				return ((Guid[])data)[0];
			}
			set {
				if(def.Type.Type != Type.Guid)
					throw new InvalidDataException("Property is not of type Guid");
				((Guid[])data)[0] = value;
			}
		}

		public DateTime Filetime {
			get {
				if(def.Type.Type != Type.Filetime)
					throw new InvalidDataException("Property is not of type Filetime");
				return ((DateTime[])data)[0];
			}
			set {
				if(def.Type.Type != Type.Filetime)
					throw new InvalidDataException("Property is not of type Filetime");
				((DateTime[])data)[0] = value;
			}
		}

		public byte[] Byte {
			get {
				if(def.Type.Type != Type.Byte4)
					throw new InvalidDataException("Property is not of type Byte[]");
				return (byte[])data;
			}
			// Exactly four bytes are required; ReadXML reaches this through its Byte4 case.
			private set {
				if(def.Type.Type != Type.Byte4)
					throw new InvalidDataException("Property is not of type Byte[]");
				if(value.Length != 4)
					throw new ArgumentException("Must be an array of 4", "value");
				data = value;
			}
		}

		public int[] Int {
			get {
				if(def.Type.Type != Type.Long &&
					def.Type.Type != Type.Long2 && def.Type.Type != Type.Long3 && def.Type.Type != Type.Long4 &&
					def.Type.Type != Type.Bool && def.Type.Type != Type.ULong && def.Type.Type != Type.Enum)
					throw new InvalidDataException("Property is not of type Bool, Enum, ULong, Long or Long[]");
				return (int[])data;
			}
			private set {
				if(def.Type.Type != Type.Long &&
					def.Type.Type != Type.Long2 && def.Type.Type != Type.Long3 && def.Type.Type != Type.Long4 &&
					def.Type.Type != Type.Bool && def.Type.Type != Type.ULong && def.Type.Type != Type.Enum)
					throw new InvalidDataException("Property is not of type Bool, Enum, ULong, Long or Long[]");
				// The length must match the type. For example, a Long3 accepts { 1, 2, 3 }, but {
				// 1, 2 } throws.
				if((def.Type.Type == Type.Long4 && value.Length != 4) ||
					(def.Type.Type == Type.Long3 && value.Length != 3) ||
					(def.Type.Type == Type.Long2 && value.Length != 2) ||
					(def.Type.Type == Type.Long && value.Length != 1) ||
					(def.Type.Type == Type.ULong && value.Length != 1) ||
					(def.Type.Type == Type.Bool && value.Length != 1) ||
					(def.Type.Type == Type.Enum && value.Length != 1))
					throw new ArgumentException("Array is incorrect length", "value");
				data = value;
			}
		}

		public float[] Float {
			get {
				if(def.Type.Type != Type.Float &&
					def.Type.Type != Type.Float2 && def.Type.Type != Type.Float3 && def.Type.Type != Type.Float4 &&
					def.Type.Type != Type.Matrix && def.Type.Type != Type.PBH)
					throw new InvalidDataException("Property is not of type PBH, Matrix, Float or Float[]");
				return (float[])data;
			}
			private set {
				if(def.Type.Type != Type.Float &&
					def.Type.Type != Type.Float2 && def.Type.Type != Type.Float3 && def.Type.Type != Type.Float4 &&
					def.Type.Type != Type.Matrix && def.Type.Type != Type.PBH)
					throw new InvalidDataException("Property is not of type PBH, Matrix, Float or Float[]");
				// Matrix takes 16 floats. PBH takes 3, the same as Float3.
				if((def.Type.Type == Type.Matrix && value.Length != 16) ||
					(def.Type.Type == Type.Float4 && value.Length != 4) ||
					(def.Type.Type == Type.Float3 && value.Length != 3) ||
					(def.Type.Type == Type.PBH && value.Length != 3) ||
					(def.Type.Type == Type.Float2 && value.Length != 2) ||
					(def.Type.Type == Type.Float && value.Length != 1))
					throw new ArgumentException("Array is incorrect length", "value");
				data = value;
			}
		}

		public double[] Double {
			get {
				if(def.Type.Type != Type.Double && def.Type.Type != Type.LLA)
					throw new InvalidDataException("Property is not of type Double, or LLA");
				return (double[])data;
			}
			private set {
				if(def.Type.Type != Type.Double && def.Type.Type != Type.LLA)
					throw new InvalidDataException("Property is not of type Double, or LLA");
				// LLA holds latitude, longitude and altitude, in that order.
				if((def.Type.Type == Type.LLA && value.Length != 3) ||
					(def.Type.Type == Type.Double && value.Length != 1))
					throw new ArgumentException("Array is incorrect length", "value");
				data = value;
			}
		}

		/// <summary>
		/// Preallocates data so the in-place writers (the Guid and Filetime setters, Int[0] and the
		/// binary readers) have an array of the right length to fill. String gets nothing and stays
		/// null.
		/// </summary>
		internal Property(PropertyDef def) {
			this.def = def;

			switch(this.def.Type.Type) {
			case Type.Guid:					data = new Guid[1]; break;
			// Filetime starts at file-time zero rather than DateTime's default.
			case Type.Filetime:				data = new DateTime[] { DateTime.FromFileTimeUtc(0) }; break;
			case Type.Byte4:				data = new byte[4]; break;
			case Type.Enum: case Type.Bool: case Type.Long: case Type.ULong:
											data = new int[1]; break;
			case Type.Long2:				data = new int[2]; break;
			case Type.Long3:				data = new int[3]; break;
			case Type.Long4:				data = new int[4]; break;
			case Type.Float:				data = new float[1]; break;
			case Type.Float2:				data = new float[2]; break;
			case Type.Float3:	case Type.PBH:	data = new float[3]; break;
			case Type.Float4:				data = new float[4]; break;
			case Type.Matrix:				data = new float[16]; break;
			case Type.Double:				data = new double[1]; break;
			case Type.LLA:					data = new double[3]; break;
			case Type.String:				break;
			}
		}

		internal void WriteXML(NamespaceDef currentNamespace, XmlTextWriter xw) {
			string ns = "";
			// If the current namespace does not know this def's id, the name is prefixed with the
			// def's own namespace, for example "Ns.Name". The reassignment only affects this call.
			if(currentNamespace.GetSymbolDef(def.Id) == null) {
				ns = def.namespaceDef.Name + ".";
				currentNamespace = def.namespaceDef;
			}

			// Property def
			if(!def.SerializeAsXmlAttribute) {
				xw.WriteStartElement(ns + def.Name);
				// The id is written in braces and upper case. Attribute-form properties never
				// carry an _id.
				if(locid != Guid.Empty) xw.WriteAttributeString("_id", "{" + locid.ToString().ToUpper() + "}");
			}

			// Data
			string text;
			switch(def.Type.Type) {
			case Type.Byte4:
				byte[] ba = (byte[])data;
				text = string.Join(",", ba.Select(n => n.ToString()).ToArray());
				break;
			case Type.String:
				text = (String)data;
				break;
			case Type.Guid:
				Guid g = ((Guid[])data)[0];
				text = "{" + g.ToString().ToUpper() + "}";
				break;
			case Type.Bool:
				// Any nonzero int is written as "True".
				text = ((int[])data)[0] == 0 ? "False" : "True";
				break;
			case Type.Enum:
				int symbolIdx = ((int[])data)[0];
				// The stored int is the enum value that ReadXML parsed, so its name is looked up by
				// value.
				text = Enum.GetName(def.SystemType, symbolIdx);
				break;
			case Type.Long:
			case Type.Long2:
			case Type.Long3:
			case Type.Long4:
			case Type.ULong:
				int[] ia = (int[])data;
				// ULong is stored as a signed int and printed through uint, so a stored -1 appears
				// as 4294967295.
				text = string.Join(",", ia.Select(n => def.Type.Type == Type.ULong ? ((uint)n).ToString() : n.ToString()).ToArray());
				break;
			case Type.Filetime:
				DateTime dt = ((DateTime[])data)[0];
				// This uses the same pattern that ReadXML passes to ParseExact, so the text
				// round-trips.
				text = dt.ToString("yyyy'-'MM'-'dd', 'HH':'mm':'ss':'fff");
				break;
			case Type.Float:
			case Type.Float2:
			case Type.Float3:
			case Type.Float4:
			case Type.Matrix:
			case Type.PBH:
				float[] fa = (float[])data;
				text = string.Join(",", fa.Select(n => n.ToString(CultureInfo.InvariantCulture)).ToArray());
				break;
			case Type.Double:
				double d = ((double[])data)[0];
				text = d.ToString(CultureInfo.InvariantCulture);
				break;
			case Type.LLA:
				double[] da = (double[])data;
				// Altitude is divided by 0.3048 to turn internal metres into feet. For example,
				// 30.48 m is written as 100.
				text = string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", da[0], da[1], da[2] / 0.3048);
				break;
			default:
				throw new InvalidDataException("Unknown data type");
			}

			// In attribute form no element is opened, so the value becomes an attribute on the
			// element the caller has open.
			if(def.SerializeAsXmlAttribute)
				xw.WriteAttributeString(ns + def.Name, text);
			else {
				xw.WriteString(text);
				xw.WriteEndElement();
			}
		}

		/// <summary>
		/// Fills the value from the reader's current node, which is either an attribute or an
		/// element. The text format of each type mirrors WriteXML.
		/// </summary>
		internal void ReadXML(XmlTextReader xr) {
			// An _id attribute is only read when the reader sits on an element. MoveToElement then
			// returns the reader to that element so its text can be read.
			if(xr.NodeType != XmlNodeType.Attribute && xr.HasAttributes) {
				while(xr.MoveToNextAttribute()) {
					if(xr.Name == "_id")
						locid = new Guid(xr.Value);
				}
				xr.MoveToElement();
			}
			// An attribute already holds its value; an element's text is read with ReadString,
			// which leaves the reader on the element's end tag for the caller's next Read.
			string text = (xr.HasValue ? xr.Value : xr.ReadString());
			switch(def.Type.Type) {
			case Type.Byte4:
				// Convert.ToByte throws above 255, and the Byte setter rejects anything other than
				// four parts.
				Byte = text.Split(',').Select(n => Convert.ToByte(n)).ToArray();
				break;
			case Type.Enum:
				// Writes into the existing array through the getter, so the setter's length check
				// is never needed here.
				Int[0] = (int)Enum.Parse(def.SystemType, text);
				break;
			case Type.Bool:
				// Only "True", in any case, gives 1; every other text gives 0.
				Int[0] = text.Equals("True", StringComparison.OrdinalIgnoreCase) ? 1 : 0;
				break;
			case Type.Filetime:
				Filetime = DateTime.ParseExact(text, "yyyy'-'MM'-'dd', 'HH':'mm':'ss':'fff", CultureInfo.InvariantCulture);
				break;
			case Type.Long:
			case Type.Long2:
			case Type.Long3:
			case Type.Long4:
			case Type.ULong:
				// ULong text is parsed as uint and cast, so "4294967295" is stored as -1. The Int
				// setter then checks the part count against the type.
				Int = text.Split(',').Select(n => def.Type.Type == Type.ULong ? (int)Convert.ToUInt32(n) : Convert.ToInt32(n)).ToArray();
				break;
			case Type.Float:
			case Type.Float2:
			case Type.Float3:
			case Type.Float4:
			case Type.Matrix:
			case Type.PBH:
				Float = text.Split(',').Select(n => Convert.ToSingle(n, CultureInfo.InvariantCulture)).ToArray();
				break;
			case Type.Double:
				// Double needs exactly one part; more parts make the setter throw.
				Double = text.Split(',').Select(n => Convert.ToDouble(n, CultureInfo.InvariantCulture)).ToArray();
				break;
			case Type.Guid:
				Guid = new Guid(text);
				break;
			case Type.String:
				// This assigns the field directly, skipping the String setter, so the text is not
				// trimmed and no new locid is generated.
				data = text;
				break;
			case Type.LLA:
				string[] llaParts = text.Split(',');
				// Exactly three comma-separated parts are required before either parser is tried.
				if(llaParts == null || llaParts.Length != 3)
					throw new Exception("Unsupported LLA format in xml");

				double[] lla = null;
				// Plain numbers are tried first. Any part with a letter or degree sign makes this
				// throw, which leaves lla null and sends the text to the regex patterns.
				try {
					lla = llaParts.Select(n => Convert.ToDouble(n, CultureInfo.InvariantCulture)).ToArray();
				} catch {
				}

				if(lla == null) {
					List<Regex> regExs = new List<Regex>();
					// Patterns are tried in order, each from the start of the text, and the first match
					// wins: decimal degrees, then degrees and decimal minutes, then degrees, minutes
					// and seconds.
					regExs.Add(new Regex(@"^\s*(?<latsign>[NnSs+-]?)\s*(?<latdegrees>\d+(?:[.]\d+)?)[Dd°]?\s*,\s*(?<lonsign>[EeWw+-]?)[\s]*(?<londegrees>\d+(?:[.]\d+)?)[Dd°]?(?:\s*,\s*(?<altitude>[+-]?\d+(?:[.]\d+)?))?"));
					regExs.Add(new Regex(@"^\s*(?<latsign>[NnSs+-]?)\s*(?<latdegrees>\d+)[Dd° ]\s*(?<latminutes>\d+(?:[.]\d+)?)[Mm']\s*,\s*(?<lonsign>[EeWw+-]?)[\s]*(?<londegrees>\d+)[Dd° ]\s*(?<lonminutes>\d+(?:[.]\d+)?)[Mm']?(?:\s*,\s*(?<altitude>[+-]?\d+(?:[.]\d+)?))?"));
					regExs.Add(new Regex(@"^\s*(?<latsign>[NnSs+-]?)\s*(?<latdegrees>\d+)[Dd° ]\s*(?<latminutes>\d+)[Mm' ]\s*(?<latseconds>\d+(?:[.]\d+)?)[Ss""]?\s*,\s*(?<lonsign>[EeWw+-]?)\s*(?<londegrees>\d+)[Dd° ]\s*(?<lonminutes>\d+)[Mm' ]\s*(?<lonseconds>\d+(?:[.]\d+)?)[Ss""]?(?:\s*,\s*(?<altitude>[+-]?\d+(?:[.]\d+)?))?"));

					// The text is lower-cased so that the sign checks below only need to look for
					// 's' and 'w'.
					var s = text.ToLowerInvariant();
					Match match = null;
					foreach(var regEx in regExs) {
						match = regEx.Match(s);
						if(match.Success) break;
					}

					if(!match.Success)
						throw new Exception("Unsupported LLA format in xml");

					double latsign = 1.0, latdegrees = 0.0, latminutes = 0.0, latseconds = 0.0;
					double lonsign = 1.0, londegrees = 0.0, lonminutes = 0.0, lonseconds = 0.0;
					double altitude = 0.0;

					// A sign of 's' or '-' makes latitude negative, and 'w' or '-' does the same
					// for longitude. Anything else, including no sign, counts as positive.
					latsign = ((match.Groups["latsign"].Value.Contains('s') || match.Groups["latsign"].Value.Contains('-')) ? -1 : 1);
					// Groups absent from the matched pattern give empty strings, so TryParse
					// leaves those parts at zero. The patterns take '.' decimals in any culture.
					double.TryParse(match.Groups["latdegrees"].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out latdegrees);
					double.TryParse(match.Groups["latminutes"].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out latminutes);
					double.TryParse(match.Groups["latseconds"].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out latseconds);
					lonsign = ((match.Groups["lonsign"].Value.Contains('w') || match.Groups["lonsign"].Value.Contains('-')) ? -1 : 1);
					double.TryParse(match.Groups["londegrees"].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out londegrees);
					double.TryParse(match.Groups["lonminutes"].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out lonminutes);
					double.TryParse(match.Groups["lonseconds"].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out lonseconds);
					double.TryParse(match.Groups["altitude"].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out altitude);

					lla = new double[3];
					// Minutes and seconds are folded into degrees. For example, "n47d30.5m,
					// w122d15m, 100" gives 47 + 30.5/60 = 47.508333 and -(122 + 15/60) = -122.25,
					// with an altitude of 100 feet.
					lla[0] = latsign * (latdegrees + ((latminutes + (latseconds / 60.0)) / 60.0));
					lla[1] = lonsign * (londegrees + ((lonminutes + (lonseconds / 60.0)) / 60.0));
					lla[2] = altitude;
				}

				// Internal Format is metres, SimConnect is feet
				lla[2] *= 0.3048;
				// The assignment goes through the Double setter, which checks for three values.
				Double = lla;
				break;
			default:
				throw new InvalidDataException("UNEXPECTED TYPE FOR PROPERTY");
			}
		}

		/// <summary>
		/// Records this property's def id with its type size and its locid with size 0. Ids already
		/// present are skipped, so one table can be shared by every property. When locid is
		/// Guid.Empty, that id is added too.
		/// </summary>
		internal void BuildGuidTable(OrderedDictionary<Guid, int> idToObjectSizeTable) {
			if(!idToObjectSizeTable.ContainsKey(def.Id))
				idToObjectSizeTable.Add(def.Id, def.Type.GetTypeSize());
			if(!idToObjectSizeTable.ContainsKey(locid))
				idToObjectSizeTable.Add(locid, 0);
		}

		/// <summary>
		/// Writes the index of the def id and then the value. FlightBinary records also carry a
		/// locid index, with 0 written when there is no locid.
		/// </summary>
		internal void WriteBinaryData(OrderedDictionary<Guid, int> idToObjectSizeTable, Format format, BinaryWriter bw) {
			bw.Write(idToObjectSizeTable.IndexOfKey(def.Id));
			if(format == Format.FlightBinary) {
				if(locid != Guid.Empty)
					bw.Write(idToObjectSizeTable.IndexOfKey(locid));
				else
					bw.Write(0);
			}
			switch(def.Type.Type) {
			case Type.Byte4:
				byte[] b = Byte;
				bw.Write(b[0]); bw.Write(b[1]); bw.Write(b[2]); bw.Write(b[3]);
				break;
			case Type.Enum: case Type.Bool: case Type.Long: case Type.Long2: case Type.Long3: case Type.Long4: case Type.ULong:
				int[] i = Int;
				foreach(var n in i)
					bw.Write(n);
				break;
			case Type.Filetime:
				long ft = Filetime.ToFileTimeUtc();
				// Writes the 64-bit file time as the low 32 bits followed by the high 32 bits.
				bw.Write((UInt32)(ft & 0xFFFFFFFF));
				bw.Write((UInt32)(ft >> 32));
				break;
			case Type.Float: case Type.Float2: case Type.Float3: case Type.Float4: case Type.Matrix:
				float[] f = Float;
				foreach(var n in f)
					bw.Write(n);
				break;
			case Type.Double:
				double[] d = Double;
				bw.Write(d[0]);
				break;
			case Type.Guid:
				bw.Write(Guid.ToByteArray());
				break;
			case Type.String:
				byte[] bytes = System.Text.Encoding.UTF8.GetBytes((string)data ?? "");
				// The length written counts the terminator, so "abc" is written as 4 followed by
				// the three bytes and a zero. A null string is written as length 1.
				bw.Write(bytes.Length + 1);
				bw.Write(bytes);
				bw.Write((byte)0); // String terminator
				break;
			case Type.LLA:
				double[] ll = Double;
				// Each value is divided by its scale and truncated to long, and the -65536 mask
				// clears the low 16 bits. Altitude is scaled by 2^32. ReadBinaryData reverses
				// these steps with the same constants.
				bw.Write((long)(ll[0] / (8.998425275576774e-06 / Math.Pow(2, 32))) & -65536L);
				bw.Write((long)(ll[1] / (8.381903171539307e-08 / Math.Pow(2, 32))) & -65536L);
				bw.Write((long)(ll[2] * Math.Pow(2, 32)) & -65536L);
				break;
			case Type.PBH:
				float[] pbh = Float;
				// Angles are scaled so that 180 maps to Int32.MaxValue. For example, 90 becomes
				// about 1073741823.
				bw.Write((int)(pbh[0] / (180.0f / Int32.MaxValue)));
				bw.Write((int)(pbh[1] / (180.0f / Int32.MaxValue)));
				bw.Write((int)(pbh[2] / (180.0f / Int32.MaxValue)));
				bw.Write(0); // Structure padding
				break;
			default:
				throw new InvalidDataException("UNEXPECTED TYPE FOR PROPERTY");
			}
		}

		/// <summary>
		/// Unlike WriteBinaryData, this reads no def index, so the reader must already be past it.
		/// The locid index is resolved back to a Guid through the table's key order.
		/// </summary>
		internal void ReadBinaryData(OrderedDictionary<Guid, int> idToObjectSizeTable, Format format, BinaryReader br) {
			if(format == Format.FlightBinary) {
				int locididx = br.ReadInt32();
				locid = idToObjectSizeTable.GetKeyByIndex(locididx);
			}
			switch(def.Type.Type) {
			case Type.Byte4:
				byte[] b = (byte[])data;
				for(int i = 0; i < b.Length; i++)
					b[i] = br.ReadByte();
				break;
			case Type.Enum: case Type.Bool: case Type.Long: case Type.Long2: case Type.Long3: case Type.Long4: case Type.ULong:
				int[] x = (int[])data;
				for(int i = 0; i < x.Length; i++)
					x[i] = br.ReadInt32();
				break;
			case Type.Filetime:
				// The low word is read as unsigned so that its top bit does not sign-extend into
				// the high word.
				long ft = br.ReadUInt32();
				ft |= ((long)br.ReadInt32() << 32);
				Filetime = DateTime.FromFileTimeUtc(ft);
				break;
			case Type.Float: case  Type.Float2: case Type.Float3: case Type.Float4: case Type.Matrix:
				float[] f = (float[])data;
				for(int i = 0; i < f.Length; i++)
					f[i] = br.ReadSingle();
				break;
			case Type.Double:
				double[] d = (double[])data;
				for(int i = 0; i < d.Length; i++)
					d[i] = br.ReadDouble();
				break;
			case Type.Guid:
				Guid = new Guid(br.ReadBytes(16));
				break;
			case Type.String:
				int len = br.ReadInt32();
				// The stored length includes the terminator, so len - 1 bytes are the text. A
				// length of zero or less leaves data unchanged.
				if(len > 0) {
					data = System.Text.Encoding.UTF8.GetString(br.ReadBytes(len - 1));
					if(br.ReadChar() != 0) throw new InvalidDataException("EXPECTED STRING TERMINATOR");
				}
				break;
			case Type.LLA:
				long[] ll = new long[3];
				for(int i = 0; i < 3; i++)
					ll[i] = br.ReadInt64();
				double[] lla = (double[])data;
				// The -65536 mask clears the low 16 bits before scaling, matching the mask
				// WriteBinaryData applies.
				lla[0] = (ll[0] & -65536L) * 8.998425275576774e-06 / Math.Pow(2, 32); // Lat
				lla[1] = (ll[1] & -65536L) * 8.381903171539307e-08 / Math.Pow(2, 32); // Lon
				lla[2] = (ll[2] & -65536L) / Math.Pow(2, 32); // Alt
				break;
			case Type.PBH:
				float[] pbh = (float[])data;
				// Each int is multiplied by 180 / Int32.MaxValue, the reverse of the write
				// scaling, so Int32.MaxValue comes back as 180.
				pbh[0] = br.ReadInt32() * (180.0f / Int32.MaxValue);
				pbh[1] = br.ReadInt32() * (180.0f / Int32.MaxValue);
				pbh[2] = br.ReadInt32() * (180.0f / Int32.MaxValue);
				br.ReadInt32(); // Structure padding
				break;
			default:
				throw new InvalidDataException("UNEXPECTED TYPE FOR PROPERTY");
			}
		}
	}
}
