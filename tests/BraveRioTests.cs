/*
 * Unit tests of the BraveRio frame protocol, run between two instances of the test subclass. The
 * host at address 0xFF builds requests, and Reply makes a second instance answer them as the
 * addressed station. The first test checks the frame size and that noise around a frame is
 * skipped. The second checks that a corrupted frame and a reply to an earlier request are both
 * refused.
 */
using Xunit;

namespace SiteManager.Tests
{
    public class BraveRioTests
    {
        // Opens the protected frame methods of the protocol class to the tests.
        class Frames : BraveRio.BraveRio
        {
            public Frames(byte source) : base(source) { }

            public byte[] Login(byte destination, byte[] payload)
            {
                return CreateMessage(destination, EN_CommandCode.LOGIN, payload);
            }

            public byte[] Frame(byte destination, byte code, byte[] payload)
            {
                return CreateMessage(destination, (EN_CommandCode)code, payload);
            }

            public bool Fetch(byte[] buffer, int from, int count)
            {
                return FetchRxMessage(buffer, from, count);
            }

            public bool Read(out byte source, out byte error, out byte[] payload)
            {
                byte src = 0;
                EN_ErrorCode code = EN_ErrorCode.GENERAL_ERROR;
                byte[] data = null;
                bool ok = GetLastRxMessage(ref src, ref code, ref data);
                source = src;
                error = (byte)code;
                payload = data;
                return ok;
            }

            public void Reset()
            {
                ResetRx();
            }
        }

        // The reply of station 0x01 to the host 0xFF: the same frame layout, addressed back.
        static byte[] Reply(byte[] request, byte[] payload)
        {
            // The replying device takes request[1] as its own address and answers request[2]. It
            // first makes request[3] - 1 throwaway frames, so the reply is its request[3]-th
            // frame; for example, request[3] = 3 gives two discarded Login frames.
            Frames device = new Frames(request[1]);
            for (int i = 1; i < request[3]; i++) device.Login(0, null);
            return device.Frame(request[2], 0x00, payload);
        }

        [Fact]
        public void FrameRoundTripAcceptsTheReplyAndReadsItBack()
        {
            Frames host = new Frames(0xFF);
            byte[] request = host.Login(0x01, new byte[] { 1, 2, 3, 4 });
            // A 4-byte payload gives 13 bytes, so there are 9 bytes of framing, and index 5 holds
            // the payload length 4.
            Assert.Equal(13, request.Length);
            Assert.Equal(4, request[5]);

            byte[] reply = Reply(request, new byte[] { 9, 8 });
            // Noise before the reply, and the first byte of a further frame after it.
            byte[] noisy = new byte[reply.Length + 3];
            noisy[0] = 0x55;
            noisy[1] = 0x00;
            reply.CopyTo(noisy, 2);
            noisy[noisy.Length - 1] = 0x02;
            Assert.True(host.Fetch(noisy, 0, noisy.Length));

            byte source, error;
            byte[] payload;
            // The 0x00 given as the reply's command code comes back as the error byte, and the
            // replier's address 0x01 comes back as the source.
            Assert.True(host.Read(out source, out error, out payload));
            Assert.Equal(0x01, source);
            Assert.Equal(0x00, error);
            Assert.Equal(new byte[] { 9, 8 }, payload);
        }

        [Fact]
        public void BadCrcAndWrongPacketIdAreRefused()
        {
            Frames host = new Frames(0xFF);
            byte[] reply = Reply(host.Login(0x01, null), new byte[] { 7 });
            // Flipping every bit of byte 6 corrupts the frame, so Fetch must refuse it and Read
            // must then report no message.
            reply[6] ^= 0xFF;
            Assert.False(host.Fetch(reply, 0, reply.Length));
            byte source, error;
            byte[] payload;
            Assert.False(host.Read(out source, out error, out payload));

            // The stale reply answers the second Login, but a third Login is sent before the reply
            // is fed in, so it must be refused.
            byte[] stale = Reply(host.Login(0x01, null), null);
            host.Login(0x01, null);
            host.Reset();
            Assert.False(host.Fetch(stale, 0, stale.Length));
        }
    }
}
