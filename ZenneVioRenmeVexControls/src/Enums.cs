/*
 * Names button display states and a value's direction relative to its original.
 */
namespace ZenneVio.RenmeVex.Controls
{
    public enum BtnState
    {
        Inactive,
        Normal,
        MouseOver,
        Pushed
    }

    public enum ValueState
    {
        Original,
        Up,
        Down,
    }
}
