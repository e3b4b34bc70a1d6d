namespace SelriZo.Common
{
    /// <summary>
    /// What one transmitter button opens: a relay, in one controller group.
    /// </summary>
    public class TransmitterButton
    {
        public int Relay { get; set; }

        public int RalrefenGroup { get; set; }
    }
}
