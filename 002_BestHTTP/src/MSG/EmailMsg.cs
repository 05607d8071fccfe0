/*
 * Defines the mail messages as protobuf-net contracts. EmailData records, each with two AnnexData
 * attachment lists, travel in the list reply, the new-mail sync and the state-update sync. The
 * delete, read and attachment requests carry only an emailId, and the delete and read replies also
 * carry one. Optional fields at their defaults are left off the wire, while the fields marked
 * required in the replies are always written. Lists start empty on a new object and are filled by
 * appending, so a decoded message never holds a null list.
 */
using System;
using System.Collections.Generic;
namespace MSG
{
    // Field numbers in this file were assigned once, in the order the callers use the fields; the game
    // and the server stand-in share these classes, so a number must not change.
    
    /// <summary>
    /// One mail attachment: item or money id and amount.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AnnexData")]
    public partial class AnnexData : global::ProtoBuf.IExtensible
    {
        public AnnexData() {}
        
        /// <summary>
        /// This field is written as a varint under tag 0x08 only when it is non-zero. Both fields
        /// of AnnexData default to 0, so an attachment with id 0 and amount 0 encodes to an empty
        /// record. Inside accessory_item that is the two bytes 3A 00, and it still counts as one
        /// list entry.
        /// </summary>
        private uint _annexId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"annexId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint annexId
        {
            get { return _annexId; }
            set { _annexId = value; }
        }
        /// <summary>
        /// annexNum is unsigned, so a negative amount cannot be carried. An amount of 1000 encodes
        /// as tag 0x10 followed by the two bytes E8 07.
        /// </summary>
        private uint _annexNum;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"annexNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint annexNum
        {
            get { return _annexNum; }
            set { _annexNum = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// One mail.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EmailData")]
    public partial class EmailData : global::ProtoBuf.IExtensible
    {
        public EmailData() {}
        
        private uint _emailId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"emailId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint emailId
        {
            get { return _emailId; }
            set { _emailId = value; }
        }
        private uint _system_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"system_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint system_id
        {
            get { return _system_id; }
            set { _system_id = value; }
        }
        /// <summary>
        /// The "" initializer together with the matching DefaultValue keeps title from being null
        /// on a new or decoded object. An empty title is not written, and a reader that finds no
        /// field 3 keeps "". A non-empty title goes out as UTF-8 with a varint length prefix under
        /// tag 0x1A.
        /// </summary>
        private string _title = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }
        /// <summary>
        /// content is handled the same way under tag 0x22, so mail text costs its UTF-8 byte count
        /// plus the length prefix. For example, 200 bytes of text take the two-byte length C8 01.
        /// </summary>
        private string _content = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        private uint _sendTime;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"sendTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint sendTime
        {
            get { return _sendTime; }
            set { _sendTime = value; }
        }
        /// <summary>
        /// Zero is the default and is not sent, so a reader sees a state never set and a state of 0
        /// the same way. UpdateEamilMsg reuses this whole record when only this field and emailId
        /// change.
        /// </summary>
        private uint _state;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint state
        {
            get { return _state; }
            set { _state = value; }
        }
        /// <summary>
        /// Attachments are split across two lists of the same AnnexData type, under fields 7 and 8.
        /// Each entry is its own length-delimited record, tagged 0x3A or 0x42. For example, two
        /// items and one money entry become three separate records, and the reader appends each one
        /// to the matching list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.AnnexData> _accessory_item = new global::System.Collections.Generic.List<global::MSG.AnnexData>();
        [global::ProtoBuf.ProtoMember(7, Name=@"accessory_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.AnnexData> accessory_item
        {
            get { return _accessory_item; }
        }
        /// <summary>
        /// As with accessory_item, merging another EmailData into an existing object adds its
        /// entries after the ones already in both lists instead of replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.AnnexData> _accessory_money = new global::System.Collections.Generic.List<global::MSG.AnnexData>();
        [global::ProtoBuf.ProtoMember(8, Name=@"accessory_money", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.AnnexData> accessory_money
        {
            get { return _accessory_money; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_EMAIL_LIST_REQ.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EmailListReqMsg")]
    public partial class EmailListReqMsg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The class has no fields of its own, so serializing a new instance gives zero bytes. Only
        /// extension data kept from an earlier read would add anything.
        /// </summary>
        public EmailListReqMsg() {}
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_EMAIL_LIST_RES: isHave 0 = no mail.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EmailListResMsg")]
    public partial class EmailListResMsg : global::ProtoBuf.IExtensible
    {
        public EmailListResMsg() {}
        
        /// <summary>
        /// Required: the handler reads the reply at once, and a body left empty by defaults would come out null.
        /// </summary>
        private int _isHave;
        /// <summary>
        /// Because the field is always written, even at 0, an empty-mailbox reply encodes as the
        /// two bytes 08 00 instead of an empty body.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isHave", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int isHave
        {
            get { return _isHave; }
            set { _isHave = value; }
        }
        /// <summary>
        /// Here the mail list sits under field 2 with entry tag 0x12. Each EmailData is appended in
        /// wire order, and no mail yields an empty list, not null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.EmailData> _emailList = new global::System.Collections.Generic.List<global::MSG.EmailData>();
        [global::ProtoBuf.ProtoMember(2, Name=@"emailList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.EmailData> emailList
        {
            get { return _emailList; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_EMAIL_DEL_REQ.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DeleteEmailReqMsg")]
    public partial class DeleteEmailReqMsg : global::ProtoBuf.IExtensible
    {
        public DeleteEmailReqMsg() {}
        
        /// <summary>
        /// The id is optional, so an id of 0 is not sent at all. A receiver reads 0 whether the
        /// field was absent or explicitly zero.
        /// </summary>
        private uint _emailId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"emailId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint emailId
        {
            get { return _emailId; }
            set { _emailId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_EMAIL_DEL_RES: isDelete "0" = failed.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DeleteEmailResMsg")]
    public partial class DeleteEmailResMsg : global::ProtoBuf.IExtensible
    {
        public DeleteEmailResMsg() {}
        
        /// <summary>
        /// Required: the handler reads the reply at once, and a body left empty by defaults would come out null.
        /// </summary>
        private string _isDelete;
        /// <summary>
        /// isDelete is a string, not a number, and has no initializer. A new DeleteEmailResMsg
        /// holds null here until it is set or read, so the "0" check is a string comparison. The
        /// field goes out as UTF-8 under tag 0x0A.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isDelete", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string isDelete
        {
            get { return _isDelete; }
            set { _isDelete = value; }
        }
        /// <summary>
        /// Unlike emailId in ReadEmailResMsg, this one is optional, so a reply for id 0 leaves it
        /// out.
        /// </summary>
        private uint _emailId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"emailId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint emailId
        {
            get { return _emailId; }
            set { _emailId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_EMAIL_GET_ANNEX_REQ (reply: UseItemResMsg).
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAnnexReqMsg")]
    public partial class GetAnnexReqMsg : global::ProtoBuf.IExtensible
    {
        public GetAnnexReqMsg() {}
        
        /// <summary>
        /// As in the other mail requests, an id of 0 is omitted, so a request for that id has an
        /// empty body.
        /// </summary>
        private uint _emailId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"emailId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint emailId
        {
            get { return _emailId; }
            set { _emailId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Item of GetAllAnnexResMsg.annexArr.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAnnexResMsg")]
    public partial class GetAnnexResMsg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The class declares no fields, so every instance encodes to zero bytes. Anything read
        /// into it that it does not declare is kept only in the extension object.
        /// </summary>
        public GetAnnexResMsg() {}
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_EMAIL_READ_REQ.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReadEmailReqMsg")]
    public partial class ReadEmailReqMsg : global::ProtoBuf.IExtensible
    {
        public ReadEmailReqMsg() {}
        
        /// <summary>
        /// The request field is optional, so id 0 sends nothing. The reply below marks the same
        /// field required, so it writes 08 00 for id 0.
        /// </summary>
        private uint _emailId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"emailId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint emailId
        {
            get { return _emailId; }
            set { _emailId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_EMAIL_READ_RES.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReadEmailResMsg")]
    public partial class ReadEmailResMsg : global::ProtoBuf.IExtensible
    {
        public ReadEmailResMsg() {}
        
        /// <summary>
        /// Required: the handler reads the reply at once, and a body left empty by defaults would come out null.
        /// </summary>
        private uint _emailId;
        /// <summary>
        /// Because the field is required, it is written even at 0. A reply for mail 12 encodes as
        /// 08 0C.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"emailId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint emailId
        {
            get { return _emailId; }
            set { _emailId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_SYNC_EMAIL_DATA: new mails.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SyncEmailDataMsg")]
    public partial class SyncEmailDataMsg : global::ProtoBuf.IExtensible
    {
        public SyncEmailDataMsg() {}
        
        /// <summary>
        /// Here the list is field 1 with entry tag 0x0A, while EmailListResMsg puts emailList at
        /// field 2. The two classes share a field name but not a number.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.EmailData> _emailList = new global::System.Collections.Generic.List<global::MSG.EmailData>();
        [global::ProtoBuf.ProtoMember(1, Name=@"emailList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.EmailData> emailList
        {
            get { return _emailList; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_SYNC_EMAIL_STATE: new states (emailId, state) of mails.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UpdateEamilMsg")]
    public partial class UpdateEamilMsg : global::ProtoBuf.IExtensible
    {
        public UpdateEamilMsg() {}
        
        /// <summary>
        /// Each entry is a full EmailData, but only non-default fields travel. An entry with
        /// emailId 12 and state 2 is the record 08 0C 30 02, written as 0A 04 08 0C 30 02. The
        /// receiver gets title and content as "" and empty attachment lists for such entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.EmailData> _update_list = new global::System.Collections.Generic.List<global::MSG.EmailData>();
        [global::ProtoBuf.ProtoMember(1, Name=@"update_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.EmailData> update_list
        {
            get { return _update_list; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
