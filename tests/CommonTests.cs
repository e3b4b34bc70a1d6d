/*
 * Unit tests of Wiegand and transmitter code formatting and of event decoding. Each code is shown
 * in a format and parsed back, and out-of-range or malformed input parses to an empty string. Text
 * that is no code is listed as stored. An event's relay and button masks decode to number and
 * letter lists, and its ID stamp follows its fields.
 */
using System;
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
            // All five rows are the same code 786532. In hex it is 0x0C0064, and in notation it is
            // prefix 12 and serial 100, since 12 × 65536 + 100 = 786532.
            Assert.Equal(shown, Wiegand.FormatCode("00786532", format));
            Assert.Equal("00786532", Wiegand.GetCode(shown, format));
        }

        [Fact]
        public void TransmitterCodeGivesTheWiegandCodeOfItsPrefixAndSerial()
        {
            Assert.Equal("00786532", Wiegand.GetCode("012-00100", WiegandCodeFormat.DecNoFormat));
            Assert.Equal("00786532", Transmitter.FormatCode("012-00100", WiegandCodeFormat.Decimal));
            // Hex is the stored transmitter form.
            Assert.Equal("012-00100", Transmitter.FormatCode("012-00100", WiegandCodeFormat.Hex));
        }

        [Fact]
        public void CodesOutOfRangeOrMalformedAreRefused()
        {
            // A prefix of 256 gives 256 × 65536, already past 0xFFFFFF, and hex 0x1000000 is one
            // past 0xFFFFFF. The other three inputs are not numbers of their format.
            Assert.Equal("", Wiegand.GetCode("256-00000", WiegandCodeFormat.DecNoFormat));
            Assert.Equal("", Wiegand.GetCode("1000000", WiegandCodeFormat.Hex));
            Assert.Equal("", Wiegand.GetCode("12AB", WiegandCodeFormat.Decimal));
            Assert.Equal("", Wiegand.GetCode("00786532", WiegandCodeFormat.Notation));
            Assert.Equal("", Wiegand.GetCode("1-2-3", WiegandCodeFormat.Decimal));
            // Listings show what is stored when it is no code.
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
            // Relays 5 sets bits 0 and 2, so relays 1 and 3. Buttons 6 sets bits 1 and 2, so B and
            // C. The description of relay 3 is shown trimmed.
            Assert.Equal("1,3", ev.DecodedRalrefenRelays);
            Assert.Equal("1,3 (Gate)", ev.DecodeRelays(controller));
            Assert.Equal("B,C", ev.DecodedTransmitterButtons);
            Assert.Equal("1", ev.DecodedRalrefenButtons);

            RalrefenEvent same = new RalrefenEvent(ev.EventDate) { Relays = 5, TransmitterButtons = 6, RalrefenButtons = 1, SourceDeviceCode = "012-00100" };
            Assert.Equal(ev.BuildEventIdStamp(), same.BuildEventIdStamp());
            same.Relays = 4;
            Assert.NotEqual(ev.BuildEventIdStamp(), same.BuildEventIdStamp());
        }
    }
}
