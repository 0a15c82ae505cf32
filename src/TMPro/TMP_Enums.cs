/*
 * Declares option enums for texture mapping, character type, masking, overflow, render flags, tag
 * units and distance transform progress, each with explicit numbers starting at 0. It also
 * declares plain structs that record tag spans, links, pages, vertices and sprites. The structs
 * have only public fields, so assigning one copies every field rather than sharing it. Vector and
 * color fields use UnityEngine types.
 */
using UnityEngine;


namespace TMPro
{
    public enum TextureMappingOptions { Character = 0, Line = 1, Paragraph = 2, MatchAspect = 3 };
    public enum TMP_CharacterType { Character = 0, Sprite = 1 };

    public enum MaskingTypes { MaskOff = 0, MaskHard = 1, MaskSoft = 2 };
    public enum MaskingOffsetMode { Percentage = 0, Pixel = 1 };

    /// <summary>
    /// Six overflow modes, numbered 0 for Overflow through 5 for Page.
    /// </summary>
    public enum TextOverflowModes { Overflow = 0, Ellipsis = 1, Masking = 2, Truncate = 3, ScrollRect = 4, Page = 5 };

    public enum TextRenderFlags { Render = 0, DontRender = 1, GetPreferredSizes = 2 };

    public enum TagUnits { Pixels = 0, FontUnits = 1, Percentage = 2 };

    public enum Compute_DistanceTransform_EventTypes { Processing = 0, Completed = 1};

    public struct TagAttribute
    {
        public int startIndex;
        public int length;
        public int hashCode;
    }

    public struct TMP_LinkInfo
    {
        public int hashCode;
        public int firstCharacterIndex;
        public int lastCharacterIndex;
        public int characterCount;
    }

    /// <summary>
    /// The first and last character indices bound one page, and the three floats give its vertical
    /// metrics.
    /// </summary>
    public struct TMP_PageInfo
    {
        public int firstCharacterIndex;
        public int lastCharacterIndex;
        public float ascender;
        public float baseLine;
        public float descender;
    }

    /// <summary>
    /// One vertex carries a position, two UV channels, a color, a normal and a tangent.
    /// </summary>
    public struct TMP_Vertex
    {
        public Vector3 position;
        public Vector2 uv;
        public Vector2 uv2;
        public Color32 color;
        public Vector3 normal;
        public Vector4 tangent;
    }

    public struct TMP_SpriteInfo
    {
        public int spriteIndex;
        public int characterIndex;
        public int vertexIndex;
    }
}
