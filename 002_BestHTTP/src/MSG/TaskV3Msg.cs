/*
 * Protocol buffer contracts that protobuf-net reads and writes for task data. A reward pair type
 * and a per-task record are the building blocks. Two outer messages nest them: one carries a list
 * of task records, the other a task id, a flag and two reward lists. Every scalar is an optional
 * uint encoded as a varint and is left off the wire when it is zero, so a zero that was sent and a
 * field that was absent decode the same. Each class keeps unknown tags in its own lazily created
 * extension store, so fields from a newer peer survive a read and rewrite.
 */
using System;
using System.Collections.Generic;
namespace MSG
{
    [global::System.Serializable,global::ProtoBuf.ProtoContract(Name=@"TaskRewardData")]
  public class TaskRewardData : global::ProtoBuf.IExtensible
  {
    public TaskRewardData() {}
    
    private uint _rewardId;
    /// <summary>
    /// Tag 1 with TwosComplement is written as a plain varint. A rewardId of 300 goes out as the
    /// two bytes AC 02 after the field key, and any value below 128 takes one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rewardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint rewardId
    {
      get { return _rewardId; }
      set { _rewardId = value; }
    }
    private uint _rewardNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rewardNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint rewardNum
    {
      get { return _rewardNum; }
      set { _rewardNum = value; }
    }
    /// <summary>
    /// This stays null until protobuf-net meets an unknown tag or a caller asks with
    /// createIfMissing true. The shared Extensible helper fills it through the ref argument.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    [global::System.Serializable,global::ProtoBuf.ProtoContract(Name=@"TaskData")]
  public class TaskData : global::ProtoBuf.IExtensible
  {
    public TaskData() {}
    
    private uint _taskId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint taskId
    {
      get { return _taskId; }
      set { _taskId = value; }
    }
    private uint _progress;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint progress
    {
      get { return _progress; }
      set { _progress = value; }
    }
    /// <summary>
    /// state is an unsigned value with no enum bound to it, so any uint decodes. A state of 0 is
    /// never written, so it reads the same as an absent tag 3.
    /// </summary>
    private uint _state;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint state
    {
      get { return _state; }
      set { _state = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// This message holds only the task list. An instance with an empty list serializes to no bytes,
  /// apart from any kept extension data.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TaskListResMsg")]
  public class TaskListResMsg : global::ProtoBuf.IExtensible
  {
    public TaskListResMsg() {}
    
    /// <summary>
    /// The list is readonly and has only a getter, so it is never null and protobuf-net adds
    /// decoded items to it. Each task becomes its own length-delimited tag-1 entry. Decoding into
    /// an instance that already has items appends to them rather than replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TaskData> _taskList = new global::System.Collections.Generic.List<TaskData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"taskList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TaskData> taskList
    {
      get { return _taskList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetRewardResMsg")]
  public class GetRewardResMsg : global::ProtoBuf.IExtensible
  {
    public GetRewardResMsg() {}
    
    /// <summary>
    /// isGet is a uint rather than a bool, so any nonzero value decodes unchanged. Zero cannot be
    /// told apart from a missing field.
    /// </summary>
    private uint _isGet;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"isGet", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint isGet
    {
      get { return _isGet; }
      set { _isGet = value; }
    }
    private uint _taskId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint taskId
    {
      get { return _taskId; }
      set { _taskId = value; }
    }
    /// <summary>
    /// Item rewards and money rewards share the TaskRewardData shape and differ only by tag, 3
    /// versus 4, so a reader tells them apart by field number alone. Both lists follow the same
    /// append-on-decode rule as the task list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TaskRewardData> _reward_item = new global::System.Collections.Generic.List<TaskRewardData>();
    [global::ProtoBuf.ProtoMember(3, Name=@"reward_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TaskRewardData> reward_item
    {
      get { return _reward_item; }
    }
  
    private readonly global::System.Collections.Generic.List<TaskRewardData> _reward_money = new global::System.Collections.Generic.List<TaskRewardData>();
    [global::ProtoBuf.ProtoMember(4, Name=@"reward_money", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TaskRewardData> reward_money
    {
      get { return _reward_money; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
