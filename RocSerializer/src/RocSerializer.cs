#pragma warning disable CS0612, CS1591, CS3021

/// <summary>
/// Sealed TypeModel that answers every key lookup, serialize and deserialize call from the static
/// tables and methods below. It touches no instance fields, so any two instances behave
/// identically.
/// </summary>
public sealed class RocSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Has nothing to set up, because all state lives in the static knownTypes array and every
    /// helper is static.
    /// </summary>
    public RocSerializer() { }

    /// <summary>
    /// The index of each entry is the key used by GetKeyImpl, Serialize and Deserialize. For
    /// example, Ping sits at index 1, so Serialize case 1 casts to Ping. Inserting or removing an
    /// entry shifts every later key, so both switch statements must be renumbered with it. The
    /// three nested ErrorCode enums and the two top-level enums also get keys, so they can be
    /// handled as stand-alone values.
    /// </summary>
    private static readonly global::System.Type[] knownTypes = {
        typeof(org.valvolix.roc.protocol.protobuf.UserSession),
        typeof(org.valvolix.roc.protocol.protobuf.Ping),
        typeof(org.valvolix.roc.protocol.protobuf.Pong),
        typeof(org.valvolix.roc.protocol.protobuf.LoginRequest),
        typeof(org.valvolix.roc.protocol.protobuf.LoginResponse),
        typeof(org.valvolix.roc.protocol.protobuf.LoginResponse.ErrorCode),
        typeof(org.valvolix.roc.protocol.protobuf.LogoutRequest),
        typeof(org.valvolix.roc.protocol.protobuf.LogoutResponse),
        typeof(org.valvolix.roc.protocol.protobuf.LogoutResponse.ErrorCode),
        typeof(org.valvolix.roc.protocol.protobuf.GetOnlineUsersRequest),
        typeof(org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse),
        typeof(org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse.ErrorCode),
        typeof(org.valvolix.roc.protocol.protobuf.GlobalChatRequest),
        typeof(org.valvolix.roc.protocol.protobuf.GlobalChatNotify),
        typeof(org.valvolix.roc.protocol.protobuf.MajorId),
        typeof(org.valvolix.roc.protocol.protobuf.RocMinorId),
    };

    /// <summary>
    /// Builds an empty instance with the parameterless constructor, so field initialisers in T
    /// decide what any field absent from the input ends up holding.
    /// </summary>
    private static T Create<T>(global::ProtoBuf.ProtoReader source) where T : new()
    {
        T obj = new T();
        // Registers the fresh object with the reader before any of its fields are filled in, so
        // the reader knows the instance it is building.
        global::ProtoBuf.ProtoReader.NoteObject(obj, source);
        return obj;
    }

    /// <summary>
    /// Writes UserSession as at most two length-delimited string fields. Field 1 gets tag
    /// (1&lt;&lt;3)|2 = 10 and field 2 gets tag 18, followed by any extension data. A null obj
    /// fails at the GetType call with a NullReferenceException, so callers must pass an instance.
    /// </summary>
    private static void Write(org.valvolix.roc.protocol.protobuf.UserSession obj, global::ProtoBuf.ProtoWriter dest)
    {
        // Only the exact type is accepted. A subclass instance is rejected through
        // ThrowUnexpectedSubtype rather than being written with only its base fields, because this
        // model knows no layout for derived types.
        if (((object)obj).GetType() != typeof(org.valvolix.roc.protocol.protobuf.UserSession)) ThrowUnexpectedSubtype(typeof(org.valvolix.roc.protocol.protobuf.UserSession), obj.GetType());

        // Only null is treated as absent here. An empty userId is still written as tag 10 with
        // length 0, so the reader gets an empty string back rather than leaving the field
        // untouched.
        if (obj.userId is not null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(obj.userId, dest);
        }
        if (obj.sessionId is not null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(obj.sessionId, dest);
        }
        // Writes back any fields the object kept from earlier reads that this model does not
        // recognise. This lets a round trip through an older copy of the schema preserve newer
        // fields.
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }

    /// <summary>
    /// Reads UserSession fields until ReadFieldHeader returns zero, which marks the end of the
    /// current message. If the caller passes an existing instance, fields are merged into it:
    /// values absent from the input are left as they were. When obj is null, the instance is
    /// created only on the first field, or at the very end if the message was empty.
    /// </summary>
    private static org.valvolix.roc.protocol.protobuf.UserSession Read(org.valvolix.roc.protocol.protobuf.UserSession? obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        // Field numbers are positive in valid protobuf, so a result of zero or less ends the loop.
        // Repeated occurrences of the same scalar field are each assigned in turn, so the last one
        // on the wire wins.
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    // The null-coalescing assignment creates the instance once, no matter which
                    // field arrives first. Later cases see a non-null obj and reuse it.
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.UserSession>(source);
                    string userId = source.ReadString();
                    // Only a non-null result replaces the current value. Any value already in the
                    // supplied instance survives otherwise.
                    if (userId is not null) obj.userId = userId;
                    break;
                case 2:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.UserSession>(source);
                    string sessionId = source.ReadString();
                    if (sessionId is not null) obj.sessionId = sessionId;
                    break;
                default:
                    // Any field number other than 1 or 2 is neither an error nor dropped.
                    // AppendExtensionData reads it from source and keeps it on the object, which
                    // the writer's AppendExtensionData call later re-emits.
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.UserSession>(source);
                    source.AppendExtensionData(obj);
                    break;
            }
        }
        // An empty message still yields a fresh instance rather than null. Callers of this
        // overload never get null back.
        return obj ?? Create<org.valvolix.roc.protocol.protobuf.UserSession>(source);

    }

    /// <summary>
    /// Writes Ping's two enum fields as varints, tag 8 for majorId and tag 16 for minorId, then
    /// extension data. Each field is skipped when it equals its default. For example, majorId
    /// Request with minorId Ping writes only field 1. majorId Response with minorId Ping writes no
    /// fields at all and produces an empty body.
    /// </summary>
    private static void Write(org.valvolix.roc.protocol.protobuf.Ping obj, global::ProtoBuf.ProtoWriter dest)
    {
        // Same exact-type guard as the other message writers: a derived instance is refused before
        // any byte is written.
        if (((object)obj).GetType() != typeof(org.valvolix.roc.protocol.protobuf.Ping)) ThrowUnexpectedSubtype(typeof(org.valvolix.roc.protocol.protobuf.Ping), obj.GetType());

        // Response is treated as the default for majorId in every message writer here, so it is
        // never put on the wire. A reader that sees no field 1 leaves majorId at whatever the new
        // or supplied instance already holds.
        if (obj.majorId != org.valvolix.roc.protocol.protobuf.MajorId.Response)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            // Each known member is cast to int and written as a varint. The Response branch inside
            // is never taken from this method, because the enclosing test already excludes it.
            switch (obj.majorId)
            {
                case org.valvolix.roc.protocol.protobuf.MajorId.Request:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Request, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.MajorId.Response:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Response, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.MajorId.Notify:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Notify, dest);
                    break;
                default:
                    // A value outside the declared MajorId members throws. The field header has
                    // already gone to dest by the time this runs.
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.majorId);
                    break;
            }
        }
        // For Ping, the omitted minorId default is Ping itself, so each message type leaves out
        // its own identifier and writes any other value explicitly, even None.
        if (obj.minorId != org.valvolix.roc.protocol.protobuf.RocMinorId.Ping)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            switch (obj.minorId)
            {
                case org.valvolix.roc.protocol.protobuf.RocMinorId.None:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.None, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.Ping:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.Ping, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.Pong:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.Pong, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.minorId);
                    break;
            }
        }
        // Appends unknown fields kept from a previous read, after the known fields, so their
        // relative order on output is always after fields 1 and 2.
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }

    /// <summary>
    /// Reads Ping's fields 1 and 2 through the shared enum readers, which validate the raw number.
    /// Any other field number goes to extension data. The same lazy-create-and-merge pattern as
    /// UserSession applies.
    /// </summary>
    private static org.valvolix.roc.protocol.protobuf.Ping Read(org.valvolix.roc.protocol.protobuf.Ping? obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.Ping>(source);
                    // The enum reader ignores the default argument and returns whatever varint
                    // follows. An undeclared number makes it throw rather than store an unknown
                    // enum value.
                    obj.majorId = Read(default(org.valvolix.roc.protocol.protobuf.MajorId), source);
                    break;
                case 2:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.Ping>(source);
                    obj.minorId = Read(default(org.valvolix.roc.protocol.protobuf.RocMinorId), source);
                    break;
                default:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.Ping>(source);
                    source.AppendExtensionData(obj);
                    break;
            }
        }
        return obj ?? Create<org.valvolix.roc.protocol.protobuf.Ping>(source);

    }

    /// <summary>
    /// Pong uses the same layout as Ping, fields 1 and 2 as varints, with one difference. Its own
    /// minorId default is Pong, so a Pong whose minorId is Pong omits field 2.
    /// </summary>
    private static void Write(org.valvolix.roc.protocol.protobuf.Pong obj, global::ProtoBuf.ProtoWriter dest)
    {
        if (((object)obj).GetType() != typeof(org.valvolix.roc.protocol.protobuf.Pong)) ThrowUnexpectedSubtype(typeof(org.valvolix.roc.protocol.protobuf.Pong), obj.GetType());

        // As for every message here, majorId Response is omitted and any other declared value is
        // written with tag 8.
        if (obj.majorId != org.valvolix.roc.protocol.protobuf.MajorId.Response)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch (obj.majorId)
            {
                case org.valvolix.roc.protocol.protobuf.MajorId.Request:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Request, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.MajorId.Response:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Response, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.MajorId.Notify:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Notify, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.majorId);
                    break;
            }
        }
        // The default compared against is Pong, not Ping. Copying this block to a new message
        // requires changing this constant to that message's own identifier.
        if (obj.minorId != org.valvolix.roc.protocol.protobuf.RocMinorId.Pong)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            switch (obj.minorId)
            {
                case org.valvolix.roc.protocol.protobuf.RocMinorId.None:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.None, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.Ping:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.Ping, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.Pong:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.Pong, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.minorId);
                    break;
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }

    /// <summary>
    /// Mirrors the Ping reader field for field. Absent fields keep the instance's existing values,
    /// and unknown fields are stored as extension data.
    /// </summary>
    private static org.valvolix.roc.protocol.protobuf.Pong Read(org.valvolix.roc.protocol.protobuf.Pong? obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.Pong>(source);
                    obj.majorId = Read(default(org.valvolix.roc.protocol.protobuf.MajorId), source);
                    break;
                case 2:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.Pong>(source);
                    obj.minorId = Read(default(org.valvolix.roc.protocol.protobuf.RocMinorId), source);
                    break;
                default:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.Pong>(source);
                    source.AppendExtensionData(obj);
                    break;
            }
        }
        return obj ?? Create<org.valvolix.roc.protocol.protobuf.Pong>(source);

    }

    /// <summary>
    /// Writes LoginRequest: two varint enums followed by three string fields, username with tag 26,
    /// data with tag 34 and zone with tag 42, then extension data. username and data are written
    /// whenever non-null. zone is left out also when it equals the literal "default".
    /// </summary>
    private static void Write(org.valvolix.roc.protocol.protobuf.LoginRequest obj, global::ProtoBuf.ProtoWriter dest)
    {
        // Exact-type guard shared by all message writers. Subclasses of LoginRequest are refused.
        if (((object)obj).GetType() != typeof(org.valvolix.roc.protocol.protobuf.LoginRequest)) ThrowUnexpectedSubtype(typeof(org.valvolix.roc.protocol.protobuf.LoginRequest), obj.GetType());

        if (obj.majorId != org.valvolix.roc.protocol.protobuf.MajorId.Response)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch (obj.majorId)
            {
                case org.valvolix.roc.protocol.protobuf.MajorId.Request:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Request, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.MajorId.Response:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Response, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.MajorId.Notify:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Notify, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.majorId);
                    break;
            }
        }
        // LoginRequest's own identifier is the omitted minorId value. Other values, including
        // None, are written explicitly with tag 16.
        if (obj.minorId != org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            switch (obj.minorId)
            {
                case org.valvolix.roc.protocol.protobuf.RocMinorId.None:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.None, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.Ping:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.Ping, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.Pong:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.Pong, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.minorId);
                    break;
            }
        }
        // Only null counts as absent for username, so an empty username is still sent as tag 26
        // with zero length.
        if (obj.username is not null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(obj.username, dest);
        }
        // data follows the same null-only rule as username and is written with tag 34.
        if (obj.data is not null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(obj.data, dest);
        }
        // zone is written only when it is non-null and differs from the literal "default". For
        // example, zone "eu" emits tag 42 with the three bytes of length and text, while zone
        // "default" emits nothing. A reader then leaves zone at whatever the new instance holds,
        // so the literal only round-trips if the type itself starts with that value.
        if (obj.zone is not null && obj.zone != "default")
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(obj.zone, dest);
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }

    /// <summary>
    /// Reads LoginRequest fields 1 to 5. Enum fields are validated by the shared readers, and
    /// string fields replace existing values only when non-null. Any other field number is stored
    /// as extension data. Fields not present keep the values of the supplied or newly created
    /// instance.
    /// </summary>
    private static org.valvolix.roc.protocol.protobuf.LoginRequest Read(org.valvolix.roc.protocol.protobuf.LoginRequest? obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.LoginRequest>(source);
                    obj.majorId = Read(default(org.valvolix.roc.protocol.protobuf.MajorId), source);
                    break;
                case 2:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.LoginRequest>(source);
                    obj.minorId = Read(default(org.valvolix.roc.protocol.protobuf.RocMinorId), source);
                    break;
                case 3:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.LoginRequest>(source);
                    string username = source.ReadString();
                    if (username is not null) obj.username = username;
                    break;
                case 4:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.LoginRequest>(source);
                    string data = source.ReadString();
                    if (data is not null) obj.data = data;
                    break;
                // Because the writer omits zone when it equals "default", a missing field 5 here
                // is the normal way that value arrives. No assignment happens in that case.
                case 5:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.LoginRequest>(source);
                    string zone = source.ReadString();
                    if (zone is not null) obj.zone = zone;
                    break;
                default:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.LoginRequest>(source);
                    source.AppendExtensionData(obj);
                    break;
            }
        }
        return obj ?? Create<org.valvolix.roc.protocol.protobuf.LoginRequest>(source);

    }

    /// <summary>
    /// Writes LoginResponse in field order: majorId (tag 8), minorId (tag 16), errorCode (tag 24),
    /// userId (tag 34) and sessionId (tag 42), then extension data. Each field is left out when it
    /// equals its default. For strings, that means both null and empty.
    /// </summary>
    private static void Write(org.valvolix.roc.protocol.protobuf.LoginResponse obj, global::ProtoBuf.ProtoWriter dest)
    {
        if (((object)obj).GetType() != typeof(org.valvolix.roc.protocol.protobuf.LoginResponse)) ThrowUnexpectedSubtype(typeof(org.valvolix.roc.protocol.protobuf.LoginResponse), obj.GetType());

        if (obj.majorId != org.valvolix.roc.protocol.protobuf.MajorId.Response)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch (obj.majorId)
            {
                case org.valvolix.roc.protocol.protobuf.MajorId.Request:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Request, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.MajorId.Response:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Response, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.MajorId.Notify:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Notify, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.majorId);
                    break;
            }
        }
        // LoginResponse omits minorId only when it is LoginResponse itself.
        if (obj.minorId != org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            switch (obj.minorId)
            {
                case org.valvolix.roc.protocol.protobuf.RocMinorId.None:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.None, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.Ping:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.Ping, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.Pong:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.Pong, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.minorId);
                    break;
            }
        }
        // Failed is the omitted default for errorCode. For example, a Failed response carrying no
        // ids writes no field 3, while a Success response writes tag 24 followed by the Success
        // value. A reader that sees no field 3 keeps the instance's current errorCode.
        if (obj.errorCode != org.valvolix.roc.protocol.protobuf.LoginResponse.ErrorCode.Failed)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            // The Failed branch is never reached from here, since the outer test excludes it. Any
            // undeclared value throws after the tag has been written.
            switch (obj.errorCode)
            {
                case org.valvolix.roc.protocol.protobuf.LoginResponse.ErrorCode.Success:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.LoginResponse.ErrorCode.Success, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.LoginResponse.ErrorCode.Failed:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.LoginResponse.ErrorCode.Failed, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.errorCode);
                    break;
            }
        }
        // Unlike UserSession and LoginRequest, the string fields here treat the empty string like
        // null and write nothing. A reader therefore cannot tell an empty userId from an absent
        // one.
        if (obj.userId is not null && obj.userId != "")
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(obj.userId, dest);
        }
        // sessionId follows the same null-or-empty rule as userId and uses field 5, tag 42.
        if (obj.sessionId is not null && obj.sessionId != "")
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(obj.sessionId, dest);
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }

    /// <summary>
    /// Reads LoginResponse fields 1 to 5. Field 3 goes through the LoginResponse.ErrorCode reader,
    /// which rejects undeclared numbers. Strings replace existing values only when non-null. Other
    /// field numbers are kept as extension data.
    /// </summary>
    private static org.valvolix.roc.protocol.protobuf.LoginResponse Read(org.valvolix.roc.protocol.protobuf.LoginResponse? obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.LoginResponse>(source);
                    obj.majorId = Read(default(org.valvolix.roc.protocol.protobuf.MajorId), source);
                    break;
                case 2:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.LoginResponse>(source);
                    obj.minorId = Read(default(org.valvolix.roc.protocol.protobuf.RocMinorId), source);
                    break;
                case 3:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.LoginResponse>(source);
                    // The errorCode-specific reader is chosen by overload on the default
                    // argument's type. Passing a default of a different ErrorCode enum would bind
                    // to that enum's reader and validate against the wrong member list.
                    obj.errorCode = Read(default(org.valvolix.roc.protocol.protobuf.LoginResponse.ErrorCode), source);
                    break;
                case 4:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.LoginResponse>(source);
                    string userId = source.ReadString();
                    if (userId is not null) obj.userId = userId;
                    break;
                case 5:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.LoginResponse>(source);
                    string sessionId = source.ReadString();
                    if (sessionId is not null) obj.sessionId = sessionId;
                    break;
                default:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.LoginResponse>(source);
                    source.AppendExtensionData(obj);
                    break;
            }
        }
        return obj ?? Create<org.valvolix.roc.protocol.protobuf.LoginResponse>(source);

    }

    /// <summary>
    /// Writes a stand-alone LoginResponse.ErrorCode as a one-field wrapper, tag 8 followed by the
    /// varint of the value. Undeclared values throw. Unlike the message writers, no default is
    /// skipped, so even Failed is written.
    /// </summary>
    private static void Write(org.valvolix.roc.protocol.protobuf.LoginResponse.ErrorCode value, global::ProtoBuf.ProtoWriter dest)
    {
        // Field 1 is fixed because a bare enum has no field number of its own at the top level.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        switch (value)
        {
            case org.valvolix.roc.protocol.protobuf.LoginResponse.ErrorCode.Success:
                global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.LoginResponse.ErrorCode.Success, dest);
                break;
            case org.valvolix.roc.protocol.protobuf.LoginResponse.ErrorCode.Failed:
                global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.LoginResponse.ErrorCode.Failed, dest);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// Reads one varint and validates it against the declared members. It reads no field header of
    /// its own, so when called from a message reader, the header has already been consumed by that
    /// reader's loop. The incoming value argument is overwritten before use, so it only serves to
    /// pick this overload.
    /// </summary>
    private static org.valvolix.roc.protocol.protobuf.LoginResponse.ErrorCode Read(org.valvolix.roc.protocol.protobuf.LoginResponse.ErrorCode value, global::ProtoBuf.ProtoReader source)
    {
        // ReadInt32 decodes the varint that follows the already-consumed header.
        int raw = source.ReadInt32();
        // The cast accepts any int, so the switch below is what enforces that only declared
        // members come back.
        value = (org.valvolix.roc.protocol.protobuf.LoginResponse.ErrorCode)raw;
        switch (value)
        {
            case org.valvolix.roc.protocol.protobuf.LoginResponse.ErrorCode.Success:
            case org.valvolix.roc.protocol.protobuf.LoginResponse.ErrorCode.Failed:
                break;
            default:
                // An unknown number throws with both the enum type and the raw value, so the
                // caller never receives an out-of-range ErrorCode.
                source.ThrowEnumException(typeof(org.valvolix.roc.protocol.protobuf.LoginResponse.ErrorCode), raw);
                break;
        }
        return value;
    }

    /// <summary>
    /// Writes LogoutRequest, which carries only majorId (tag 8) and minorId (tag 16), plus
    /// extension data. A request with majorId Response and minorId LogoutRequest therefore
    /// serialises to an empty body.
    /// </summary>
    private static void Write(org.valvolix.roc.protocol.protobuf.LogoutRequest obj, global::ProtoBuf.ProtoWriter dest)
    {
        if (((object)obj).GetType() != typeof(org.valvolix.roc.protocol.protobuf.LogoutRequest)) ThrowUnexpectedSubtype(typeof(org.valvolix.roc.protocol.protobuf.LogoutRequest), obj.GetType());

        if (obj.majorId != org.valvolix.roc.protocol.protobuf.MajorId.Response)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch (obj.majorId)
            {
                case org.valvolix.roc.protocol.protobuf.MajorId.Request:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Request, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.MajorId.Response:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Response, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.MajorId.Notify:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Notify, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.majorId);
                    break;
            }
        }
        // The omitted default for minorId here is LogoutRequest. Any other declared value, None
        // included, is written.
        if (obj.minorId != org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            switch (obj.minorId)
            {
                case org.valvolix.roc.protocol.protobuf.RocMinorId.None:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.None, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.Ping:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.Ping, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.Pong:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.Pong, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.minorId);
                    break;
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }

    /// <summary>
    /// Reads fields 1 and 2 through the enum readers and keeps everything else as extension data.
    /// An empty input still returns a new instance.
    /// </summary>
    private static org.valvolix.roc.protocol.protobuf.LogoutRequest Read(org.valvolix.roc.protocol.protobuf.LogoutRequest? obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.LogoutRequest>(source);
                    obj.majorId = Read(default(org.valvolix.roc.protocol.protobuf.MajorId), source);
                    break;
                case 2:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.LogoutRequest>(source);
                    obj.minorId = Read(default(org.valvolix.roc.protocol.protobuf.RocMinorId), source);
                    break;
                default:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.LogoutRequest>(source);
                    source.AppendExtensionData(obj);
                    break;
            }
        }
        return obj ?? Create<org.valvolix.roc.protocol.protobuf.LogoutRequest>(source);

    }

    /// <summary>
    /// Writes LogoutResponse: majorId (tag 8), minorId (tag 16) and errorCode (tag 24), each
    /// omitted at its default, then extension data. Unlike LoginResponse, it carries no id strings.
    /// </summary>
    private static void Write(org.valvolix.roc.protocol.protobuf.LogoutResponse obj, global::ProtoBuf.ProtoWriter dest)
    {
        if (((object)obj).GetType() != typeof(org.valvolix.roc.protocol.protobuf.LogoutResponse)) ThrowUnexpectedSubtype(typeof(org.valvolix.roc.protocol.protobuf.LogoutResponse), obj.GetType());

        if (obj.majorId != org.valvolix.roc.protocol.protobuf.MajorId.Response)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch (obj.majorId)
            {
                case org.valvolix.roc.protocol.protobuf.MajorId.Request:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Request, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.MajorId.Response:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Response, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.MajorId.Notify:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Notify, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.majorId);
                    break;
            }
        }
        // LogoutResponse leaves out minorId only when it is its own identifier.
        if (obj.minorId != org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            switch (obj.minorId)
            {
                case org.valvolix.roc.protocol.protobuf.RocMinorId.None:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.None, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.Ping:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.Ping, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.Pong:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.Pong, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.minorId);
                    break;
            }
        }
        // As with LoginResponse, Failed is the unwritten default. Only Success, or an undeclared
        // value, which throws, reaches the switch in practice.
        if (obj.errorCode != org.valvolix.roc.protocol.protobuf.LogoutResponse.ErrorCode.Failed)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            switch (obj.errorCode)
            {
                case org.valvolix.roc.protocol.protobuf.LogoutResponse.ErrorCode.Success:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.LogoutResponse.ErrorCode.Success, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.LogoutResponse.ErrorCode.Failed:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.LogoutResponse.ErrorCode.Failed, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.errorCode);
                    break;
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }

    /// <summary>
    /// Reads fields 1 to 3 with validation of each enum. Field 3 uses the LogoutResponse.ErrorCode
    /// reader chosen by the default argument's type. Unknown fields become extension data.
    /// </summary>
    private static org.valvolix.roc.protocol.protobuf.LogoutResponse Read(org.valvolix.roc.protocol.protobuf.LogoutResponse? obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.LogoutResponse>(source);
                    obj.majorId = Read(default(org.valvolix.roc.protocol.protobuf.MajorId), source);
                    break;
                case 2:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.LogoutResponse>(source);
                    obj.minorId = Read(default(org.valvolix.roc.protocol.protobuf.RocMinorId), source);
                    break;
                case 3:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.LogoutResponse>(source);
                    obj.errorCode = Read(default(org.valvolix.roc.protocol.protobuf.LogoutResponse.ErrorCode), source);
                    break;
                default:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.LogoutResponse>(source);
                    source.AppendExtensionData(obj);
                    break;
            }
        }
        return obj ?? Create<org.valvolix.roc.protocol.protobuf.LogoutResponse>(source);

    }

    /// <summary>
    /// Stand-alone writer for LogoutResponse.ErrorCode. It wraps the value as field 1, writes every
    /// declared member including Failed, and throws on anything else.
    /// </summary>
    private static void Write(org.valvolix.roc.protocol.protobuf.LogoutResponse.ErrorCode value, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        switch (value)
        {
            case org.valvolix.roc.protocol.protobuf.LogoutResponse.ErrorCode.Success:
                global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.LogoutResponse.ErrorCode.Success, dest);
                break;
            case org.valvolix.roc.protocol.protobuf.LogoutResponse.ErrorCode.Failed:
                global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.LogoutResponse.ErrorCode.Failed, dest);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// Reads one varint and accepts it only if it is Success or Failed. It consumes no header,
    /// matching how the message readers call it right after reading tag 24.
    /// </summary>
    private static org.valvolix.roc.protocol.protobuf.LogoutResponse.ErrorCode Read(org.valvolix.roc.protocol.protobuf.LogoutResponse.ErrorCode value, global::ProtoBuf.ProtoReader source)
    {
        int raw = source.ReadInt32();
        value = (org.valvolix.roc.protocol.protobuf.LogoutResponse.ErrorCode)raw;
        switch (value)
        {
            case org.valvolix.roc.protocol.protobuf.LogoutResponse.ErrorCode.Success:
            case org.valvolix.roc.protocol.protobuf.LogoutResponse.ErrorCode.Failed:
                break;
            default:
                source.ThrowEnumException(typeof(org.valvolix.roc.protocol.protobuf.LogoutResponse.ErrorCode), raw);
                break;
        }
        return value;
    }

    /// <summary>
    /// Writes GetOnlineUsersRequest with only the two enum header fields and extension data. It
    /// follows the same omission rules as LogoutRequest, with GetOnlineUsersRequest as the
    /// unwritten minorId.
    /// </summary>
    private static void Write(org.valvolix.roc.protocol.protobuf.GetOnlineUsersRequest obj, global::ProtoBuf.ProtoWriter dest)
    {
        if (((object)obj).GetType() != typeof(org.valvolix.roc.protocol.protobuf.GetOnlineUsersRequest)) ThrowUnexpectedSubtype(typeof(org.valvolix.roc.protocol.protobuf.GetOnlineUsersRequest), obj.GetType());

        if (obj.majorId != org.valvolix.roc.protocol.protobuf.MajorId.Response)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch (obj.majorId)
            {
                case org.valvolix.roc.protocol.protobuf.MajorId.Request:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Request, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.MajorId.Response:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Response, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.MajorId.Notify:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Notify, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.majorId);
                    break;
            }
        }
        // Skipped only when minorId names this message's own type.
        if (obj.minorId != org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            switch (obj.minorId)
            {
                case org.valvolix.roc.protocol.protobuf.RocMinorId.None:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.None, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.Ping:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.Ping, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.Pong:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.Pong, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.minorId);
                    break;
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }

    /// <summary>
    /// Reads fields 1 and 2 with enum validation. Other fields are preserved as extension data, and
    /// the result is never null.
    /// </summary>
    private static org.valvolix.roc.protocol.protobuf.GetOnlineUsersRequest Read(org.valvolix.roc.protocol.protobuf.GetOnlineUsersRequest? obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.GetOnlineUsersRequest>(source);
                    obj.majorId = Read(default(org.valvolix.roc.protocol.protobuf.MajorId), source);
                    break;
                case 2:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.GetOnlineUsersRequest>(source);
                    obj.minorId = Read(default(org.valvolix.roc.protocol.protobuf.RocMinorId), source);
                    break;
                default:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.GetOnlineUsersRequest>(source);
                    source.AppendExtensionData(obj);
                    break;
            }
        }
        return obj ?? Create<org.valvolix.roc.protocol.protobuf.GetOnlineUsersRequest>(source);

    }

    /// <summary>
    /// Writes GetOnlineUsersResponse: majorId (tag 8), minorId (tag 16), errorCode (tag 24) and
    /// then one tag 34 entry per user name, followed by extension data. The list is written
    /// unpacked, one header per element, as protobuf requires for repeated strings.
    /// </summary>
    private static void Write(org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse obj, global::ProtoBuf.ProtoWriter dest)
    {
        if (((object)obj).GetType() != typeof(org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse)) ThrowUnexpectedSubtype(typeof(org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse), obj.GetType());

        if (obj.majorId != org.valvolix.roc.protocol.protobuf.MajorId.Response)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch (obj.majorId)
            {
                case org.valvolix.roc.protocol.protobuf.MajorId.Request:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Request, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.MajorId.Response:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Response, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.MajorId.Notify:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Notify, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.majorId);
                    break;
            }
        }
        // The unwritten minorId default here is GetOnlineUsersResponse.
        if (obj.minorId != org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            switch (obj.minorId)
            {
                case org.valvolix.roc.protocol.protobuf.RocMinorId.None:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.None, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.Ping:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.Ping, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.Pong:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.Pong, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.minorId);
                    break;
            }
        }
        // Failed is again the omitted errorCode, so a failed reply with an empty list writes no
        // fields unless majorId or minorId differ from their defaults.
        if (obj.errorCode != org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse.ErrorCode.Failed)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            switch (obj.errorCode)
            {
                case org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse.ErrorCode.Success:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse.ErrorCode.Success, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse.ErrorCode.Failed:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse.ErrorCode.Failed, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.errorCode);
                    break;
            }
        }
        // The property pattern copies obj.users into a local once and skips the block when it is
        // null. A null list and an empty list both produce no field 4 bytes.
        if (obj.users is { } __pbn__users)
        {
            // Each element is written with its own tag 34 header. For example, users ["x", "y"]
            // emits tag 34, length 1, "x", then tag 34, length 1, "y". The element order in the
            // list is the order on the wire.
            for (int i = 0; i < __pbn__users.Count; ++i)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(__pbn__users[i], dest);
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }

    /// <summary>
    /// Reads fields 1 to 3 as in the other responses, and field 4 as a repeated string gathered in
    /// runs. Unknown fields go to extension data. Scalar fields follow last-one-wins, while each
    /// field 4 entry is added rather than replacing earlier ones.
    /// </summary>
    private static org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse Read(org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse? obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse>(source);
                    obj.majorId = Read(default(org.valvolix.roc.protocol.protobuf.MajorId), source);
                    break;
                case 2:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse>(source);
                    obj.minorId = Read(default(org.valvolix.roc.protocol.protobuf.RocMinorId), source);
                    break;
                case 3:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse>(source);
                    obj.errorCode = Read(default(org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse.ErrorCode), source);
                    break;
                // Entered on the first field 4 header of a run. The inner loop keeps reading while
                // the following headers are also field 4.
                case 4:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse>(source);
                    // Appends to the instance's existing list when it has one, so reading into a
                    // supplied object adds names after those it already held.
                    global::System.Collections.Generic.List<string> users = obj.users ?? new global::System.Collections.Generic.List<string>();
                    // Captures the current field number, 4 here, so the inner loop can ask for
                    // more headers carrying exactly that number.
                    int usersField = source.FieldNumber;
                    // Reads the string for the header already consumed, then calls
                    // TryReadFieldHeader, which consumes the next header only if it matches
                    // usersField. For example, headers 4, 4, 2 add two names here and leave field
                    // 2 for the outer loop. Field 4 entries split by other fields are gathered
                    // over several visits to this case.
                    do
                    {
                        users.Add(source.ReadString());
                    } while (source.TryReadFieldHeader(usersField));
                    break;
                default:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse>(source);
                    source.AppendExtensionData(obj);
                    break;
            }
        }
        return obj ?? Create<org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse>(source);

    }

    /// <summary>
    /// Stand-alone writer for GetOnlineUsersResponse.ErrorCode. It writes field 1 as a varint for
    /// Success or Failed and throws for any other value.
    /// </summary>
    private static void Write(org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse.ErrorCode value, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        switch (value)
        {
            case org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse.ErrorCode.Success:
                global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse.ErrorCode.Success, dest);
                break;
            case org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse.ErrorCode.Failed:
                global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse.ErrorCode.Failed, dest);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// Validating reader for GetOnlineUsersResponse.ErrorCode. It reads one varint with no header
    /// and throws unless the number is a declared member.
    /// </summary>
    private static org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse.ErrorCode Read(org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse.ErrorCode value, global::ProtoBuf.ProtoReader source)
    {
        int raw = source.ReadInt32();
        value = (org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse.ErrorCode)raw;
        switch (value)
        {
            case org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse.ErrorCode.Success:
            case org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse.ErrorCode.Failed:
                break;
            default:
                source.ThrowEnumException(typeof(org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse.ErrorCode), raw);
                break;
        }
        return value;
    }

    /// <summary>
    /// Writes GlobalChatRequest: majorId (tag 8), minorId (tag 16) and message (tag 26), then
    /// extension data. message is omitted only when null, so an empty chat line is still sent as a
    /// zero-length field.
    /// </summary>
    private static void Write(org.valvolix.roc.protocol.protobuf.GlobalChatRequest obj, global::ProtoBuf.ProtoWriter dest)
    {
        if (((object)obj).GetType() != typeof(org.valvolix.roc.protocol.protobuf.GlobalChatRequest)) ThrowUnexpectedSubtype(typeof(org.valvolix.roc.protocol.protobuf.GlobalChatRequest), obj.GetType());

        if (obj.majorId != org.valvolix.roc.protocol.protobuf.MajorId.Response)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch (obj.majorId)
            {
                case org.valvolix.roc.protocol.protobuf.MajorId.Request:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Request, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.MajorId.Response:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Response, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.MajorId.Notify:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Notify, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.majorId);
                    break;
            }
        }
        // GlobalChatRequest leaves out minorId only when it equals its own identifier.
        if (obj.minorId != org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            switch (obj.minorId)
            {
                case org.valvolix.roc.protocol.protobuf.RocMinorId.None:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.None, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.Ping:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.Ping, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.Pong:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.Pong, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.minorId);
                    break;
            }
        }
        // Null-only absence check. An empty message string still produces tag 26 with length 0.
        if (obj.message is not null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(obj.message, dest);
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }

    /// <summary>
    /// Reads fields 1 to 3. Enums are validated, message replaces the current value only when
    /// non-null, and other field numbers are stored as extension data.
    /// </summary>
    private static org.valvolix.roc.protocol.protobuf.GlobalChatRequest Read(org.valvolix.roc.protocol.protobuf.GlobalChatRequest? obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.GlobalChatRequest>(source);
                    obj.majorId = Read(default(org.valvolix.roc.protocol.protobuf.MajorId), source);
                    break;
                case 2:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.GlobalChatRequest>(source);
                    obj.minorId = Read(default(org.valvolix.roc.protocol.protobuf.RocMinorId), source);
                    break;
                case 3:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.GlobalChatRequest>(source);
                    string message = source.ReadString();
                    if (message is not null) obj.message = message;
                    break;
                default:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.GlobalChatRequest>(source);
                    source.AppendExtensionData(obj);
                    break;
            }
        }
        return obj ?? Create<org.valvolix.roc.protocol.protobuf.GlobalChatRequest>(source);

    }

    /// <summary>
    /// Writes GlobalChatNotify with the same three-field layout as GlobalChatRequest: majorId,
    /// minorId and message as tags 8, 16 and 26. It differs only in which minorId is treated as the
    /// default.
    /// </summary>
    private static void Write(org.valvolix.roc.protocol.protobuf.GlobalChatNotify obj, global::ProtoBuf.ProtoWriter dest)
    {
        if (((object)obj).GetType() != typeof(org.valvolix.roc.protocol.protobuf.GlobalChatNotify)) ThrowUnexpectedSubtype(typeof(org.valvolix.roc.protocol.protobuf.GlobalChatNotify), obj.GetType());

        if (obj.majorId != org.valvolix.roc.protocol.protobuf.MajorId.Response)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch (obj.majorId)
            {
                case org.valvolix.roc.protocol.protobuf.MajorId.Request:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Request, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.MajorId.Response:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Response, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.MajorId.Notify:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Notify, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.majorId);
                    break;
            }
        }
        // The unwritten minorId here is GlobalChatNotify. A notify that has minorId
        // GlobalChatRequest would therefore write field 2 explicitly.
        if (obj.minorId != org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            switch (obj.minorId)
            {
                case org.valvolix.roc.protocol.protobuf.RocMinorId.None:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.None, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.Ping:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.Ping, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.Pong:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.Pong, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest, dest);
                    break;
                case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj.minorId);
                    break;
            }
        }
        // message is written whenever non-null, including the empty string, with tag 26.
        if (obj.message is not null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(obj.message, dest);
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }

    private static org.valvolix.roc.protocol.protobuf.GlobalChatNotify Read(org.valvolix.roc.protocol.protobuf.GlobalChatNotify? obj, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.GlobalChatNotify>(source);
                    obj.majorId = Read(default(org.valvolix.roc.protocol.protobuf.MajorId), source);
                    break;
                case 2:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.GlobalChatNotify>(source);
                    obj.minorId = Read(default(org.valvolix.roc.protocol.protobuf.RocMinorId), source);
                    break;
                case 3:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.GlobalChatNotify>(source);
                    string message = source.ReadString();
                    if (message is not null) obj.message = message;
                    break;
                default:
                    obj ??= Create<org.valvolix.roc.protocol.protobuf.GlobalChatNotify>(source);
                    source.AppendExtensionData(obj);
                    break;
            }
        }
        return obj ?? Create<org.valvolix.roc.protocol.protobuf.GlobalChatNotify>(source);

    }

    /// <summary>
    /// Stand-alone MajorId writer, reached through Serialize key 14. It wraps the value as field 1
    /// (tag 8) and writes Response too, unlike the message writers, which skip it. Undeclared
    /// values throw after the tag is written.
    /// </summary>
    private static void Write(org.valvolix.roc.protocol.protobuf.MajorId value, global::ProtoBuf.ProtoWriter dest)
    {
        // The fixed field number 1 gives a lone enum a message-shaped encoding. It is unrelated to
        // the field 1 that majorId occupies inside the messages.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        switch (value)
        {
            case org.valvolix.roc.protocol.protobuf.MajorId.Request:
                global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Request, dest);
                break;
            case org.valvolix.roc.protocol.protobuf.MajorId.Response:
                global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Response, dest);
                break;
            case org.valvolix.roc.protocol.protobuf.MajorId.Notify:
                global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.MajorId.Notify, dest);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// Shared MajorId reader used by every message for field 1 and by Deserialize key 14. It
    /// decodes one varint, accepts only Request, Response or Notify, and otherwise throws with the
    /// raw number.
    /// </summary>
    private static org.valvolix.roc.protocol.protobuf.MajorId Read(org.valvolix.roc.protocol.protobuf.MajorId value, global::ProtoBuf.ProtoReader source)
    {
        int raw = source.ReadInt32();
        value = (org.valvolix.roc.protocol.protobuf.MajorId)raw;
        // Casting an arbitrary int to the enum always succeeds in C#, so this switch is the only
        // check that the number maps to a declared member.
        switch (value)
        {
            case org.valvolix.roc.protocol.protobuf.MajorId.Request:
            case org.valvolix.roc.protocol.protobuf.MajorId.Response:
            case org.valvolix.roc.protocol.protobuf.MajorId.Notify:
                break;
            default:
                source.ThrowEnumException(typeof(org.valvolix.roc.protocol.protobuf.MajorId), raw);
                break;
        }
        return value;
    }

    /// <summary>
    /// Stand-alone RocMinorId writer for Serialize key 15. It writes tag 8 and then the varint for
    /// any of the eleven declared members, None included, and throws on other values.
    /// </summary>
    private static void Write(org.valvolix.roc.protocol.protobuf.RocMinorId value, global::ProtoBuf.ProtoWriter dest)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        switch (value)
        {
            case org.valvolix.roc.protocol.protobuf.RocMinorId.None:
                global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.None, dest);
                break;
            case org.valvolix.roc.protocol.protobuf.RocMinorId.Ping:
                global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.Ping, dest);
                break;
            case org.valvolix.roc.protocol.protobuf.RocMinorId.Pong:
                global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.Pong, dest);
                break;
            case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest:
                global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest, dest);
                break;
            case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse:
                global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse, dest);
                break;
            case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest:
                global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest, dest);
                break;
            case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse:
                global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse, dest);
                break;
            case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest:
                global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest, dest);
                break;
            case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse:
                global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse, dest);
                break;
            case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest:
                global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest, dest);
                break;
            case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify:
                global::ProtoBuf.ProtoWriter.WriteInt32((int)org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify, dest);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }

    /// <summary>
    /// Shared RocMinorId reader used for every message's field 2 and for Deserialize key 15. It
    /// reads one varint and throws unless it is one of the eleven listed members.
    /// </summary>
    private static org.valvolix.roc.protocol.protobuf.RocMinorId Read(org.valvolix.roc.protocol.protobuf.RocMinorId value, global::ProtoBuf.ProtoReader source)
    {
        int raw = source.ReadInt32();
        value = (org.valvolix.roc.protocol.protobuf.RocMinorId)raw;
        // A member added to RocMinorId must be listed here and in every writer switch. Otherwise
        // readers reject it and writers throw on it.
        switch (value)
        {
            case org.valvolix.roc.protocol.protobuf.RocMinorId.None:
            case org.valvolix.roc.protocol.protobuf.RocMinorId.Ping:
            case org.valvolix.roc.protocol.protobuf.RocMinorId.Pong:
            case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginRequest:
            case org.valvolix.roc.protocol.protobuf.RocMinorId.LoginResponse:
            case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutRequest:
            case org.valvolix.roc.protocol.protobuf.RocMinorId.LogoutResponse:
            case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersRequest:
            case org.valvolix.roc.protocol.protobuf.RocMinorId.GetOnlineUsersResponse:
            case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatRequest:
            case org.valvolix.roc.protocol.protobuf.RocMinorId.GlobalChatNotify:
                break;
            default:
                source.ThrowEnumException(typeof(org.valvolix.roc.protocol.protobuf.RocMinorId), raw);
                break;
        }
        return value;
    }
    /// <summary>
    /// Maps a type to its index in knownTypes, for example LoginRequest to 3. Array.IndexOf returns
    /// -1 for any type not in the table, including subclasses of listed types, since matching is by
    /// exact equality.
    /// </summary>
    protected override int GetKeyImpl(global::System.Type type) => global::System.Array.IndexOf(knownTypes, type);
    /// <summary>
    /// Dispatches a boxed value to the Write overload for its key. The cast on each line must match
    /// the type at that index in knownTypes, or it throws InvalidCastException.
    /// </summary>
    protected override void Serialize(int key, object value, global::ProtoBuf.ProtoWriter dest)
    {
        // Keys 5, 8, 11, 14 and 15 unbox enum values. A null value on those keys fails the
        // unboxing cast with a NullReferenceException, while message keys pass null on to the
        // writer's GetType call.
        switch (key)
        {
            case 0: Write((org.valvolix.roc.protocol.protobuf.UserSession)value, dest); break;
            case 1: Write((org.valvolix.roc.protocol.protobuf.Ping)value, dest); break;
            case 2: Write((org.valvolix.roc.protocol.protobuf.Pong)value, dest); break;
            case 3: Write((org.valvolix.roc.protocol.protobuf.LoginRequest)value, dest); break;
            case 4: Write((org.valvolix.roc.protocol.protobuf.LoginResponse)value, dest); break;
            case 5: Write((org.valvolix.roc.protocol.protobuf.LoginResponse.ErrorCode)value, dest); break;
            case 6: Write((org.valvolix.roc.protocol.protobuf.LogoutRequest)value, dest); break;
            case 7: Write((org.valvolix.roc.protocol.protobuf.LogoutResponse)value, dest); break;
            case 8: Write((org.valvolix.roc.protocol.protobuf.LogoutResponse.ErrorCode)value, dest); break;
            case 9: Write((org.valvolix.roc.protocol.protobuf.GetOnlineUsersRequest)value, dest); break;
            case 10: Write((org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse)value, dest); break;
            case 11: Write((org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse.ErrorCode)value, dest); break;
            case 12: Write((org.valvolix.roc.protocol.protobuf.GlobalChatRequest)value, dest); break;
            case 13: Write((org.valvolix.roc.protocol.protobuf.GlobalChatNotify)value, dest); break;
            case 14: Write((org.valvolix.roc.protocol.protobuf.MajorId)value, dest); break;
            case 15: Write((org.valvolix.roc.protocol.protobuf.RocMinorId)value, dest); break;
            // A key outside 0 to 15 writes nothing and does not throw, so an unmapped key yields
            // an empty output for that value.
            default: break;
        }
    }

    /// <summary>
    /// Dispatches to the Read overload for the key and returns the boxed result. Message keys cast
    /// value directly, since casting a null reference is allowed and the readers accept null. Enum
    /// keys go through the _5 to _15 helpers, because unboxing a null object to an enum would
    /// throw.
    /// </summary>
    protected override object Deserialize(int key, object value, global::ProtoBuf.ProtoReader source)
    {
        switch (key)
        {
            // When value is null, the reader creates a new UserSession. When value is an existing
            // instance, the input is merged into that instance and the same object is returned.
            case 0: return Read((org.valvolix.roc.protocol.protobuf.UserSession)value, source);
            case 1: return Read((org.valvolix.roc.protocol.protobuf.Ping)value, source);
            case 2: return Read((org.valvolix.roc.protocol.protobuf.Pong)value, source);
            case 3: return Read((org.valvolix.roc.protocol.protobuf.LoginRequest)value, source);
            case 4: return Read((org.valvolix.roc.protocol.protobuf.LoginResponse)value, source);
            // Enum keys route through a helper that replaces a null value with the enum's default
            // before calling the typed reader.
            case 5: return _5(value, source);
            case 6: return Read((org.valvolix.roc.protocol.protobuf.LogoutRequest)value, source);
            case 7: return Read((org.valvolix.roc.protocol.protobuf.LogoutResponse)value, source);
            case 8: return _8(value, source);
            case 9: return Read((org.valvolix.roc.protocol.protobuf.GetOnlineUsersRequest)value, source);
            case 10: return Read((org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse)value, source);
            case 11: return _11(value, source);
            case 12: return Read((org.valvolix.roc.protocol.protobuf.GlobalChatRequest)value, source);
            case 13: return Read((org.valvolix.roc.protocol.protobuf.GlobalChatNotify)value, source);
            case 14: return _14(value, source);
            case 15: return _15(value, source);
            // An unknown key returns null without reading anything from source.
            default: return null;
        }
    }
    /// <summary>
    /// Turns a null boxed value into default(LoginResponse.ErrorCode) so the unbox cannot throw,
    /// then boxes the reader's result. The reader overwrites its argument with the decoded value
    /// anyway, so the passed value only selects the overload.
    /// </summary>
    internal static object _5(object value, global::ProtoBuf.ProtoReader source)
        => Read(value != null ? (org.valvolix.roc.protocol.protobuf.LoginResponse.ErrorCode)value : default(org.valvolix.roc.protocol.protobuf.LoginResponse.ErrorCode), source);
    /// <summary>
    /// Null-safe bridge for LogoutResponse.ErrorCode. A null value becomes the enum default before
    /// the validating reader runs, and the result comes back boxed.
    /// </summary>
    internal static object _8(object value, global::ProtoBuf.ProtoReader source)
        => Read(value != null ? (org.valvolix.roc.protocol.protobuf.LogoutResponse.ErrorCode)value : default(org.valvolix.roc.protocol.protobuf.LogoutResponse.ErrorCode), source);
    /// <summary>
    /// Null-safe bridge for GetOnlineUsersResponse.ErrorCode, built the same way as _5 and _8, so
    /// Deserialize never unboxes null.
    /// </summary>
    internal static object _11(object value, global::ProtoBuf.ProtoReader source)
        => Read(value != null ? (org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse.ErrorCode)value : default(org.valvolix.roc.protocol.protobuf.GetOnlineUsersResponse.ErrorCode), source);
    /// <summary>
    /// Null-safe bridge for MajorId. The decoded value, not the passed one, is what Deserialize
    /// returns for key 14.
    /// </summary>
    internal static object _14(object value, global::ProtoBuf.ProtoReader source)
        => Read(value != null ? (org.valvolix.roc.protocol.protobuf.MajorId)value : default(org.valvolix.roc.protocol.protobuf.MajorId), source);
    /// <summary>
    /// Null-safe bridge for RocMinorId on key 15. An undeclared number on the wire throws from the
    /// reader rather than being returned.
    /// </summary>
    internal static object _15(object value, global::ProtoBuf.ProtoReader source)
        => Read(value != null ? (org.valvolix.roc.protocol.protobuf.RocMinorId)value : default(org.valvolix.roc.protocol.protobuf.RocMinorId), source);
}
