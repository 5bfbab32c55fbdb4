/*
 * Declares the shared enumerations of the DragonBones runtime. Several of them reserve -1 for
 * None, which keeps an unset value apart from the first real member at 0.
 */
namespace DragonBones
{
#pragma warning disable 1591
    /// <private/>
    public enum ActionType
    {
        None = -1,
        Play = 0
    }

    /// <private/>
    public enum AnimationFadeOutMode
    {
        None = 0,
        SameLayer = 1,
        SameGroup = 2,
        SameLayerAndGroup = 3,
        All = 4
    }

    /// <private/>
    public enum ArmatureType
    {
        None = -1,
        Armature = 0,
        MovieClip = 1,
        Stage = 2
    }

    /// <private/>
    public enum BlendMode
    {
        None = -1,
        Normal = 0,
        Add = 1,
        Alpha = 2,
        Darken = 3,
        Difference = 4,
        Erase = 5,
        HardLight = 6,
        Invert = 7,
        Layer = 8,
        Lighten = 9,
        Multiply = 10,
        Overlay = 11,
        Screen = 12,
        Subtract = 13
    }

    /// <private/>
    internal enum BoneTransformDirty
    {
        None = 0,
        Self = 1,
        All = 2
    }

    /// <private/>
    public enum BoundingBoxType
    {
        None = -1,
        Rectangle = 0,
        Ellipse = 1,
        Polygon = 2
    }

    /// <private/>
    public enum DisplayType
    {
        None = -1,
        Image = 0,
        Armature = 1,
        Mesh = 2,
        BoundingBox = 3
    }

    /// <private/>
    public enum EventType
    {
        None = -1,
        /// <summary>
        /// Frame and Sound are numbered from 10 rather than 0, so these values do not overlap the
        /// low numbers used by the other enums.
        /// </summary>
        Frame = 10,
        Sound = 11
    }

    /// <private/>
    internal enum OutCode
    {
        /// <summary>
        /// Each side is its own bit, so a point outside two sides at once can be stored as their
        /// OR. For example, Left | Top = 5, while InSide (0) means no bit is set.
        /// </summary>
        InSide = 0,
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8
    }
#pragma warning restore 1591

    /// <private/>
    public enum SortingMode
    {
        SortByZ = 0,
        SortByOrder = 1
    }
    /// <private/>
    internal enum TweenType
    {
        None = 0,
        Once = 1,
        Always = 2
    }
}
