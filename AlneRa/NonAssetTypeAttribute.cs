/*
 * Tags a class with the file extension it stands for, stored exactly as given.
 */
using System;

namespace AlneRa {
	[AttributeUsage(AttributeTargets.Class)]
	public class NonAssetTypeAttribute : Attribute {
		public string FileExtension { get; private set; }
		public NonAssetTypeAttribute(string fileExtension) {
			FileExtension = fileExtension;
		}
	}
}
