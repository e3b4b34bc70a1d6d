/*
 * Wraps a single value of any type in an EventArgs subclass so an event can hand it to its
 * handlers.
 */
using System;

namespace UiControls
{
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T argument)
        {
            this.Value = argument;
        }

        protected T _value;

        public T Value
        {
            get { return this._value; }
            set { this._value = value; }
        }

    }
}
