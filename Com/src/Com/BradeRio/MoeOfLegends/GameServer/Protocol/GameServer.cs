/*
 * Defines Thrift message structs for the game server protocol: a token recharge info response, a
 * token recharge result notification, a treasure card entry, and the get and loot requests and get
 * response for treasure cards. Each class keeps private fields and a public Isset struct whose
 * flags are raised by every property setter and by the constructors that prefill defaults. Write
 * emits only flagged fields, and for list or string fields only non-null ones, then a stop field.
 * Read walks the incoming fields until stop, assigning through the setters so the flags follow
 * what arrived, and skips unknown IDs or mismatched wire types. The two responses nest list
 * elements that are read and written by each element's own Read and Write, and ToString prints
 * only flagged fields.
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	/// <summary>
	/// Reply carrying an error code and a list of TokenRechargeInfo entries; the MajorId and
	/// MinorId header pair is prefilled, so a fresh instance already carries its message identity
	/// when written.
	/// </summary>
	[System.Serializable]
	public class TokenRechargeInfoResponse : Thrift.Protocol.TBase
	{
		/// <summary>
		/// Backing fields are read only through the properties; whether a value goes out depends on
		/// __isset, not on the value, so an enum holding zero is still written if its flag is set.
		/// </summary>
		private GameServerMajorId _majorId;
		private GameServerMinorId _minorId;
		private TokenRechargeInfoErrorCode _errorCode;
		private System.Collections.Generic.List<TokenRechargeInfo> _rechargeInfos;
		
		/// <summary>
		/// One flag per field, raised when a value is assigned through a setter or a constructor;
		/// Write and ToString check these, so clearing a flag drops that field from output even if
		/// the backing value is non-default.
		/// </summary>
		[System.Serializable]
		public struct Isset
		{
			public bool majorId;
			public bool minorId;
			public bool errorCode;
			public bool rechargeInfos;
		}
		
		/// <summary>
		/// Prefills the header pair and ErrorCode OK with their flags raised, so Write on an
		/// untouched instance emits fields 1 to 3 and no list; RechargeInfos stays null and
		/// unflagged.
		/// </summary>
		public TokenRechargeInfoResponse() {
			this._majorId = GameServerMajorId.MOL;
			this.__isset.majorId = true;
			this._minorId = GameServerMinorId.TOKEN_RECHARGE_INFO_RES;
			this.__isset.minorId = true;
			this._errorCode = TokenRechargeInfoErrorCode.OK;
			this.__isset.errorCode = true;
		}
		
		public GameServerMajorId MajorId
		{
			get
			{
				return _majorId;
			}
			// Every setter raises its flag, even when the new value equals the current one or, for
			// reference types, is null.
			set
			{
				__isset.majorId = true;
				this._majorId = value;
			}
		}
		
		public GameServerMinorId MinorId
		{
			get
			{
				return _minorId;
			}
			set
			{
				__isset.minorId = true;
				this._minorId = value;
			}
		}
		
		public TokenRechargeInfoErrorCode ErrorCode
		{
			get
			{
				return _errorCode;
			}
			set
			{
				__isset.errorCode = true;
				this._errorCode = value;
			}
		}
		
		/// <summary>
		/// The getter hands back the stored list itself, so callers adding to it change what Write
		/// will send; assigning null still marks it set, but Write and ToString then skip it.
		/// </summary>
		public System.Collections.Generic.List<TokenRechargeInfo> RechargeInfos
		{
			get
			{
				return _rechargeInfos;
			}
			set
			{
				__isset.rechargeInfos = true;
				this._rechargeInfos = value;
			}
		}
		
		/// <summary>
		/// Public and mutable, so callers may set or clear flags directly without the setters;
		/// Isset is a struct held in a field, so writes such as __isset.majorId = true change this
		/// instance in place.
		/// </summary>
		public Isset __isset;
		
		/// <summary>
		/// Consumes one struct from iprot, from the current position through its stop field. Fields
		/// are dispatched by ID; a known ID with an unexpected wire type and any unknown ID are
		/// skipped, leaving the property and its flag as they were. Fields absent from the wire
		/// keep constructor defaults or earlier values, so reading into a reused instance can mix
		/// old and new data.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.ReadStructBegin();
			while (true)
			{
				Thrift.Protocol.TField field = iprot.ReadFieldBegin();
				// The stop marker ends the field sequence; without this break the loop would keep
				// reading beyond the struct.
				if (field.Type == Thrift.Protocol.TType.Stop) { 
					break;
				}
				switch (field.ID)
				{
					case 1:
						if (field.Type == Thrift.Protocol.TType.I32) {
							// The cast accepts any 32-bit value, including numbers with no named
							// enum member; no range check happens here.
							MajorId = (GameServerMajorId)iprot.ReadI32();
						} else { 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 2:
						if (field.Type == Thrift.Protocol.TType.I32) {
							MinorId = (GameServerMinorId)iprot.ReadI32();
						} else { 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 3:
						if (field.Type == Thrift.Protocol.TType.I32) {
							ErrorCode = (TokenRechargeInfoErrorCode)iprot.ReadI32();
						} else { 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 4:
						if (field.Type == Thrift.Protocol.TType.List) {
							{
								// A new list replaces any earlier one before elements are added,
								// so if field 4 arrives twice only the last list survives.
								RechargeInfos = new System.Collections.Generic.List<TokenRechargeInfo>();
								Thrift.Protocol.TList _list92 = iprot.ReadListBegin();
								// The element count comes from the list header on the wire; each
								// element is a full nested struct, and TokenRechargeInfo.Read must
								// consume exactly its own fields for the next element to line up.
								for( int _i93 = 0; _i93 < _list92.Count; ++_i93)
								{
									TokenRechargeInfo _elem94;
									_elem94 = new TokenRechargeInfo();
									_elem94.Read(iprot);
									RechargeInfos.Add(_elem94);
								}
								iprot.ReadListEnd();
							}
						} else { 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					default: 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						break;
				}
				// ReadFieldEnd runs after every handled or skipped field, keeping begin and end
				// calls paired for protocols that track nesting.
				iprot.ReadFieldEnd();
			}
			iprot.ReadStructEnd();
		}
		
		/// <summary>
		/// Emits the struct header, then each flagged field in ascending ID order, then a stop
		/// field and the struct end. The one TField variable is refilled for every field; its ID
		/// and type must match what Read expects, e.g. errorCode as ID 3 with type I32, or the
		/// reader will skip it.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol oprot) {
			Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("TokenRechargeInfoResponse");
			oprot.WriteStructBegin(struc);
			Thrift.Protocol.TField field = new Thrift.Protocol.TField();
			if (__isset.majorId) {
				field.Name = "majorId";
				field.Type = Thrift.Protocol.TType.I32;
				field.ID = 1;
				oprot.WriteFieldBegin(field);
				// The enum is sent as its underlying int, and Read casts it back.
				oprot.WriteI32((int)MajorId);
				oprot.WriteFieldEnd();
			}
			if (__isset.minorId) {
				field.Name = "minorId";
				field.Type = Thrift.Protocol.TType.I32;
				field.ID = 2;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32((int)MinorId);
				oprot.WriteFieldEnd();
			}
			if (__isset.errorCode) {
				field.Name = "errorCode";
				field.Type = Thrift.Protocol.TType.I32;
				field.ID = 3;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32((int)ErrorCode);
				oprot.WriteFieldEnd();
			}
			// Needs both a non-null list and its flag; a set but empty list is still written, as a
			// list header with count 0.
			if (RechargeInfos != null && __isset.rechargeInfos) {
				field.Name = "rechargeInfos";
				field.Type = Thrift.Protocol.TType.List;
				field.ID = 4;
				oprot.WriteFieldBegin(field);
				{
					// The header records element type Struct and the count taken at this moment;
					// changing the list during the following foreach would make the enumeration
					// throw.
					oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, RechargeInfos.Count));
					foreach (TokenRechargeInfo _iter95 in RechargeInfos)
					{
						_iter95.Write(oprot);
					}
					oprot.WriteListEnd();
				}
				oprot.WriteFieldEnd();
			}
			// The stop field is what Read's loop waits for; without it a reader would run on into
			// whatever data follows.
			oprot.WriteFieldStop();
			oprot.WriteStructEnd();
		}
		
		/// <summary>
		/// Builds a one-line summary of flagged fields in ID order; a fresh instance gives
		/// TokenRechargeInfoResponse(MajorId: MOL, MinorId: TOKEN_RECHARGE_INFO_RES, ErrorCode:
		/// OK).
		/// </summary>
		public override string ToString() {
			System.Text.StringBuilder __sb = new System.Text.StringBuilder("TokenRechargeInfoResponse(");
			// __first suppresses the separator before the first printed field, so skipped leading
			// fields leave no stray comma.
			bool __first = true;
			if (__isset.majorId) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("MajorId: ");
				__sb.Append(this.MajorId);
			}
			if (__isset.minorId) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("MinorId: ");
				__sb.Append(this.MinorId);
			}
			if (__isset.errorCode) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("ErrorCode: ");
				__sb.Append(this.ErrorCode);
			}
			if (RechargeInfos != null && __isset.rechargeInfos) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("RechargeInfos: ");
				// The list is appended through its own ToString, which for List<T> gives the type
				// name rather than the elements.
				__sb.Append(this.RechargeInfos);
			}
			__sb.Append(")");
			return __sb.ToString();
		}
		
	}
}
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	/// <summary>
	/// Notification carrying a signed result byte, two 64-bit numbers and an item string; only the
	/// header pair is prefilled, so Result, Amount, Price and Item go out only after being
	/// assigned.
	/// </summary>
	[System.Serializable]
	public class TokenRechargeResultNotify : Thrift.Protocol.TBase
	{
		private GameServerMajorId _majorId;
		private GameServerMinorId _minorId;
		/// <summary>
		/// A signed byte, matching the Thrift Byte wire type used for field 3 in both Read and
		/// Write.
		/// </summary>
		private sbyte _result;
		private long _amount;
		private long _price;
		private string _item;
		
		[System.Serializable]
		public struct Isset
		{
			public bool majorId;
			public bool minorId;
			public bool result;
			public bool amount;
			public bool price;
			public bool item;
		}
		
		/// <summary>
		/// Unlike the response classes there is no error code default; a fresh instance writes only
		/// fields 1 and 2.
		/// </summary>
		public TokenRechargeResultNotify() {
			this._majorId = GameServerMajorId.MOL;
			this.__isset.majorId = true;
			this._minorId = GameServerMinorId.TOKEN_RECHARGE_RESULT_NTF;
			this.__isset.minorId = true;
		}
		
		public GameServerMajorId MajorId
		{
			get
			{
				return _majorId;
			}
			set
			{
				__isset.majorId = true;
				this._majorId = value;
			}
		}
		
		public GameServerMinorId MinorId
		{
			get
			{
				return _minorId;
			}
			set
			{
				__isset.minorId = true;
				this._minorId = value;
			}
		}
		
		public sbyte Result
		{
			get
			{
				return _result;
			}
			set
			{
				__isset.result = true;
				this._result = value;
			}
		}
		
		public long Amount
		{
			get
			{
				return _amount;
			}
			set
			{
				__isset.amount = true;
				this._amount = value;
			}
		}
		
		public long Price
		{
			get
			{
				return _price;
			}
			set
			{
				__isset.price = true;
				this._price = value;
			}
		}
		
		public string Item
		{
			get
			{
				return _item;
			}
			set
			{
				__isset.item = true;
				this._item = value;
			}
		}
		
		public Isset __isset;
		
		/// <summary>
		/// Same dispatch as the other Read methods, with field 3 expecting Byte, fields 4 and 5
		/// I64, and field 6 String; a field arriving with any other type is skipped and keeps its
		/// prior value and flag.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.ReadStructBegin();
			while (true)
			{
				Thrift.Protocol.TField field = iprot.ReadFieldBegin();
				if (field.Type == Thrift.Protocol.TType.Stop) { 
					break;
				}
				switch (field.ID)
				{
					case 1:
						if (field.Type == Thrift.Protocol.TType.I32) {
							MajorId = (GameServerMajorId)iprot.ReadI32();
						} else { 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 2:
						if (field.Type == Thrift.Protocol.TType.I32) {
							MinorId = (GameServerMinorId)iprot.ReadI32();
						} else { 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 3:
						if (field.Type == Thrift.Protocol.TType.Byte) {
							// ReadByte yields a signed byte here, so a wire byte above 127 comes
							// back negative, e.g. 0xFF reads as -1.
							Result = iprot.ReadByte();
						} else { 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 4:
						if (field.Type == Thrift.Protocol.TType.I64) {
							Amount = iprot.ReadI64();
						} else { 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 5:
						if (field.Type == Thrift.Protocol.TType.I64) {
							Price = iprot.ReadI64();
						} else { 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 6:
						if (field.Type == Thrift.Protocol.TType.String) {
							// An empty string from the wire still raises the flag, and Write then
							// sends it back since it is non-null.
							Item = iprot.ReadString();
						} else { 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					default: 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						break;
				}
				iprot.ReadFieldEnd();
			}
			iprot.ReadStructEnd();
		}
		
		/// <summary>
		/// Writes fields 1 to 6 in order, each gated by its flag; numeric fields have no null
		/// check, so an Amount of 0 is written whenever its flag is set.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol oprot) {
			Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("TokenRechargeResultNotify");
			oprot.WriteStructBegin(struc);
			Thrift.Protocol.TField field = new Thrift.Protocol.TField();
			if (__isset.majorId) {
				field.Name = "majorId";
				field.Type = Thrift.Protocol.TType.I32;
				field.ID = 1;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32((int)MajorId);
				oprot.WriteFieldEnd();
			}
			if (__isset.minorId) {
				field.Name = "minorId";
				field.Type = Thrift.Protocol.TType.I32;
				field.ID = 2;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32((int)MinorId);
				oprot.WriteFieldEnd();
			}
			if (__isset.result) {
				field.Name = "result";
				field.Type = Thrift.Protocol.TType.Byte;
				field.ID = 3;
				oprot.WriteFieldBegin(field);
				oprot.WriteByte(Result);
				oprot.WriteFieldEnd();
			}
			if (__isset.amount) {
				field.Name = "amount";
				field.Type = Thrift.Protocol.TType.I64;
				field.ID = 4;
				oprot.WriteFieldBegin(field);
				oprot.WriteI64(Amount);
				oprot.WriteFieldEnd();
			}
			if (__isset.price) {
				field.Name = "price";
				field.Type = Thrift.Protocol.TType.I64;
				field.ID = 5;
				oprot.WriteFieldBegin(field);
				oprot.WriteI64(Price);
				oprot.WriteFieldEnd();
			}
			// Item also has to be non-null; assigning null through the setter raises the flag yet
			// suppresses the field.
			if (Item != null && __isset.item) {
				field.Name = "item";
				field.Type = Thrift.Protocol.TType.String;
				field.ID = 6;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(Item);
				oprot.WriteFieldEnd();
			}
			oprot.WriteFieldStop();
			oprot.WriteStructEnd();
		}
		
		/// <summary>
		/// After setting Result to 1 and Amount to 100 on a fresh instance, this gives
		/// TokenRechargeResultNotify(MajorId: MOL, MinorId: TOKEN_RECHARGE_RESULT_NTF, Result: 1,
		/// Amount: 100).
		/// </summary>
		public override string ToString() {
			System.Text.StringBuilder __sb = new System.Text.StringBuilder("TokenRechargeResultNotify(");
			bool __first = true;
			if (__isset.majorId) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("MajorId: ");
				__sb.Append(this.MajorId);
			}
			if (__isset.minorId) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("MinorId: ");
				__sb.Append(this.MinorId);
			}
			if (__isset.result) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Result: ");
				__sb.Append(this.Result);
			}
			if (__isset.amount) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Amount: ");
				__sb.Append(this.Amount);
			}
			if (__isset.price) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Price: ");
				__sb.Append(this.Price);
			}
			if (Item != null && __isset.item) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Item: ");
				__sb.Append(this.Item);
			}
			__sb.Append(")");
			return __sb.ToString();
		}
		
	}
}
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	/// <summary>
	/// Element type for the treasure card list: an int code and a 64-bit count. It has no
	/// constructor, so both flags start false and a fresh instance writes only the stop field; Read
	/// raises flags only for the fields present.
	/// </summary>
	[System.Serializable]
	public class TreasureCardInfo : Thrift.Protocol.TBase
	{
		private int _invCode;
		private long _count;
		
		[System.Serializable]
		public struct Isset
		{
			public bool invCode;
			public bool count;
		}
		
		public int InvCode
		{
			get
			{
				return _invCode;
			}
			set
			{
				__isset.invCode = true;
				this._invCode = value;
			}
		}
		
		public long Count
		{
			get
			{
				return _count;
			}
			set
			{
				__isset.count = true;
				this._count = value;
			}
		}
		
		public Isset __isset;
		
		/// <summary>
		/// Called by TreasureCardsGetResponse.Read once per list element; it returns after this
		/// element's stop field, leaving the protocol positioned at the next element.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.ReadStructBegin();
			while (true)
			{
				Thrift.Protocol.TField field = iprot.ReadFieldBegin();
				if (field.Type == Thrift.Protocol.TType.Stop) { 
					break;
				}
				switch (field.ID)
				{
					case 1:
						if (field.Type == Thrift.Protocol.TType.I32) {
							// InvCode is a plain int, stored exactly as read with no translation.
							InvCode = iprot.ReadI32();
						} else { 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 2:
						if (field.Type == Thrift.Protocol.TType.I64) {
							Count = iprot.ReadI64();
						} else { 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					default: 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						break;
				}
				iprot.ReadFieldEnd();
			}
			iprot.ReadStructEnd();
		}
		
		/// <summary>
		/// Called once per element by TreasureCardsGetResponse.Write; each element ends with its
		/// own stop field, which is how the reader knows where one element finishes.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol oprot) {
			Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("TreasureCardInfo");
			oprot.WriteStructBegin(struc);
			Thrift.Protocol.TField field = new Thrift.Protocol.TField();
			if (__isset.invCode) {
				field.Name = "invCode";
				field.Type = Thrift.Protocol.TType.I32;
				field.ID = 1;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32(InvCode);
				oprot.WriteFieldEnd();
			}
			if (__isset.count) {
				field.Name = "count";
				field.Type = Thrift.Protocol.TType.I64;
				field.ID = 2;
				oprot.WriteFieldBegin(field);
				oprot.WriteI64(Count);
				oprot.WriteFieldEnd();
			}
			oprot.WriteFieldStop();
			oprot.WriteStructEnd();
		}
		
		/// <summary>
		/// With InvCode 5 and Count 2 set this gives TreasureCardInfo(InvCode: 5, Count: 2); a
		/// fresh instance gives TreasureCardInfo().
		/// </summary>
		public override string ToString() {
			System.Text.StringBuilder __sb = new System.Text.StringBuilder("TreasureCardInfo(");
			bool __first = true;
			if (__isset.invCode) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("InvCode: ");
				__sb.Append(this.InvCode);
			}
			if (__isset.count) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Count: ");
				__sb.Append(this.Count);
			}
			__sb.Append(")");
			return __sb.ToString();
		}
		
	}
}
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	/// <summary>
	/// Request with no payload beyond the header pair, which the constructor fills and flags so a
	/// new instance can be written as is.
	/// </summary>
	[System.Serializable]
	public class TreasureCardsGetRequest : Thrift.Protocol.TBase
	{
		private GameServerMajorId _majorId;
		private GameServerMinorId _minorId;
		
		[System.Serializable]
		public struct Isset
		{
			public bool majorId;
			public bool minorId;
		}
		
		public TreasureCardsGetRequest() {
			this._majorId = GameServerMajorId.MOL;
			this.__isset.majorId = true;
			this._minorId = GameServerMinorId.TREASURE_CARDS_GET_REQ;
			this.__isset.minorId = true;
		}
		
		public GameServerMajorId MajorId
		{
			get
			{
				return _majorId;
			}
			set
			{
				__isset.majorId = true;
				this._majorId = value;
			}
		}
		
		public GameServerMinorId MinorId
		{
			get
			{
				return _minorId;
			}
			set
			{
				__isset.minorId = true;
				this._minorId = value;
			}
		}
		
		public Isset __isset;
		
		/// <summary>
		/// Only IDs 1 and 2 are recognized; any other field a sender includes is skipped, so a
		/// request carrying extra fields still parses.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.ReadStructBegin();
			while (true)
			{
				Thrift.Protocol.TField field = iprot.ReadFieldBegin();
				if (field.Type == Thrift.Protocol.TType.Stop) { 
					break;
				}
				switch (field.ID)
				{
					case 1:
						if (field.Type == Thrift.Protocol.TType.I32) {
							MajorId = (GameServerMajorId)iprot.ReadI32();
						} else { 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 2:
						if (field.Type == Thrift.Protocol.TType.I32) {
							MinorId = (GameServerMinorId)iprot.ReadI32();
						} else { 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					default: 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						break;
				}
				iprot.ReadFieldEnd();
			}
			iprot.ReadStructEnd();
		}
		
		/// <summary>
		/// With both flags raised by the constructor, output is exactly two I32 fields and a stop,
		/// unless a caller cleared a flag through __isset.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol oprot) {
			Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("TreasureCardsGetRequest");
			oprot.WriteStructBegin(struc);
			Thrift.Protocol.TField field = new Thrift.Protocol.TField();
			if (__isset.majorId) {
				field.Name = "majorId";
				field.Type = Thrift.Protocol.TType.I32;
				field.ID = 1;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32((int)MajorId);
				oprot.WriteFieldEnd();
			}
			if (__isset.minorId) {
				field.Name = "minorId";
				field.Type = Thrift.Protocol.TType.I32;
				field.ID = 2;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32((int)MinorId);
				oprot.WriteFieldEnd();
			}
			oprot.WriteFieldStop();
			oprot.WriteStructEnd();
		}
		
		public override string ToString() {
			System.Text.StringBuilder __sb = new System.Text.StringBuilder("TreasureCardsGetRequest(");
			bool __first = true;
			if (__isset.majorId) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("MajorId: ");
				__sb.Append(this.MajorId);
			}
			if (__isset.minorId) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("MinorId: ");
				__sb.Append(this.MinorId);
			}
			__sb.Append(")");
			return __sb.ToString();
		}
		
	}
}
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	/// <summary>
	/// Reply carrying an error code, a list of TreasureCardInfo entries and a TreasureCardsType
	/// value.
	/// </summary>
	[System.Serializable]
	public class TreasureCardsGetResponse : Thrift.Protocol.TBase
	{
		private GameServerMajorId _majorId;
		private GameServerMinorId _minorId;
		private TreasureCardsGetErrorCode _errorCode;
		private System.Collections.Generic.List<TreasureCardInfo> _cards;
		private TreasureCardsType _type;
		
		[System.Serializable]
		public struct Isset
		{
			public bool majorId;
			public bool minorId;
			public bool errorCode;
			public bool cards;
			public bool type;
		}
		
		/// <summary>
		/// ErrorCode defaults to INTERNAL_FAIL, so a reply written without assigning ErrorCode
		/// reports that value; Cards stays null and Type unflagged until assigned.
		/// </summary>
		public TreasureCardsGetResponse() {
			this._majorId = GameServerMajorId.MOL;
			this.__isset.majorId = true;
			this._minorId = GameServerMinorId.TREASURE_CARDS_GET_RES;
			this.__isset.minorId = true;
			this._errorCode = TreasureCardsGetErrorCode.INTERNAL_FAIL;
			this.__isset.errorCode = true;
		}
		
		public GameServerMajorId MajorId
		{
			get
			{
				return _majorId;
			}
			set
			{
				__isset.majorId = true;
				this._majorId = value;
			}
		}
		
		public GameServerMinorId MinorId
		{
			get
			{
				return _minorId;
			}
			set
			{
				__isset.minorId = true;
				this._minorId = value;
			}
		}
		
		public TreasureCardsGetErrorCode ErrorCode
		{
			get
			{
				return _errorCode;
			}
			set
			{
				__isset.errorCode = true;
				this._errorCode = value;
			}
		}
		
		public System.Collections.Generic.List<TreasureCardInfo> Cards
		{
			get
			{
				return _cards;
			}
			set
			{
				__isset.cards = true;
				this._cards = value;
			}
		}
		
		/// <summary>
		/// Field 5 follows the list on the wire; it stays unflagged until assigned, and Read leaves
		/// it unflagged when the sender omits it.
		/// </summary>
		public TreasureCardsType Type
		{
			get
			{
				return _type;
			}
			set
			{
				__isset.type = true;
				this._type = value;
			}
		}
		
		public Isset __isset;
		
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.ReadStructBegin();
			while (true)
			{
				Thrift.Protocol.TField field = iprot.ReadFieldBegin();
				if (field.Type == Thrift.Protocol.TType.Stop) { 
					break;
				}
				switch (field.ID)
				{
					case 1:
						if (field.Type == Thrift.Protocol.TType.I32) {
							MajorId = (GameServerMajorId)iprot.ReadI32();
						} else { 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 2:
						if (field.Type == Thrift.Protocol.TType.I32) {
							MinorId = (GameServerMinorId)iprot.ReadI32();
						} else { 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 3:
						if (field.Type == Thrift.Protocol.TType.I32) {
							ErrorCode = (TreasureCardsGetErrorCode)iprot.ReadI32();
						} else { 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					// Cards is rebuilt from the wire; an incoming list with count 0 yields an
					// empty, flagged list rather than null.
					case 4:
						if (field.Type == Thrift.Protocol.TType.List) {
							{
								Cards = new System.Collections.Generic.List<TreasureCardInfo>();
								Thrift.Protocol.TList _list96 = iprot.ReadListBegin();
								for( int _i97 = 0; _i97 < _list96.Count; ++_i97)
								{
									TreasureCardInfo _elem98;
									_elem98 = new TreasureCardInfo();
									_elem98.Read(iprot);
									Cards.Add(_elem98);
								}
								iprot.ReadListEnd();
							}
						} else { 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 5:
						if (field.Type == Thrift.Protocol.TType.I32) {
							Type = (TreasureCardsType)iprot.ReadI32();
						} else { 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					default: 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						break;
				}
				iprot.ReadFieldEnd();
			}
			iprot.ReadStructEnd();
		}
		
		public void Write(Thrift.Protocol.TProtocol oprot) {
			Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("TreasureCardsGetResponse");
			oprot.WriteStructBegin(struc);
			Thrift.Protocol.TField field = new Thrift.Protocol.TField();
			if (__isset.majorId) {
				field.Name = "majorId";
				field.Type = Thrift.Protocol.TType.I32;
				field.ID = 1;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32((int)MajorId);
				oprot.WriteFieldEnd();
			}
			if (__isset.minorId) {
				field.Name = "minorId";
				field.Type = Thrift.Protocol.TType.I32;
				field.ID = 2;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32((int)MinorId);
				oprot.WriteFieldEnd();
			}
			if (__isset.errorCode) {
				field.Name = "errorCode";
				field.Type = Thrift.Protocol.TType.I32;
				field.ID = 3;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32((int)ErrorCode);
				oprot.WriteFieldEnd();
			}
			if (Cards != null && __isset.cards) {
				field.Name = "cards";
				field.Type = Thrift.Protocol.TType.List;
				field.ID = 4;
				oprot.WriteFieldBegin(field);
				{
					// The element type is Struct and the count is taken before iterating, so the
					// reader expects exactly Cards.Count nested TreasureCardInfo structs.
					oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Cards.Count));
					foreach (TreasureCardInfo _iter99 in Cards)
					{
						_iter99.Write(oprot);
					}
					oprot.WriteListEnd();
				}
				oprot.WriteFieldEnd();
			}
			// Type is written after Cards and only when flagged, so a reader sees it as absent
			// rather than as 0.
			if (__isset.type) {
				field.Name = "type";
				field.Type = Thrift.Protocol.TType.I32;
				field.ID = 5;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32((int)Type);
				oprot.WriteFieldEnd();
			}
			oprot.WriteFieldStop();
			oprot.WriteStructEnd();
		}
		
		public override string ToString() {
			System.Text.StringBuilder __sb = new System.Text.StringBuilder("TreasureCardsGetResponse(");
			bool __first = true;
			if (__isset.majorId) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("MajorId: ");
				__sb.Append(this.MajorId);
			}
			if (__isset.minorId) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("MinorId: ");
				__sb.Append(this.MinorId);
			}
			if (__isset.errorCode) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("ErrorCode: ");
				__sb.Append(this.ErrorCode);
			}
			if (Cards != null && __isset.cards) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Cards: ");
				__sb.Append(this.Cards);
			}
			if (__isset.type) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("Type: ");
				__sb.Append(this.Type);
			}
			__sb.Append(")");
			return __sb.ToString();
		}
		
	}
}
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	/// <summary>
	/// Header-only request like TreasureCardsGetRequest, but prefilled with TREASURE_CARDS_LOOT_REQ
	/// as its minor id, which is the only field value telling the two apart.
	/// </summary>
	[System.Serializable]
	public class TreasureCardsLootRequest : Thrift.Protocol.TBase
	{
		private GameServerMajorId _majorId;
		private GameServerMinorId _minorId;
		
		[System.Serializable]
		public struct Isset
		{
			public bool majorId;
			public bool minorId;
		}
		
		/// <summary>
		/// Both header fields are assigned and flagged here, so Write on a new instance sends them
		/// without further setup.
		/// </summary>
		public TreasureCardsLootRequest() {
			this._majorId = GameServerMajorId.MOL;
			this.__isset.majorId = true;
			this._minorId = GameServerMinorId.TREASURE_CARDS_LOOT_REQ;
			this.__isset.minorId = true;
		}
		
		public GameServerMajorId MajorId
		{
			get
			{
				return _majorId;
			}
			set
			{
				__isset.majorId = true;
				this._majorId = value;
			}
		}
		
		public GameServerMinorId MinorId
		{
			get
			{
				return _minorId;
			}
			set
			{
				__isset.minorId = true;
				this._minorId = value;
			}
		}
		
		public Isset __isset;
		
		/// <summary>
		/// Any MinorId on the wire is accepted; the value read replaces TREASURE_CARDS_LOOT_REQ
		/// without a check that it matches this message.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.ReadStructBegin();
			while (true)
			{
				Thrift.Protocol.TField field = iprot.ReadFieldBegin();
				if (field.Type == Thrift.Protocol.TType.Stop) { 
					break;
				}
				switch (field.ID)
				{
					case 1:
						if (field.Type == Thrift.Protocol.TType.I32) {
							MajorId = (GameServerMajorId)iprot.ReadI32();
						} else { 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					case 2:
						if (field.Type == Thrift.Protocol.TType.I32) {
							MinorId = (GameServerMinorId)iprot.ReadI32();
						} else { 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						}
						break;
					default: 
						Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
						break;
				}
				iprot.ReadFieldEnd();
			}
			iprot.ReadStructEnd();
		}
		
		/// <summary>
		/// Sends only the header pair and a stop field; clearing a flag through __isset removes
		/// that field from the output.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol oprot) {
			Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("TreasureCardsLootRequest");
			oprot.WriteStructBegin(struc);
			Thrift.Protocol.TField field = new Thrift.Protocol.TField();
			if (__isset.majorId) {
				field.Name = "majorId";
				field.Type = Thrift.Protocol.TType.I32;
				field.ID = 1;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32((int)MajorId);
				oprot.WriteFieldEnd();
			}
			if (__isset.minorId) {
				field.Name = "minorId";
				field.Type = Thrift.Protocol.TType.I32;
				field.ID = 2;
				oprot.WriteFieldBegin(field);
				oprot.WriteI32((int)MinorId);
				oprot.WriteFieldEnd();
			}
			oprot.WriteFieldStop();
			oprot.WriteStructEnd();
		}
		
		/// <summary>
		/// A fresh instance prints TreasureCardsLootRequest(MajorId: MOL, MinorId:
		/// TREASURE_CARDS_LOOT_REQ).
		/// </summary>
		public override string ToString() {
			System.Text.StringBuilder __sb = new System.Text.StringBuilder("TreasureCardsLootRequest(");
			bool __first = true;
			if (__isset.majorId) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("MajorId: ");
				__sb.Append(this.MajorId);
			}
			if (__isset.minorId) {
				if(!__first) { __sb.Append(", "); }
				__first = false;
				__sb.Append("MinorId: ");
				__sb.Append(this.MinorId);
			}
			__sb.Append(")");
			return __sb.ToString();
		}
		
	}
}
