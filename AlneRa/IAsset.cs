/*
 * An asset exposes its metadata and the ids of assets it directly depends on.
 */
using System;
using System.Collections.Generic;

namespace AlneRa
{
    public interface IAsset
    {
        IAssetMetadata MetaData { get; }

        IEnumerable<Guid> DirectDependencies { get; }
    }
}
