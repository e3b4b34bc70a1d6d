namespace SelriZo
{
    internal enum CommandStatus
    {
        Unknown = 0,
        Sent = 1,
        Executed = 2,
        Failed = 3,
        UserAborted = 4,
    }


    public enum FormView
    {
        AddNew, Edit
    }


    //****Combo Boxes enumeration ****//

    internal enum DateRangeSelection { LastYear = 1, LastMonth, LastWeek, Today }

    public enum RalrefenEventTypeSelection { Host, AccessControl, All }

    /// <summary>
    /// The order matters: GrantLevels is indexed by these values, with Configurator at 0.
    /// </summary>
    public enum GrantLevel
    {
        Configurator,
        User1,
        User2,
        User3
    }

    /// <summary>
    /// The kind of login chosen in LoginForm: the configurator password, or one of the user
    /// passwords.
    /// </summary>
    public enum AccessType
    {
        Configurator,
        User
    }
}
