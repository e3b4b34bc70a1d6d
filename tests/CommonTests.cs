using System;
using System.Linq;
using SelriZo.Common;
using Xunit;

namespace SiteManager.Tests
{
    public class CommonTests
    {
        [Theory]
        [InlineData(WiegandCodeFormat.Decimal, "00786532")]
        [InlineData(WiegandCodeFormat.Hex, "0C0064")]
        [InlineData(WiegandCodeFormat.Notation, "012-00100")]
        [InlineData(WiegandCodeFormat.Wiegand40Bits, "00000C0064")]
        [InlineData(WiegandCodeFormat.DecNoFormat, "786532")]
        public void WiegandCodeIsShownInEachFormatAndReadBack(WiegandCodeFormat format, string shown)
        {
            Assert.Equal(shown, Wiegand.FormatCode("00786532", format));
            Assert.Equal("00786532", Wiegand.GetCode(shown, format));
        }

        [Fact]
        public void TransmitterCodeGivesTheWiegandCodeOfItsPrefixAndSerial()
        {
            // The batch previews the card in DecNoFormat and stores it in Wiegand40Bits: both must agree.
            Assert.Equal("00786532", Wiegand.GetCode("012-00100", WiegandCodeFormat.DecNoFormat));
            Assert.Equal("00786532", Wiegand.GetCode("012-00100", WiegandCodeFormat.Wiegand40Bits));
            Assert.Equal("00786532", Transmitter.FormatCode("012-00100", WiegandCodeFormat.Decimal));
            // Hex is the stored transmitter form.
            Assert.Equal("012-00100", Transmitter.FormatCode("012-00100", WiegandCodeFormat.Hex));
        }

        [Fact]
        public void CodesOutOfRangeOrMalformedAreRefused()
        {
            Assert.Equal("", Wiegand.GetCode("256-00000", WiegandCodeFormat.DecNoFormat));
            Assert.Equal("", Wiegand.GetCode("012-65536", WiegandCodeFormat.DecNoFormat));
            Assert.Equal("", Wiegand.GetCode("1000000", WiegandCodeFormat.Hex));
            Assert.Equal("", Wiegand.GetCode("16777216", WiegandCodeFormat.Decimal));
            Assert.Equal("", Wiegand.GetCode("12AB", WiegandCodeFormat.Decimal));
            Assert.Equal("", Wiegand.GetCode("00786532", WiegandCodeFormat.Notation));
            Assert.Equal("", Wiegand.GetCode("1-2-3", WiegandCodeFormat.Decimal));
            // Listings show what is stored when it is no code, and an empty slot stays empty.
            Assert.Equal("", Wiegand.FormatCode("", WiegandCodeFormat.Hex));
            Assert.Equal("card?", Wiegand.FormatCode("card?", WiegandCodeFormat.Hex));
            Assert.Equal("-", Transmitter.FormatCode("-", WiegandCodeFormat.Decimal));
            Assert.Equal("x", Transmitter.FormatCode("x", WiegandCodeFormat.Hex));
        }

        [Fact]
        public void EventDecodesRelaysAndButtons()
        {
            Controller controller = new Controller();
            controller.Relays[3].Description = " Gate ";
            RalrefenEvent ev = new RalrefenEvent(new DateTime(2024, 5, 6, 7, 8, 9))
            {
                Relays = 5,
                TransmitterButtons = 6,
                RalrefenButtons = 1,
                SourceDeviceCode = "012-00100",
            };
            Assert.Equal("1,3", ev.DecodedRalrefenRelays);
            Assert.Equal("1,3 (Gate)", ev.DecodeRelays(controller));
            Assert.Equal("B,C", ev.DecodedTransmitterButtons);
            Assert.Equal("1", ev.DecodedRalrefenButtons);
            Assert.Equal("", new RalrefenEvent(DateTime.Now).DecodedRalrefenRelays);

            RalrefenEvent same = new RalrefenEvent(ev.EventDate) { Relays = 5, TransmitterButtons = 6, RalrefenButtons = 1, SourceDeviceCode = "012-00100" };
            Assert.Equal(ev.BuildEventIdStamp(), same.BuildEventIdStamp());
            same.Relays = 4;
            Assert.NotEqual(ev.BuildEventIdStamp(), same.BuildEventIdStamp());
        }

        [Fact]
        public void NewControllerAndUserHoldEverySlotTheDatabaseFills()
        {
            Controller controller = new TcpIpController();
            Assert.Equal(Enumerable.Range(1, 9), controller.Schedule.TimePeriods.Keys);
            foreach (var period in controller.Schedule.TimePeriods)
            {
                Assert.Equal(period.Key, period.Value.Id);
                Assert.Same(controller, period.Value.Parent.Parent);
                Assert.Equal(Enumerable.Range(1, TimePeriod.SUBZONES_NUMBER), period.Value.SubZones.Keys);
            }
            Assert.Equal(Enumerable.Range(1, 4), controller.Relays.Keys);
            Assert.Equal(CommunicationType.Tcpip, controller.CommunicationType);

            User user = new User();
            Assert.Equal(Enumerable.Range(1, 4), user.RalrefenGroups.Keys);
            Assert.Equal(Enumerable.Range(1, 3), user.Transmitters.Keys);
            Assert.Equal(Enumerable.Range(1, 4), user.Transmitters[3].Buttons.Keys);
            Assert.Equal(Enumerable.Range(1, 4), user.Wiegands.Keys);
            Assert.Equal(Enumerable.Range(1, 4), user.Wiegands[2].RalrefenGroups.Keys);
        }
    }
}
