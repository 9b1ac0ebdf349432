/*
 * Reads a placements XML file and gathers the Guids of every asset it references into
 * DirectDependencies. Each SceneryObject contributes library object names and procedural building
 * material variations. Each AttachedObject under it contributes library object names and effect
 * names. Every reference may be written as a child element or as an attribute, so both forms are
 * read. All of this work happens in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace AlneRa
{
    [NonAssetType(".placements")]
    public class SceneryPlacements : IAsset
	{
		public IAssetMetadata MetaData { get; private set; }

        [System.ComponentModel.Browsable(false)]
        public IEnumerable<Guid> DirectDependencies { get; private set; }

        public SceneryPlacements(string virtualPath)
		{
            this.MetaData = new NonAssetMetadata(virtualPath);
            
            // The stream is disposed once parsing ends, whether or not parsing throws.
            using (var s = FileLocator.Instance.OpenFile(virtualPath))
            {
                var dependencies = new List<Guid>();
                var xml = XElement.Load(s);


                // Only direct children of the root are read as SceneryObject. Other root children
                // are ignored.
                foreach (var sceneryObject in xml.Elements("SceneryObject"))
                {
                    var libraryObjects = sceneryObject.Elements("LibraryObject");

                    // A value that is not a valid Guid makes Guid.Parse throw a FormatException,
                    // which aborts construction.
                    dependencies.AddRange(
                        libraryObjects.Elements("name").Select(x => Guid.Parse(x.Value)));

                    dependencies.AddRange(
                        libraryObjects.Attributes("name").Select(x => Guid.Parse(x.Value)));

                    var proceduralBuildings = sceneryObject.Elements("ProceduralBuilding");

                    dependencies.AddRange(
                        proceduralBuildings.Elements("materialVariation").Select(x => Guid.Parse(x.Value)));

                    dependencies.AddRange(
                        proceduralBuildings.Attributes("materialVariation").Select(x => Guid.Parse(x.Value)));

                    // Descendants finds AttachedObject at any depth, so attachments nested inside
                    // other elements are collected too.
                    foreach (var attachedObject in sceneryObject.Descendants("AttachedObject"))
                    {
                        var attachedLibraryObjects = attachedObject.Elements("LibraryObject");

                        dependencies.AddRange(
                            attachedLibraryObjects.Elements("name").Select(x => Guid.Parse(x.Value)));

                        dependencies.AddRange(
                            attachedLibraryObjects.Attributes("name").Select(x => Guid.Parse(x.Value)));

                        var effects = attachedObject.Elements("Effect");

                        dependencies.AddRange(
                            effects.Elements("effectName").Select(x => Guid.Parse(x.Value)));

                        dependencies.AddRange(
                            effects.Attributes("effectName").Select(x => Guid.Parse(x.Value)));
                    }
                }

                // Duplicates are kept, so a Guid referenced twice appears twice in the list.
                this.DirectDependencies = dependencies;

            }
		}

	}

}
