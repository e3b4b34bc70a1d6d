namespace SelriZo
{
    /// <summary>
    /// Callback that receives a single integer value.
    /// </summary>
    public delegate void IntegerCallback (int value);
}
