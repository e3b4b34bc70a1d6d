using System;

namespace SelriZo.Common
{
    /// <summary>
    /// Event data holding one value of type T.
    /// </summary>
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }
}
