/*
 * Registers four asset kinds with the shared AssetManager instance so it can build assets of each
 * kind through their factories.
 */
using System;


namespace AlneRa
{
	public class AssetTypes
	{
		public static void Initialize()
		{
			// Each registration pairs a GUID derived from an Asset.Type value with that kind's
			// asset class and a new factory.
			AssetManager.Instance.RegisterFactory(Asset.ToGuid(Asset.Type.Texture), typeof(TextureAsset), new TextureFactory());
			AssetManager.Instance.RegisterFactory(Asset.ToGuid(Asset.Type.Livery), typeof(LiveryAsset), new LiveryFactory());
			AssetManager.Instance.RegisterFactory(Asset.ToGuid(Asset.Type.Material), typeof(MaterialAsset), new MaterialFactory());
			AssetManager.Instance.RegisterFactory(Asset.ToGuid(Asset.Type.MaterialVariation), typeof(MaterialVariationAsset), new MaterialVariationFactory());
		}
	}
}
