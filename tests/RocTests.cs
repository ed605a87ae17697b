/*
 * Checks the message framing and both serializer pools. A Thrift login request is packed, built
 * into a stream, parsed and unpacked by MessageMan, with and without compression. A protobuf login
 * response is serialized and read back. The framing round trip needs pack, build, parse and unpack
 * in that order, each taking the previous step's output.
 */
using System.IO;
using Org.ValvoLix.Roc;
using Xunit;
using ThriftLogin = Org.ValvoLix.Roc.Protocol.Thrift.LoginRequest;
using PbLoginResponse = org.valvolix.roc.protocol.protobuf.LoginResponse;

namespace Tests
{
    public class RocTests
    {
        private static ThriftLogin roundTrip(ThriftLogin request, bool compress)
        {
            // The compression switch is static and shared by every MessageMan, so the finally
            // resets it to keep other tests uncompressed.
            MessageMan.isCompressMessage = compress;
            try {
                MessageMan msgMan = new MessageMan();
                var serializer = ThriftSerializerPool.getInstance().getSerializer<ThriftLogin>();
                MessagePackage package = msgMan.pack((byte)request.MajorId, (int)request.MinorId, request, serializer);
                Assert.Equal(compress ? 1 : 0, (int)package.isCompressed);

                MemoryStream wire = new MemoryStream();
                // build writes the framed bytes into wire; the stream is rewound so that parse
                // reads from its start.
                msgMan.build(package, ref wire);
                wire.Seek(0, SeekOrigin.Begin);
                MessagePackage parsed = msgMan.parse(ref wire);
                // The header keeps the ids the request was packed with, 1 and 3; these come from
                // the request's own MajorId and MinorId, since the test never sets them.
                Assert.Equal((byte)1, parsed.majorId);
                Assert.Equal(3, parsed.minorId);
                return msgMan.unpack<ThriftLogin>(parsed, serializer.deserialize);
            } finally {
                MessageMan.isCompressMessage = false;
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void thriftLoginRequestIsParsedBackToTheSameFields(bool compress)
        {
            ThriftLogin request = new ThriftLogin();
            request.Username = "player1";
            // The compressed case sends a 3004-character, highly repetitive token, so comparing it
            // checks that decompression restores every character.
            request.Data = compress ? new string('t', 3000) + "oken" : "TOKEN";
            request.Zone = "zone9";

            ThriftLogin back = roundTrip(request, compress);

            Assert.Equal("player1", back.Username);
            Assert.Equal(request.Data, back.Data);
            Assert.Equal("zone9", back.Zone);
            Assert.Equal(request.MajorId, back.MajorId);
            Assert.Equal(request.MinorId, back.MinorId);
        }

        [Fact]
        public void protobufLoginResponseRoundTripsThroughRocSerializer()
        {
            PbLoginResponse response = new PbLoginResponse();
            response.errorCode = PbLoginResponse.ErrorCode.Success;
            response.userId = "u1";
            response.sessionId = "s1";

            var serializer = ProtobufSerializerPool.getInstance().getSerializer<PbLoginResponse>();
            MemoryStream stream = new MemoryStream();
            serializer.serialize(stream, response);
            stream.Seek(0, SeekOrigin.Begin);
            PbLoginResponse back = serializer.deserialize(stream);

            Assert.Equal(PbLoginResponse.ErrorCode.Success, back.errorCode);
            Assert.Equal("u1", back.userId);
            Assert.Equal("s1", back.sessionId);
            // minorId is never assigned, yet it reads back as LoginResponse, so the type supplies
            // it.
            Assert.Equal(org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse, back.minorId);
        }
    }
}
