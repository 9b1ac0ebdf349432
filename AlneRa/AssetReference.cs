using System;

namespace AlneRa
{

    [AttributeUsage(AttributeTargets.Class)]
    public class AssetTypeAttribute : Attribute
    {
        public AssetTypeAttribute(string id)
        {
            Id = Guid.Parse(id);
        }

        public Guid Id { get; private set; }
    }

    /// <summary>
    /// This represents a persistent reference to another asset in the asset store, this is strongly typed by generic
    /// paramater T, which should derive from IAsset.   Use this mechanism to represent dependecies in the asset store
    /// so that the tools can git the versioning right.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public struct AssetReference<T> where T : IAsset
    {
        /// <summary>
        /// Stays Guid.Empty for a default or "None" reference.
        /// </summary>
        Guid assetId;

        public AssetReference(Guid id)
        {
            // A struct constructor must assign every field before it can call the setter.
            assetId = Guid.Empty;
            AssetId = id;
        }

        /// <summary>
        /// Reads T's single AssetType attribute. Zero or several attributes throw.
        /// </summary>
        public static Guid GetExpectedAssetTypeId()
        {
            object[] attribs = typeof(T).GetCustomAttributes(typeof(AssetTypeAttribute), false);

            // check these for exception and return type ids 
            if (attribs == null || attribs.Length == 0 || attribs.Length > 1)
            {
                throw new Exception("Type supplied to template does not have an AssetType attribute, or has too many.");
            }

            AssetTypeAttribute attribute = (AssetTypeAttribute)attribs[0];
            return attribute.Id;
        }

        public Guid AssetId
        {
            get
            {
                return assetId;
            }

            // IDs missing from the index are stored unchecked, so references can be loaded before
            // their targets exist. A type mismatch throws and leaves the old ID in place.
            set
            {
                //  Assets which don't exist in the cache can't be type checked, this make loading a scene 
                // without a markup difficult, also gathering various asset indices, .


                var metadata = AssetLocator.Instance.GetAssetMetadata(value);
                if (metadata == null)
                {
                    assetId = value;
                }
                else
                {
                    Guid expectedTypeId = GetExpectedAssetTypeId();
                    // Only GetExpectedAssetTypeId is called for known assets, so a T without the
                    // attribute passes when the ID is unknown.
                    if (expectedTypeId != metadata.Type)
                        throw new InvalidAssetReferenceException(value, expectedTypeId, metadata.Type);
                    assetId = value;
                }
                
            }
        }

        public override string ToString()
        {
            // Guid.Empty is shown as "None" and is never looked up.
            if (AssetId == Guid.Empty)
                return "None";

            var metadata = AssetLocator.Instance.GetAssetMetadata(AssetId);
            if (metadata == null)
                return assetId.ToString();
            // Known assets are shown by path, unknown ones by raw GUID.
            return metadata.VirtualPath;
        }

        public static implicit operator Guid(AssetReference<T> reference)
        {
            return reference.AssetId;
        }

        /// <summary>
        /// Goes through the setter, so converting a Guid can throw InvalidAssetReferenceException.
        /// </summary>
        public static implicit operator AssetReference<T>(Guid id)
        {
            return new AssetReference<T> { AssetId = id };
        }
    }

    public class MissingAssetReferenceException : Exception
    {
        public Guid ReferencedAssetId { get; private set; }
        public Guid ExpectedAssetType { get; private set; }

        public MissingAssetReferenceException(Guid referencedAssetId, Guid expectedAssetType)
            : base(String.Format("Requested asset '{0}' doesn't exist.  Expected asset type: '{1}'", referencedAssetId, expectedAssetType))
        {
            ReferencedAssetId = referencedAssetId;
            ExpectedAssetType = expectedAssetType;
        }
    }


    public class InvalidAssetReferenceException : Exception
    {
        public Guid ReferencedAssetId { get; private set; }
        public Guid ExpectedAssetType { get; private set; }
        public Guid ActualAssetType { get; private set; }

        public InvalidAssetReferenceException(Guid referencedAssetId, Guid expectedAssetType, Guid actualAssetType)
            : base(String.Format("Referenced asset '{0}' is of type '{1}', but the reference requires type '{2}'", referencedAssetId, actualAssetType, expectedAssetType))
        {
            ReferencedAssetId = referencedAssetId;
            ExpectedAssetType = expectedAssetType;
            ActualAssetType = actualAssetType;
        }
    }



    
}
