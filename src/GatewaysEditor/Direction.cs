/*
 * Bit-flag directions whose power-of-two values can be combined into one value.
 */
namespace GatewaysEditor
{
    public enum Direction
    {
        None = 0,
        Up = 1,
        Right = 2,
        Down = 4,
        Left = 8
    }
}
