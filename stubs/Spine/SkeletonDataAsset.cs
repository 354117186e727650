// Stand-in for the spine-unity SkeletonDataAsset: reads the Spine skeleton JSON (bones, skins, and
// each animation's length as its last key time) into a SkeletonData.
// (A ScriptableObject in Unity; the engine stand-in has none, so it derives from UnityEngine.Object.)
using System;
using System.Text.Json;
using Spine;
using UnityEngine;

public class SkeletonDataAsset : UnityEngine.Object
{
	public TextAsset skeletonJSON;

	SkeletonData skeletonData;
	AnimationStateData stateData;

	public SkeletonData GetSkeletonData()
	{
		if (skeletonData != null) return skeletonData;
		SkeletonData data = new SkeletonData();
		using (JsonDocument doc = JsonDocument.Parse(skeletonJSON.text))
		{
			JsonElement root = doc.RootElement, e;
			if (root.TryGetProperty("bones", out e))
				foreach (JsonElement b in e.EnumerateArray())
				{
					JsonElement p;
					string parentName = b.TryGetProperty("parent", out p) ? p.GetString() : null;
					// A parent name not listed earlier gives a root bone here, where
					// spine-csharp's SkeletonJson throws for a parent bone it cannot find.
					BoneData bone = new BoneData(b.GetProperty("name").GetString(), data.bones.Find(d => d.Name == parentName));
					// Only x and y are read, unscaled; SkeletonJson also reads rotation, scale and
					// length and multiplies positions by the asset's scale.
					if (b.TryGetProperty("x", out p)) bone.X = p.GetSingle();
					if (b.TryGetProperty("y", out p)) bone.Y = p.GetSingle();
					data.bones.Add(bone);
				}
			if (root.TryGetProperty("skins", out e))
				foreach (JsonProperty s in e.EnumerateObject()) data.skins.Add(new Skin(s.Name));
			if (root.TryGetProperty("animations", out e))
				foreach (JsonProperty a in e.EnumerateObject()) data.animations.Add(new Spine.Animation(a.Name, LastKeyTime(a.Value)));
		}
		return skeletonData = data;
	}

	public AnimationStateData GetAnimationStateData()
	{
		if (stateData == null) stateData = new AnimationStateData(GetSkeletonData());
		return stateData;
	}

	static float LastKeyTime(JsonElement e)
	{
		float max = 0f;
		if (e.ValueKind == JsonValueKind.Object)
			foreach (JsonProperty p in e.EnumerateObject())
				max = Math.Max(max, p.Name == "time" && p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetSingle() : LastKeyTime(p.Value));
		else if (e.ValueKind == JsonValueKind.Array)
			foreach (JsonElement item in e.EnumerateArray()) max = Math.Max(max, LastKeyTime(item));
		return max;
	}
}
