/*
 * Maps command-line arguments onto the properties of any object by reflection. Properties marked
 * with OptionAttribute are named switches, and properties marked with ValueAttribute are
 * positional arguments. ParseArguments tries each argument against the options first, converts its
 * text to the property type and sets it, and hands anything left over to the next positional slot.
 * It then reports whether the required options and the positional slots were all filled.
 * PrintUsage reads the same attributes to print a help screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace AlneRa
{
    public static class CommandLineParser
    {
        /// <summary>
        /// Separator for array-typed options, so "/x:a;b;c" yields {"a","b","c"}.
        /// </summary>
        static readonly char[] ValueSeperators = ";".ToArray();

        static bool IsOptionPrefix(char value)
        {
            return value == '-' || value == '/';
        }

        static bool IsKeyValueSeparator(char value)
        {
            return value == ':' || value == '=';
        }

        /// <summary>
        /// Returns false when a required option or any positional slot is missing, while malformed
        /// values throw instead. An object with no attributed properties always yields true.
        /// </summary>
        public static bool ParseArguments(string[] args, object output)
        {
            var options = (from x in output.GetType().GetProperties()
                           where x.GetCustomAttributes(typeof(OptionAttribute), false).FirstOrDefault() != null
                           select x).ToList();

            var values = (from x in output.GetType().GetProperties()
                          where x.GetCustomAttributes(typeof(ValueAttribute), false).FirstOrDefault() != null
                          select x).ToList();

            // Attribute equality compares field values, so the fresh attribute instances fetched
            // in the required check below still match the ones stored here.
            var foundOptions = new HashSet<OptionAttribute>();
            var foundValues = new HashSet<int>();
            // Positional slot to fill next. It advances only on assignment, so ValueAttribute
            // indexes must run 0, 1, 2 without gaps, and an argument with no slot at the current
            // index is silently dropped.
            int valueIndex = 0;

            foreach (var arg in args)
            {
                bool found = false;

                // The first option in property order whose name or character prefixes the argument
                // wins. A repeated option overwrites the earlier value.
                foreach (var option in options)
                {
                    var attribute = (OptionAttribute)option.GetCustomAttributes(typeof(OptionAttribute), false).FirstOrDefault();

                    string value;

                    // An empty argument, an unprefixed one, or a prefixed one matching no option
                    // falls through to positional handling.
                    if (arg.Length > 0 && IsOptionPrefix(arg[0]) && GetOptionValue(attribute, arg.Substring(1), out value))
                    {
                        if (option.PropertyType.IsArray)
                        {
                            // The whole split result is set at once, so the property must accept a
                            // string array.
                            var array = value.Split(ValueSeperators);
                            option.SetMethod.Invoke(output, new object[] { array });
                            found = true;
                            foundOptions.Add(attribute);
                            break;
                        }


                        object valueObj = value;

                        if (option.PropertyType.IsEnum)
                        {
                            // Enum.Parse is case-sensitive here and throws on an unknown member
                            // name.
                            valueObj = Enum.Parse(option.PropertyType, value);
                        }
                        else
                        {
                            switch (Type.GetTypeCode(option.PropertyType))
                            {
                                case TypeCode.String:
                                    break;

                                case TypeCode.Boolean:
                                    // Presence alone sets true and any text after the separator is
                                    // ignored, so "/v:false" still sets true.
                                    valueObj = true;
                                    break;

                                case TypeCode.Int32:
                                    int intValue;
                                    // An option given without a separator, such as "/n", has an
                                    // empty value and throws here.
                                    if (!int.TryParse(value, out intValue))
                                    {
                                        throw new Exception("Invalid command line argument parameter.");
                                    }
                                    valueObj = intValue;
                                    break;

                                default:
                                    // Any other type code, such as Int64 or Double, throws as soon
                                    // as the option is used.
                                    throw new Exception("Unsupported command line argument type.");
                            }
                        }

                        option.SetMethod.Invoke(output, new object[] { valueObj });
                        found = true;
                        foundOptions.Add(attribute);
                        break;
                    }
                }

                if (!found)
                {
                    foreach (var value in values)
                    {
                        var attribute = (ValueAttribute)value.GetCustomAttributes(typeof(ValueAttribute), false).FirstOrDefault();

                        if (attribute.Index == valueIndex)
                        {
                            value.SetMethod.Invoke(output, new object[] { arg });

                            foundValues.Add(attribute.Index);
                            valueIndex += 1;
                            break;
                        }
                    }
                }
            }

            foreach (var option in options)
            {
                var attribute = (OptionAttribute)option.GetCustomAttributes(typeof(OptionAttribute), false).FirstOrDefault();
                // Only options marked Required fail when absent, and Required defaults to true.
                if (!foundOptions.Contains(attribute) && attribute.Required)
                {
                    return false;
                }
            }

            foreach (var value in values)
            {
                var attribute = (ValueAttribute)value.GetCustomAttributes(typeof(ValueAttribute), false).FirstOrDefault();
                // Every positional property is mandatory, since ValueAttribute has no optional
                // flag.
                if (!foundValues.Contains(attribute.Index))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Tries the long name before the single character, both ignoring case, then takes the text
        /// after a leading ':' or '='. With Character 'o' and Name "output", "output=a.txt" and
        /// "o:a.txt" both give "a.txt". "oxyz" also matches, with value "", because the character
        /// test is only a prefix test.
        /// </summary>
        static bool GetOptionValue(OptionAttribute attribute, string arg, out string value)
        {
            string rest;

            // A null Name leaves only the character to match.
            if (attribute.Name != null && arg.StartsWith(attribute.Name, StringComparison.OrdinalIgnoreCase))
            {
                rest = arg.Substring(attribute.Name.Length);
            }
            else if (arg.StartsWith(attribute.Character.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                rest = arg.Substring(1);
            }
            else
            {
                value = "";
                return false;
            }

            if (rest.Length >= 1 && IsKeyValueSeparator(rest[0]))
            {
                value = rest.Substring(1);
            }
            else
            {
                // With no separator the value is empty, which string options accept and int
                // options reject.
                value = "";
            }

            return true;
        }

        public static void PrintUsage(object output)
        {
            var options = (from x in output.GetType().GetProperties()
                           where x.GetCustomAttributes(typeof(OptionAttribute), false).FirstOrDefault() != null
                           select x).ToList();

            var values = (from x in output.GetType().GetProperties()
                          where x.GetCustomAttributes(typeof(ValueAttribute), false).FirstOrDefault() != null
                          select x).Select(x => (ValueAttribute)x.GetCustomAttributes(typeof(ValueAttribute), false).FirstOrDefault()).ToList();


            // The header uses the running process name and its main module's file version.
            Console.WriteLine($"{ Process.GetCurrentProcess().ProcessName }, Version: { Process.GetCurrentProcess().MainModule.FileVersionInfo.FileVersion }");
            Console.WriteLine();
            Console.WriteLine("Usage:");
            // "[options]" appears only when at least one option property exists. Positional names
            // follow reflection order, not Index.
            Console.WriteLine($"  { Process.GetCurrentProcess().ProcessName }{ (options.Count > 0 ? " [options] " : " ") }{ string.Join(" ", values.Select(x => $"<{x.DisplayName}>"))}");
            Console.WriteLine();

            foreach (var value in values)
            {
                // Continuation lines are indented by DisplayName length plus 3 to sit under the
                // text after " - ". For "file" that is 7 spaces, matching "file - ".
                Console.WriteLine($"{ value.DisplayName } - { value.Description.Replace("\n", "\n" + new string(' ', value.DisplayName.Length + 3)) }");
            }

            Console.WriteLine();
            Console.WriteLine("Options:");

            foreach (var option in options)
            {
                var attribute = (OptionAttribute)option.GetCustomAttributes(typeof(OptionAttribute), false).FirstOrDefault();

                // Options without a Description are left out of the listing entirely.
                if (attribute.Description != null)
                {
                    string argType = null;

                    // Unlisted types such as Boolean, enums and arrays get no placeholder and
                    // print as "/v or /verbose".
                    switch (Type.GetTypeCode(option.PropertyType))
                    {
                        case TypeCode.String:
                            argType = "<text>";
                            break;

                        case TypeCode.Int16:
                        case TypeCode.Int32:
                        case TypeCode.Int64:
                            argType = "<integer>";
                            break;

                        case TypeCode.UInt16:
                        case TypeCode.UInt32:
                        case TypeCode.UInt64:
                            argType = "<positive integer>";
                            break;

                        case TypeCode.Double:
                            argType = "<rational number>";
                            break;
                    }

                    // For Character 'o', Name "output" and an optional string property, this
                    // prints "  /o:<text> or /output:<text>" followed by the description ending in
                    // " (Optional)".
                    Console.WriteLine($"  /{ attribute.Character }{ (argType != null ? ":" + argType : "") } or /{ attribute.Name }{ (argType != null ? ":" + argType : "")}\r\n    { attribute.Description }{ (attribute.Required ? "" : " (Optional)") }");
                }
            }
        }
    }
}
