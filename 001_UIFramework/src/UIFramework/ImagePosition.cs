/*
 * Names nine image anchor points numbered 0 to 8, with AbsoluteMiddle placed after CenterRight.
 */
namespace PrinoVex.UIFramework
{
    public enum ImagePosition
    {
        TopLeft = 0,
        TopCenter = 1,
        TopRight = 2,
        CenterLeft = 3,
        CenterRight = 4,
        AbsoluteMiddle = 5,
        BottomLeft = 6,
        BottomCenter = 7,
        BottomRight = 8,
    }
}
