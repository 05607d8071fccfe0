/*
 * Declares the protobuf-net message shapes for card skins. There is a per-card record of the skin
 * in use and the skins owned, a sync message that carries a list of those records, and a request
 * to change skins with its reply. SyncCardSkinMsg embeds each CardSkinsData as a length-delimited
 * sub-message: the record is encoded on its own, then prefixed with its byte length. The request
 * and the reply use the same id names at different field numbers, because the reply puts errorCode
 * first. Ids equal to 0 match their defaults and are not written.
 */
using System;
using System.Collections.Generic;
namespace MSG
{
    // Field numbers in this file were assigned once, in the order the callers use the fields; the game
    // and the server stand-in share these classes, so a number must not change.
    
    /// <summary>
    /// Skins owned for one card and the one in use.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CardSkinsData")]
    public partial class CardSkinsData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net calls this constructor before filling the record. The card_skin list
        /// already exists at that point, so decoded items land in it.
        /// </summary>
        public CardSkinsData() {}
        
        private uint _card_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint card_id
        {
            get { return _card_id; }
            set { _card_id = value; }
        }
        /// <summary>
        /// Nothing in this class ties this value to an entry of card_skin; the two fields are set
        /// and sent independently. A value of 0 is dropped on write and reads back as 0.
        /// </summary>
        private uint _now_card_skin;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"now_card_skin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint now_card_skin
        {
            get { return _now_card_skin; }
            set { _now_card_skin = value; }
        }
        /// <summary>
        /// The list is not packed: each skin id is written as its own tag 0x18 plus varint.
        /// Example: three ids take three tags. The list has only a getter, so protobuf-net appends
        /// to it rather than replacing it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _card_skin = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(3, Name=@"card_skin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> card_skin
        {
            get { return _card_skin; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_SYNC_CARD_SKIN.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SyncCardSkinMsg")]
    public partial class SyncCardSkinMsg : global::ProtoBuf.IExtensible
    {
        public SyncCardSkinMsg() {}
        
        /// <summary>
        /// Each element becomes a field-1 entry holding an embedded CardSkinsData. A record whose
        /// fields are all zero and whose list is empty still costs two bytes: tag 0x0A and length
        /// 0.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.CardSkinsData> _cardskins = new global::System.Collections.Generic.List<global::MSG.CardSkinsData>();
        [global::ProtoBuf.ProtoMember(1, Name=@"cardskins", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.CardSkinsData> cardskins
        {
            get { return _cardskins; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_CHANGE_CARD_SKIN_REQ.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChangeCardSkinReqMsg")]
    public partial class ChangeCardSkinReqMsg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Both ids are optional with default 0, so a request built without setting them serializes
        /// to an empty body.
        /// </summary>
        public ChangeCardSkinReqMsg() {}
        
        private uint _cardid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cardid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint cardid
        {
            get { return _cardid; }
            set { _cardid = value; }
        }
        private uint _cardskinid;
        /// <summary>
        /// Field 2 here, but field 3 in ChangeCardSkinResMsg, so the two messages cannot be decoded
        /// as each other.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"cardskinid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint cardskinid
        {
            get { return _cardskinid; }
            set { _cardskinid = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_CHANGE_CARD_SKIN_RES.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChangeCardSkinResMsg")]
    public partial class ChangeCardSkinResMsg : global::ProtoBuf.IExtensible
    {
        public ChangeCardSkinResMsg() {}
        
        /// <summary>
        /// Required: the handler reads the reply at once, and a body left empty by defaults would come out null.
        /// </summary>
        private uint _errorCode;
        /// <summary>
        /// Required and without a default, so a success reply still carries 0x08 0x00 for
        /// errorCode.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        private uint _cardid;
        /// <summary>
        /// cardid sits at field 2 here, one number higher than in the request, because errorCode
        /// holds field 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"cardid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint cardid
        {
            get { return _cardid; }
            set { _cardid = value; }
        }
        private uint _cardskinid;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"cardskinid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint cardskinid
        {
            get { return _cardskinid; }
            set { _cardskinid = value; }
        }
        /// <summary>
        /// Fields read from the wire that this class does not declare are kept here, so they are
        /// written back out if the instance is serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
