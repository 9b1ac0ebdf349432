/*
 * Reads a shader pipeline's bindings and input formats from the inherited property tree and turns
 * them into small immutable objects. Both properties rebuild their results on each read.
 * PropertyBindings expects each Pipeline\Binding set to hold exactly one semantic name and exactly
 * one default-value property, besides its optional flags. It throws on anything else.
 */
namespace AlneRa
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using AlneRa.SimProp;

    [AssetType("4E2F1A96-357C-4352-BF75-A4A82D447E2E")]
    public class ShaderPipelineAsset : GenericSimpropAsset
    {
        internal ShaderPipelineAsset(Guid id)
            : base(id)
        {
        }

        public ShaderPipelineAsset(AssetMetadata meta)
            : base(meta)
        {
        }

        /// <summary>
        /// A dictionary mapping the definition GUID of each bound property to its binding
        /// </summary>
        [Browsable(false)]
        public IReadOnlyDictionary<Guid, PropertyBinding> PropertyBindings
        {
            get
            {
                // Built again on every read, so callers that need it repeatedly should hold on to
                // the result.
                var retVal = new Dictionary<Guid, PropertyBinding>();

                foreach (var child in propertySet.GetChildSets(@"Pipeline\Binding"))
                {
                    var optional = false;
                    var constant = false;
                    var oneOver = false;
                    string name = null;
                    Property defaultValue = null;

                    // Names are compared case-insensitively. Any property other than the four
                    // known names is taken as the default value, so the binding's type comes from
                    // whichever property that is.
                    foreach (var prop in child.ChildProperties)
                    {
                        if (string.Equals(prop.Name, "Optional", StringComparison.OrdinalIgnoreCase))
                        {
                            // A flag is true when the first element of its Int array is nonzero.
                            optional = prop.Int[0] != 0;
                        }
                        else if (string.Equals(prop.Name, "Constant", StringComparison.OrdinalIgnoreCase))
                        {
                            constant = prop.Int[0] != 0;
                        }
                        else if (string.Equals(prop.Name, "OneOver", StringComparison.OrdinalIgnoreCase))
                        {
                            oneOver = prop.Int[0] != 0;
                        }
                        else if (string.Equals(prop.Name, "SemanticName", StringComparison.OrdinalIgnoreCase))
                        {
                            name = prop.String;
                        }
                        else if (defaultValue == null)
                        {
                            defaultValue = prop;
                        }
                        else
                        {
                            // A second unrecognised property makes the binding ambiguous, so
                            // parsing stops with an exception.
                            throw new Exception("Error while parsing ShaderPipeline");
                        }
                    }

                    // A binding without a SemanticName, or with nothing but flags, is rejected
                    // rather than skipped.
                    if (name == null || defaultValue == null)
                    {
                        throw new Exception("Error while parsing ShaderPipeline");
                    }

                    // Keyed by the default property's DefId, so Dictionary.Add throws if two
                    // bindings share the same definition.
                    retVal.Add(defaultValue.DefId, new PropertyBinding(name, optional, constant, oneOver, defaultValue));
                }

                return retVal;
            }
        }

        /// <summary>
        /// A list containing the vertex input formats and associated instance input formats
        /// </summary>
        [Browsable(false)]
        public IEnumerable<ShaderInputDataFormat> ShaderInputDataFormats
        {
            get
            {
                // One entry per ShaderInputDataFormat child set, in the order the tree returns
                // them; each entry pairs a vertex format Guid with an instance format Guid.
                var retVal = new List<ShaderInputDataFormat>();

                foreach (var child in propertySet.GetChildSets(@"Pipeline\ShaderInputDataFormat"))
                {
                    var vertex = child.GetChildProperty("VertexDataFormatID");
                    var instance = child.GetChildProperty("InstanceDataFormatID");

                    retVal.Add(new ShaderInputDataFormat(vertex.Guid, instance.Guid));
                }

                return retVal;
            }
        }

        /// <summary>
        /// Setters are private, so a binding cannot change after PropertyBindings builds it;
        /// DefaultValue still refers to the tree's own Property object.
        /// </summary>
        public class PropertyBinding
        {
            internal PropertyBinding(string variableName, bool optional, bool constant, bool oneOver, Property defaultValue)
            {
                this.VariableName = variableName;
                this.Optional = optional;
                this.Constant = constant;
                this.OneOver = oneOver;
                this.DefaultValue = defaultValue;
            }

            public string VariableName { get; private set; }
            public bool Optional { get; private set; }
            public bool Constant { get; private set; }
            public bool OneOver { get; private set; }
            public Property DefaultValue { get; private set; }
        }

        /// <summary>
        /// Holds one vertex-format Guid and its paired instance-format Guid, unchanged after
        /// construction.
        /// </summary>
        public class ShaderInputDataFormat
        {
            internal ShaderInputDataFormat(Guid vertex, Guid instance)
            {
                this.VertexFormat = vertex;
                this.InstanceFormat = instance;
            }

            public Guid VertexFormat { get; private set; }
            public Guid InstanceFormat { get; private set; }
        }
    }
}
