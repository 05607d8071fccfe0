/*
 * Defines a protobuf-net record of five required signed ints: an item id and four counts named
 * daily, week, month and total. All five are required, so each is written even when 0. Every
 * record therefore costs at least ten bytes: one key byte and one value byte per field.
 */
#pragma warning disable 1591, 0612, 3021
using ProtoBuf;
using System;
namespace MSG
{
    [global::ProtoBuf.ProtoContract(Name=@"msg_ShopingRecord")]
    [global::System.Serializable]
    public partial class msg_ShopingRecord : object, global::ProtoBuf.IExtensible
    {
        
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int item_id
        {
            get {
                return this._item_id;
            }
            set {
                this._item_id = value;
            }
        }
        
        /// <summary>
        /// The class keeps no rule linking the counts, such as daily_num not exceeding total_num;
        /// each is stored as received.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"daily_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int daily_num
        {
            get {
                return this._daily_num;
            }
            set {
                this._daily_num = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"week_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int week_num
        {
            get {
                return this._week_num;
            }
            set {
                this._week_num = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"month_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int month_num
        {
            get {
                return this._month_num;
            }
            set {
                this._month_num = value;
            }
        }
        
        /// <summary>
        /// A negative count would take ten bytes as a sign-extended varint; a count of 0 takes the
        /// two bytes 0x28 0x00.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"total_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int total_num
        {
            get {
                return this._total_num;
            }
            set {
                this._total_num = value;
            }
        }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        /// <summary>
        /// All start at 0, and no code in this class resets or adds to them.
        /// </summary>
        private int _item_id;
        private int _daily_num;
        private int _week_num;
        private int _month_num;
        private int _total_num;
    }
    
}

#pragma warning restore 1591, 0612, 3021
