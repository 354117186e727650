/*
 * Parses sprite-atlas JSON text with LitJson into a TexturePackerSprite.DataObject. It makes one
 * FrameObject per element of the frames array, in array order, then reads the meta block's image,
 * format and atlas size. Nothing is cached here; TexturePackerSprite stores the result per
 * TextAsset.
 */
using System.Collections.Generic;
using UnityEngine;

public class TexturePackerParserAdaptor : MonoBehaviour
{
    public static TexturePackerSprite.DataObject Parse(string jsondatastring)
    {
        LitJson.JsonData json = LitJson.JsonMapper.ToObject(jsondatastring);
        var dataObject = new TexturePackerSprite.DataObject();
        dataObject.framesList = new List<TexturePackerSprite.FrameObject>();
        // This empty Meta is replaced at the end by metaObject.
        dataObject.meta = new TexturePackerSprite.Meta();
        for (int i = 0; i < json["frames"].Count; i++)
        {
            LitJson.JsonData dataFrame = json["frames"][i];
            LitJson.JsonData frame = dataFrame["frame"];
            LitJson.JsonData spriteSourceSize = dataFrame["spriteSourceSize"];
            LitJson.JsonData sourceSize = dataFrame["sourceSize"];
            TexturePackerSprite.FrameObject frameObject = new TexturePackerSprite.FrameObject();
            // frame is the atlas pixel rectangle that GetUVS reads. spriteSourceSize and
            // sourceSize feed GetVertices, which divides the first by the second.
            frameObject.frame = new TexturePackerSprite.FrameObject.Frame();
            // The explicit casts require each value to have the matching JSON type.
            frameObject.frame.x = (int)frame["x"];
            frameObject.frame.y = (int)frame["y"];
            frameObject.frame.w = (int)frame["w"];
            frameObject.frame.h = (int)frame["h"];
            // rotated selects the UV layout with width and height swapped in GetUVS.
            frameObject.rotated = (bool)dataFrame["rotated"];
            frameObject.trimmed = (bool)dataFrame["trimmed"];
            frameObject.spriteSourceSize = new TexturePackerSprite.FrameObject.SpriteSourceSize();
            frameObject.spriteSourceSize.x = (int)spriteSourceSize["x"];
            frameObject.spriteSourceSize.y = (int)spriteSourceSize["y"];
            frameObject.spriteSourceSize.w = (int)spriteSourceSize["w"];
            frameObject.spriteSourceSize.h = (int)spriteSourceSize["h"];
            frameObject.sourceSize = new TexturePackerSprite.FrameObject.SourceSize();
            frameObject.sourceSize.w = (int)sourceSize["w"];
            frameObject.sourceSize.h = (int)sourceSize["h"];
            dataObject.framesList.Add(frameObject);
        }
        LitJson.JsonData meta = json["meta"];
        TexturePackerSprite.Meta metaObject = new TexturePackerSprite.Meta();
        metaObject.image = (string)meta["image"];
        metaObject.format = (string)meta["format"];
        // The atlas size is the denominator of every UV coordinate, so a zero here breaks all UVs.
        metaObject.size = new TexturePackerSprite.Meta.Size()
        {
            w = (int)meta["size"]["w"],
            h = (int)meta["size"]["h"]
        };
        // Scale is not read from the JSON and is always set to 1.
        metaObject.scale = 1;
        dataObject.meta = metaObject;
        return dataObject;
    }
}
