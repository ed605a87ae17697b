/*
 * Round-trips game-server messages through the Thrift serializer from ThriftSerializerPool and
 * checks the fields that come back. One test serializes a notify holding a list of nested structs
 * into a MemoryStream, rewinds it and reads it back with the same serializer. The other writes
 * binary-protocol bytes by hand, so the reader meets a mistyped field and an unknown field. Both
 * rewind the stream before reading and require the read to end exactly at the stream's end.
 */
using System.Collections.Generic;
using System.IO;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using Thrift.Protocol;
using Thrift.Transport;
using Xunit;

namespace Tests
{
    public class ProtocolTests
    {
        /// <summary>
        /// Builds a PID with both halves set; the tests use it for item, equipment and player ids,
        /// so each half can be checked after the read.
        /// </summary>
        private static PID pid(long time, long clockSeqAndNode)
        {
            PID id = new PID();
            id.Time = time;
            id.ClockSeqAndNode = clockSeqAndNode;
            return id;
        }

        [Fact]
        public void inventoryNotifyWithAListOfStructsIsReadBackWithEverySetField()
        {
            InventoryInfo sword = new InventoryInfo();
            sword.Id = pid(1234567890123L, -42L);
            sword.InvCode = 10101;
            sword.Count = 1L;
            sword.Op = InventoryOperation.MODIFY;
            sword.SlotType = 3;
            sword.Star = 7;
            sword.EquippedId = pid(55L, 66L);
            // Zero and a negative code check that list elements keep their values and their sign.
            sword.GemInvCodes = new List<int> { 0, -1, 30201 };
            InventoryInfo potion = new InventoryInfo();
            potion.Id = pid(2L, 3L);
            potion.InvCode = 20001;
            // 5000000000 is above the int range, so this checks that the 64-bit count survives
            // whole.
            potion.Count = 5000000000L;
            potion.Op = InventoryOperation.ADD;
            InventoryNotify notify = new InventoryNotify();
            notify.CauseType = InventoryCauseType.SHOP_BUY;
            notify.Inventories = new List<InventoryInfo> { sword, potion };

            IMessageSerializer<InventoryNotify> serializer = ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>();
            MemoryStream stream = new MemoryStream();
            serializer.serialize(stream, notify);
            // The write leaves the position at the end; without rewinding, the read would start
            // past the data.
            stream.Seek(0, SeekOrigin.Begin);
            InventoryNotify read = serializer.deserialize(stream);

            // The read must consume every written byte; a shorter read would mean a field or stop
            // marker was misread.
            Assert.Equal(stream.Length, stream.Position);
            // MajorId and MinorId are never assigned above, yet they come back as MOL and
            // INVENTORY_NTF, so the message type supplies them itself.
            Assert.Equal(GameServerMajorId.MOL, read.MajorId);
            Assert.Equal(GameServerMinorId.INVENTORY_NTF, read.MinorId);
            Assert.Equal(InventoryCauseType.SHOP_BUY, read.CauseType);
            Assert.Equal(2, read.Inventories.Count);
            InventoryInfo s = read.Inventories[0];
            Assert.Equal(1234567890123L, s.Id.Time);
            Assert.Equal(-42L, s.Id.ClockSeqAndNode);
            Assert.Equal(10101, s.InvCode);
            Assert.Equal(1L, s.Count);
            Assert.Equal(InventoryOperation.MODIFY, s.Op);
            Assert.Equal(3, s.SlotType);
            Assert.Equal(7, s.Star);
            Assert.Equal(55L, s.EquippedId.Time);
            Assert.Equal(66L, s.EquippedId.ClockSeqAndNode);
            Assert.Equal(new List<int> { 0, -1, 30201 }, s.GemInvCodes);
            InventoryInfo p = read.Inventories[1];
            Assert.Equal(2L, p.Id.Time);
            Assert.Equal(3L, p.Id.ClockSeqAndNode);
            Assert.Equal(20001, p.InvCode);
            Assert.Equal(5000000000L, p.Count);
            Assert.Equal(InventoryOperation.ADD, p.Op);
            // Fields never set are not sent, so they stay unset after the read.
            Assert.False(p.__isset.star);
            Assert.False(p.__isset.equippedId);
            Assert.Null(p.GemInvCodes);
        }

        [Fact]
        public void aFieldOfAnUnexpectedWireTypeIsSkippedAndTheFollowingFieldsAreRead()
        {
            // PlayerGetRoleListResponse: 1 majorId, 2 minorId, 3 errorCode (i32), 4 playerList.
            // Field 3 is sent as a string, and an unknown struct field 9 precedes the list.
            MemoryStream stream = new MemoryStream();
            // Both ends of the transport are the same stream, and no struct begin is written, so
            // the bytes start directly with field headers: a type byte, then a field id.
            TBinaryProtocol oprot = new TBinaryProtocol(new TStreamTransport(stream, stream));
            TField field = new TField();
            field.Type = TType.I32; field.ID = 1;
            oprot.WriteFieldBegin(field); oprot.WriteI32((int)GameServerMajorId.MOL);
            field.Type = TType.I32; field.ID = 2;
            oprot.WriteFieldBegin(field); oprot.WriteI32((int)GameServerMinorId.PLAYER_GET_ROLE_LIST_RES);
            field.Type = TType.String; field.ID = 3;
            oprot.WriteFieldBegin(field); oprot.WriteString("OK");
            // Field 9 is not part of the response, so the reader must skip the whole nested
            // struct, including its i64 field and its stop, to stay aligned.
            field.Type = TType.Struct; field.ID = 9;
            oprot.WriteFieldBegin(field);
            field.Type = TType.I64; field.ID = 1;
            oprot.WriteFieldBegin(field); oprot.WriteI64(77L);
            oprot.WriteFieldStop();
            field.Type = TType.List; field.ID = 4;
            oprot.WriteFieldBegin(field);
            // This is a one-element list of structs; the element's field 1 is its Id, itself a
            // struct with Time as field 1 and ClockSeqAndNode as field 2.
            oprot.WriteListBegin(new TList(TType.Struct, 1));
            field.Type = TType.Struct; field.ID = 1;
            oprot.WriteFieldBegin(field);
            field.Type = TType.I64; field.ID = 1;
            oprot.WriteFieldBegin(field); oprot.WriteI64(987654321L);
            field.Type = TType.I64; field.ID = 2;
            oprot.WriteFieldBegin(field); oprot.WriteI64(123L);
            // The three stops close, in order, the Id struct, the list element and the response.
            oprot.WriteFieldStop();
            oprot.WriteFieldStop();
            oprot.WriteFieldStop();
            stream.Seek(0, SeekOrigin.Begin);

            PlayerGetRoleListResponse read = ThriftSerializerPool.getInstance().getSerializer<PlayerGetRoleListResponse>().deserialize(stream);

            Assert.Equal(stream.Length, stream.Position);
            Assert.Equal(GameServerMajorId.MOL, read.MajorId);
            Assert.Equal(GameServerMinorId.PLAYER_GET_ROLE_LIST_RES, read.MinorId);
            // The mistyped error code is skipped, so the constructor default remains.
            Assert.Equal(PlayerGetRoleListErrorCode.INTERNAL_FAIL, read.ErrorCode);
            Assert.Single(read.PlayerList);
            Assert.Equal(987654321L, read.PlayerList[0].Id.Time);
            Assert.Equal(123L, read.PlayerList[0].Id.ClockSeqAndNode);
        }
    }
}
