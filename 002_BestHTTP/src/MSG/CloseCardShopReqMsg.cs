/*
 * Defines a protobuf-net message with one optional uint, player_id, at tag 1, plus the
 * unknown-field store used by GetExtensionObject.
 */
#pragma warning disable 1591, 0612, 3021
using ProtoBuf;
using System;
using System.ComponentModel;
namespace MSG
{
    [global::ProtoBuf.ProtoContract(Name=@"CloseCardShopReqMsg")]
    [global::System.Serializable]
    public partial class CloseCardShopReqMsg : object, global::ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// Since the default of 0 is left out, a message whose player_id is 0 serializes to zero
        /// bytes. A value of 5 gives the two bytes 0x08 0x05.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint player_id
        {
            get {
                return this._player_id;
            }
            set {
                this._player_id = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        private uint _player_id;
    }
    
}

#pragma warning restore 1591, 0612, 3021
