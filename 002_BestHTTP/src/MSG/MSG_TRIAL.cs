/*
 * Defines protobuf-net message contracts for team replies and the trial feature: a common result
 * carrying the request and an error code, the state of one trial, a request naming one trial, a
 * sync message holding a list of trial states, reward entries, and the reward-claim result with
 * its reward list. Each class is a plain data holder. protobuf-net reads and writes its members by
 * their ProtoMember tags, and each class keeps unrecognised fields in its extension object so they
 * survive a decode and re-encode.
 */
namespace MSG
{
    //////////////////////////////通用返回/////////////////////////////
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_TeamCommonRes")]
  public class msg_TeamCommonRes : global::ProtoBuf.IExtensible
  {
    public msg_TeamCommonRes() {}
    
    /// <summary>
    /// Nested message under tag 1; it stays null when the field is absent, and protobuf-net writes
    /// nothing for it while it is null.
    /// </summary>
    private msg_TeamCommonReq _msg_req = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"msg_req", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public msg_TeamCommonReq msg_req
    {
      get { return _msg_req; }
      set { _msg_req = value; }
    }
    private int _err_code = default(int);
    /// <summary>
    /// TwosComplement encodes the int as a plain varint, so a negative err_code takes ten bytes on
    /// the wire. Zero equals the declared default and is omitted when sending.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"err_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int err_code
    {
      get { return _err_code; }
      set { _err_code = value; }
    }
    /// <summary>
    /// Created lazily by Extensible.GetExtensionObject when createIfMissing is true; it holds
    /// fields whose tags this class does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    //////////////////////////////试炼地/////////////////////////////

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_TrialData")]
  public class msg_TrialData : global::ProtoBuf.IExtensible
  {
    public msg_TrialData() {}
    
    /// <summary>
    /// Tags 1 to 5 must match the sender's schema. Renumbering a member breaks decoding of existing
    /// data, while renaming only the C# property does not.
    /// </summary>
    private int _trial_id = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"trial_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int trial_id
    {
      get { return _trial_id; }
      set { _trial_id = value; }
    }
    private int _trial_progress = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"trial_progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int trial_progress
    {
      get { return _trial_progress; }
      set { _trial_progress = value; }
    }
    private int _trial_reward = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"trial_reward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int trial_reward
    {
      get { return _trial_reward; }
      set { _trial_reward = value; }
    }
    private int _cur_result = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"cur_result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cur_result
    {
      get { return _cur_result; }
      set { _cur_result = value; }
    }
    /// <summary>
    /// Like every int here, end_time decodes to 0 when the sender omits it, so a sent 0 cannot be
    /// told apart from an absent field.
    /// </summary>
    private int _end_time = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int end_time
    {
      get { return _end_time; }
      set { _end_time = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_TrialDataReq")]
  public class msg_TrialDataReq : global::ProtoBuf.IExtensible
  {
    public msg_TrialDataReq() {}
    
    /// <summary>
    /// The only field is the trial id; a request for id 0 serialises to an empty message because 0
    /// is the default and is skipped.
    /// </summary>
    private int _trial_id = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"trial_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int trial_id
    {
      get { return _trial_id; }
      set { _trial_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
//试炼地进度
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SyncTrialData")]
  public class SyncTrialData : global::ProtoBuf.IExtensible
  {
    public SyncTrialData() {}
    
    /// <summary>
    /// Read-only list with no setter: protobuf-net adds decoded entries to this existing instance,
    /// so merging into an already filled object appends rather than replaces.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::MSG.msg_TrialData> __list = new global::System.Collections.Generic.List<global::MSG.msg_TrialData>();
    /// <summary>
    /// Repeated field with the name _list; an empty list writes nothing, and a message with no
    /// entries decodes to an empty list rather than null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::MSG.msg_TrialData> _list
    {
      get { return __list; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TrialRewardData")]
  public class TrialRewardData : global::ProtoBuf.IExtensible
  {
    public TrialRewardData() {}
    
    /// <summary>
    /// These uint fields are still plain varints under TwosComplement, so values up to 127 fit in
    /// one byte.
    /// </summary>
    private uint _rewardId = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rewardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint rewardId
    {
      get { return _rewardId; }
      set { _rewardId = value; }
    }
    private uint _rewardNum = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rewardNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint rewardNum
    {
      get { return _rewardNum; }
      set { _rewardNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
//领取试炼地进度奖励结果返回
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetTrialRewardResMsg")]
  public class GetTrialRewardResMsg : global::ProtoBuf.IExtensible
  {
    public GetTrialRewardResMsg() {}
    
    /// <summary>
    /// isGet and taskId decode to 0 when omitted, as do the other numeric fields here.
    /// </summary>
    private uint _isGet = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"isGet", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint isGet
    {
      get { return _isGet; }
      set { _isGet = value; }
    }
    private uint _taskId = default(uint);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint taskId
    {
      get { return _taskId; }
      set { _taskId = value; }
    }
    /// <summary>
    /// Repeated TrialRewardData entries under tag 3; each entry is written as its own
    /// length-delimited nested message.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::MSG.TrialRewardData> _reward_item = new global::System.Collections.Generic.List<global::MSG.TrialRewardData>();
    [global::ProtoBuf.ProtoMember(3, Name=@"reward_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::MSG.TrialRewardData> reward_item
    {
      get { return _reward_item; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
