namespace SelriZo.Common
{
    /// <summary>
    /// A notification that carries no data.
    /// </summary>
    public delegate void SignalEventHandler();
}
