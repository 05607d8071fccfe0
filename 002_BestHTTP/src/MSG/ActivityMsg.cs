/*
 * Protocol-buffer contracts for activity data between client and server: the full activity sync,
 * is_open updates, activity task configs, sign-in state and the timed box. protobuf-net reads and
 * writes each class by its ProtoMember numbers. The Name strings only name fields for a schema, so
 * a C# property can be renamed without touching the wire. The list messages wrap repeated
 * msg_ActivityData, msg_ActTaskConfig or msg_SignData, so one entry shape serves both full syncs
 * and partial updates.
 */
using System;
using System.Collections.Generic;
namespace MSG
{
    // Field numbers in this file were assigned once, in the order the callers use the fields; the game
    // and the server stand-in share these classes, so a number must not change.
    
    /// <summary>
    /// One activity as the server runs it; same shape as ActivityConfig.activity.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_ActivityData")]
    public partial class msg_ActivityData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net creates the object through this constructor and then sets only the fields
        /// present in the stream. The rest keep their initial values, which match their
        /// DefaultValue attributes.
        /// </summary>
        public msg_ActivityData() {}
        
        /// <summary>
        /// The same id field appears in msg_ActTaskConfig and msg_SignData to name the activity
        /// they refer to. With IsRequired false and a default of 0, an id of 0 is not written at
        /// all and reads back as 0, so it looks the same as an id that was never sent.
        /// </summary>
        private uint _activity_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"activity_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint activity_id
        {
            get { return _activity_id; }
            set { _activity_id = value; }
        }
        /// <summary>
        /// Carries the Global.Act_Type numbers. As an unsigned varint, a small value such as 7
        /// costs one byte after the field tag, while 200 would take two.
        /// </summary>
        private uint _itype;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"itype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint itype
        {
            get { return _itype; }
            set { _itype = value; }
        }
        /// <summary>
        /// Signed and written as a plain varint: 1 takes one byte, but any negative value is
        /// sign-extended to 64 bits and takes ten.
        /// </summary>
        private int _is_add;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"is_add", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int is_add
        {
            get { return _is_add; }
            set { _is_add = value; }
        }
        /// <summary>
        /// A single unsigned parameter. A 0 is left off the wire, like every scalar default in this
        /// file.
        /// </summary>
        private uint _param;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"param", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint param
        {
            get { return _param; }
            set { _param = value; }
        }
        /// <summary>
        /// Readonly with only a getter, so the list is never null. protobuf-net decodes it by
        /// adding each element to the existing list, so reading into an object that already holds
        /// items appends after them. The list is not packed: each element goes out with its own
        /// tag, and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _ext_param_list = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(5, Name=@"ext_param_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> ext_param_list
        {
            get { return _ext_param_list; }
        }
        /// <summary>
        /// Same list handling as ext_param_list, but unsigned, so no value is negative and each
        /// takes at most five bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _param_list = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(6, Name=@"param_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> param_list
        {
            get { return _param_list; }
        }
        /// <summary>
        /// A message that leaves sort out reads as 0, so every such activity ties at the same sort
        /// value.
        /// </summary>
        private uint _sort;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"sort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint sort
        {
            get { return _sort; }
            set { _sort = value; }
        }
        /// <summary>
        /// start_time and end_time are unsigned 32-bit numbers that read as 0 when not sent. Their
        /// unit is set by whoever fills them, not by this contract.
        /// </summary>
        private uint _start_time;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"start_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint start_time
        {
            get { return _start_time; }
            set { _start_time = value; }
        }
        private uint _end_time;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint end_time
        {
            get { return _end_time; }
            set { _end_time = value; }
        }
        /// <summary>
        /// Every string here starts as "" with a DefaultValue of "". An empty string is not
        /// written, and a decoded object holds "" rather than null for a field that was not sent.
        /// DataFormat.Default writes strings as UTF-8 text with a length prefix.
        /// </summary>
        private string _link = "";
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"link", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string link
        {
            get { return _link; }
            set { _link = value; }
        }
        private string _pic = "";
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"pic", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string pic
        {
            get { return _pic; }
            set { _pic = value; }
        }
        /// <summary>
        /// Like is_carousel and is_open, a signed int that reads as 0 when absent.
        /// </summary>
        private int _is_open_show;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"is_open_show", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int is_open_show
        {
            get { return _is_open_show; }
            set { _is_open_show = value; }
        }
        private uint _window_order;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"window_order", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint window_order
        {
            get { return _window_order; }
            set { _window_order = value; }
        }
        /// <summary>
        /// Declared as text, although Global.Act_window_temp names its values as numbers. The sign
        /// window therefore comes through as the string "3" and the picture window as "4", and
        /// matching the field against the enum takes a parse or a ToString.
        /// </summary>
        private string _window_temp = "";
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"window_temp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string window_temp
        {
            get { return _window_temp; }
            set { _window_temp = value; }
        }
        /// <summary>
        /// close_pos and click_pos are free text; the serializer checks nothing about their
        /// contents.
        /// </summary>
        private string _close_pos = "";
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"close_pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string close_pos
        {
            get { return _close_pos; }
            set { _close_pos = value; }
        }
        private string _click_pos = "";
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"click_pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string click_pos
        {
            get { return _click_pos; }
            set { _click_pos = value; }
        }
        private int _is_carousel;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"is_carousel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int is_carousel
        {
            get { return _is_carousel; }
            set { _is_carousel = value; }
        }
        /// <summary>
        /// Reads 0 when not sent, which is neither 1 (open) nor Act_finish (2) from
        /// Global.Act_Is_open. msg_UpdateActDataList entries carry new values of this field.
        /// </summary>
        private int _is_open;
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"is_open", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int is_open
        {
            get { return _is_open; }
            set { _is_open = value; }
        }
        /// <summary>
        /// Where protobuf-net keeps fields whose numbers this class does not declare, so an object
        /// decoded and encoded again still carries them. GetExtensionObject creates it only when
        /// called with createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_SYNC_ACTIVITY_RES: every activity.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"sync_Activity_config")]
    public partial class sync_Activity_config : global::ProtoBuf.IExtensible
    {
        public sync_Activity_config() {}
        
