namespace SelriZo.Common
{
    /// <summary>
    /// A user record as the controller keeps it: a transmitter with the relays of its buttons,
    /// or a Wiegand code.
    /// </summary>
    public class RalrefenUser
    {
        private RalrefenUser(DeviceUserType deviceUserType, string code)
        {
            DeviceUserType = deviceUserType;
            Code = code;
            ButtonRelays = new int[4];
        }

        /// <summary>
        /// A transmitter whose buttons 1..4 open the given relays (0 = none).
        /// </summary>
        public static RalrefenUser NewTransmitter(string code, int relay1, int relay2, int relay3, int relay4)
        {
            RalrefenUser user = new RalrefenUser(DeviceUserType.Transmitter, code);
            user.ButtonRelays[0] = relay1;
            user.ButtonRelays[1] = relay2;
            user.ButtonRelays[2] = relay3;
            user.ButtonRelays[3] = relay4;
            return user;
        }

        public static RalrefenUser NewWiegand(string code)
        {
            return new RalrefenUser(DeviceUserType.Wiegand, code);
        }

        public string Code { get; private set; }

        public DeviceUserType DeviceUserType { get; private set; }

        public TransmitterType TransmitterType { get; set; }

        public UserStatus Status { get; set; }

        public int ScheduleId { get; set; }

        /// <summary>
        /// Relay of each button, 0-based: ButtonRelays[0] is button 1.
        /// </summary>
        public int[] ButtonRelays { get; private set; }
    }
}
