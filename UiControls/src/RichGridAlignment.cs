/*
 * Declares shared enums for condition sign, grid style and alignment, plus an event handler
 * delegate that takes only the sender.
 */
using System;

namespace UiControls
{
    public enum ConditionType
    {
        Positive,
        Negative
    }

    public delegate void EventHandler(object sender);

    public enum GridStyle
    {
        Default,
        Activity
    }

    public enum RichGridAlignment
    {
        Default,
        Left,
        Center,
        Right
    }
}
