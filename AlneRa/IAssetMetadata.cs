/*
 * Read-only view of an asset's identity, type, path and tags, plus saving it to a stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace AlneRa
{
    public interface IAssetMetadata
    {
        Guid ID { get; }
        Guid Type { get; }
        string VirtualPath { get; }
        IEnumerable<string> Tags { get; }

        void Save(Stream s);
    }
}
