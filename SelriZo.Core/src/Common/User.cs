/*
 * Holds one site user's personal details, status, time schedule and access slots. The constructor
 * prefills four group slots with 0, three empty transmitters and four empty Wiegand cards, each
 * keyed from 1, so callers can index any slot without checking first.
 */
using System.Collections.Generic;

namespace SelriZo.Common
{
    /// <summary>
    /// A site user. The constructor fills every slot: groups 1..4 (0 = free), transmitters 1..3
    /// and Wiegand cards 1..4.
    /// </summary>
    public class User
    {
        public User()
        {
            RalrefenGroups = new Dictionary<int, int>();
            Transmitters = new Dictionary<int, Transmitter>();
            Wiegands = new Dictionary<int, Wiegand>();
            for (int i = 1; i <= 4; i++)
            {
                RalrefenGroups.Add(i, 0);
                Wiegands.Add(i, new Wiegand());
                // Transmitters share the loop but stop at three, so their keys are 1 to 3 while
                // groups and Wiegands reach 4.
                if (i <= 3)
                {
                    Transmitters.Add(i, new Transmitter());
                }
            }
        }

        /// <summary>
        /// 0 until the user is saved.
        /// </summary>
        public int Id { get; set; }

        public string FirstName { get; set; } = string.Empty;

        public string LastName { get; set; } = string.Empty;

        public string Address { get; set; } = string.Empty;

        public string Phone { get; set; } = string.Empty;

        public string Mobile { get; set; } = string.Empty;

        public string Notes { get; set; } = string.Empty;

        public string PictureFilename { get; set; } = string.Empty;

        public int TimeScheduleId { get; set; }

        public UserStatus Status { get; set; }

        /// <summary>
        /// Maps group slot to group number; 0 marks a free slot, as in Wiegand.RalrefenGroups.
        /// </summary>
        public Dictionary<int, int> RalrefenGroups { get; private set; }

        public Dictionary<int, Transmitter> Transmitters { get; private set; }

        public Dictionary<int, Wiegand> Wiegands { get; private set; }
    }
}
