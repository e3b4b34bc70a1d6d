/*
 * One relay's settings; its Description labels the relay number in RalrefenEvent.DecodeRelays when
 * not blank.
 */
namespace SelriZo.Common
{
    public class ControllerRelay
    {
        public RelayOperationMode OpMode { get; set; }

        public int TimeValue { get; set; }

        public RelayReaderType ReaderType { get; set; }

        public string Description { get; set; } = string.Empty;
    }
}
