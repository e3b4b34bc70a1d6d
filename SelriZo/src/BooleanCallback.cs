/*
 * Delegate type for callbacks that receive a single boolean value.
 */
namespace SelriZo
{
    public delegate void BooleanCallback(bool value);
}
