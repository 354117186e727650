/*
 * Spine texture loader that loads no files: for each atlas page it finds the atlas asset's
 * material whose main texture name equals the page file name without extension, and sets the
 * page's renderer object and size from that material.
 */
using Spine;
using UnityEngine;

public class MaterialsTextureLoader: TextureLoader {
	private AtlasAsset atlasAsset;

	public MaterialsTextureLoader (AtlasAsset atlasAsset) {
		this.atlasAsset = atlasAsset;
	}

	public void Load (AtlasPage page, string path) {
		var textureName = System.IO.Path.GetFileNameWithoutExtension(path);
		Material material = null;

		foreach (var atlasMaterial in atlasAsset.materials) {
			if (atlasMaterial.mainTexture.name == textureName) {
				material = atlasMaterial;
				break;
			}
		}

		// With no matching material the page is left unset and only a warning is logged.
		if (material == null) {
			Debug.LogWarning("Material with texture name \"" + textureName + "\" not found for atlas asset: " + atlasAsset.name, atlasAsset);
			return;
		}

		page.rendererObject = material;
		page.width = material.mainTexture.width;
		page.height = material.mainTexture.height;
	}

	/// <summary>
	/// Load creates nothing of its own, so there is nothing to release.
	/// </summary>
	public void Unload (object texture) {
		// no need to do anything
	}
}