        /// <summary>
        /// Each entry is an embedded message (DataFormat.Default), written with its own tag and
        /// length prefix and read back in the order sent. Decoding appends to this readonly list
        /// rather than replacing it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.msg_ActivityData> _activity_list = new global::System.Collections.Generic.List<global::MSG.msg_ActivityData>();
        [global::ProtoBuf.ProtoMember(1, Name=@"activity_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.msg_ActivityData> activity_list
        {
            get { return _activity_list; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_UPDATE_ACTIVITY: new is_open of activities.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_UpdateActDataList")]
    public partial class msg_UpdateActDataList : global::ProtoBuf.IExtensible
    {
        public msg_UpdateActDataList() {}
        
        /// <summary>
        /// An entry that carries only activity_id and is_open encodes just those two fields, since
        /// every other scalar sits at its default and is left off the wire.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.msg_ActivityData> __list = new global::System.Collections.Generic.List<global::MSG.msg_ActivityData>();
        [global::ProtoBuf.ProtoMember(1, Name=@"_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.msg_ActivityData> _list
        {
            get { return __list; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// One activity task; same shape as ActivityTaskConfig.activitytask.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_ActTaskConfig")]
    public partial class msg_ActTaskConfig : global::ProtoBuf.IExtensible
    {
        public msg_ActTaskConfig() {}
        
        /// <summary>
        /// The task's own key; activity_id below names the msg_ActivityData the task goes with.
        /// </summary>
        private uint _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
        private uint _activity_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"activity_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint activity_id
        {
            get { return _activity_id; }
            set { _activity_id = value; }
        }
        private string _name = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// iType, iConType and iConValue are unsigned numbers that each read 0 when not sent, so a
        /// task with none of them set decodes as all zeros.
        /// </summary>
        private uint _iType;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"iType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint iType
        {
            get { return _iType; }
            set { _iType = value; }
        }
        private uint _iConType;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"iConType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint iConType
        {
            get { return _iConType; }
            set { _iConType = value; }
        }
        private uint _iConValue;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"iConValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint iConValue
        {
            get { return _iConValue; }
            set { _iConValue = value; }
        }
        /// <summary>
        /// award_item and award_money travel as plain text. Any structure inside them is read by
        /// the code that uses them, not by the serializer.
        /// </summary>
        private string _award_item = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"award_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string award_item
        {
            get { return _award_item; }
            set { _award_item = value; }
        }
        private string _award_money = "";
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"award_money", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string award_money
        {
            get { return _award_money; }
            set { _award_money = value; }
        }
        /// <summary>
        /// Empty when not sent, the same as a task with no page given.
        /// </summary>
        private string _skip_page = "";
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"skip_page", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string skip_page
        {
            get { return _skip_page; }
            set { _skip_page = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_ACT_TASK_CONFIG_DATA.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_ActTaskConfigList")]
    public partial class msg_ActTaskConfigList : global::ProtoBuf.IExtensible
    {
        public msg_ActTaskConfigList() {}
        
        /// <summary>
        /// The message holds no grouping: tasks of different activities share this one list and
        /// differ only in activity_id.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.msg_ActTaskConfig> _config_list = new global::System.Collections.Generic.List<global::MSG.msg_ActTaskConfig>();
        [global::ProtoBuf.ProtoMember(1, Name=@"config_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.msg_ActTaskConfig> config_list
        {
            get { return _config_list; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Sign-in state of one activity (MSG_DAILT_SIGN_UPDATE, MSG_ONLINE_UPDATE).
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_SignData")]
    public partial class msg_SignData : global::ProtoBuf.IExtensible
    {
        public msg_SignData() {}
        
        private uint _activity_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"activity_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint activity_id
        {
            get { return _activity_id; }
            set { _activity_id = value; }
        }
        /// <summary>
        /// Unsigned, 0 when absent.
        /// </summary>
        private uint _total_sign;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"total_sign", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint total_sign
        {
            get { return _total_sign; }
            set { _total_sign = value; }
        }
        /// <summary>
        /// Unsigned and read as 0 when absent, so an unsent state decodes as the value 0.
        /// </summary>
        private uint _sign_state;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"sign_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint sign_state
        {
            get { return _sign_state; }
            set { _sign_state = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_DAILY_SIGN_STATE.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_SignList")]
    public partial class msg_SignList : global::ProtoBuf.IExtensible
    {
        public msg_SignList() {}
        
        /// <summary>
        /// One msg_SignData per entry, appended in the order received. An empty list writes nothing
        /// and decodes as empty, never null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.msg_SignData> _signList = new global::System.Collections.Generic.List<global::MSG.msg_SignData>();
        [global::ProtoBuf.ProtoMember(1, Name=@"signList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.msg_SignData> signList
        {
            get { return _signList; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_TIME_BOX_RES: claimed boxes as bits and the time counted from.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_ActTimeBox")]
    public partial class msg_ActTimeBox : global::ProtoBuf.IExtensible
    {
        public msg_ActTimeBox() {}
        
        /// <summary>
        /// A signed int used as a bit set: reward_state 5 (binary 101) has bits 0 and 2 set. It is
        /// written as a plain varint, so a value with the top bit set is negative and takes ten
        /// bytes.
        /// </summary>
        private int _reward_state;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"reward_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int reward_state
        {
            get { return _reward_state; }
            set { _reward_state = value; }
        }
        /// <summary>
        /// Unsigned and 0 when absent. It arrives in the same response as reward_state.
        /// </summary>
        private uint _reward_time;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"reward_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint reward_time
        {
            get { return _reward_time; }
            set { _reward_time = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
