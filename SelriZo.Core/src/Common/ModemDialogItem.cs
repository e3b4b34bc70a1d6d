namespace SelriZo.Common
{
    /// <summary>
    /// One step of a modem script: what to send and the answer to wait for.
    /// </summary>
    public class ModemDialogItem
    {
        public ModemDialogItem(ModemCommand command, string commandToSend, string expectedAnswer)
        {
            Command = command;
            CommandToSend = commandToSend;
            ExpectedAnswer = expectedAnswer;
        }

        public ModemCommand Command { get; set; }

        public string CommandToSend { get; set; }

        public string ExpectedAnswer { get; set; }
    }
}
