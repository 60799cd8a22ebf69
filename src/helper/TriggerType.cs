/*
 * Protobuf-serialized trigger conditions; EmbeddedHelper.TriggerType casts each member, so
 * renumbering here renumbers the public enum too.
 */
using System;
using ProtoBuf;


namespace helper
{
  [global::System.Serializable, ProtoContract(Name=@"TriggerType")]
  public enum TriggerType
  {
    [ProtoEnum(Name=@"LowLevel", Value=0)]
    LowLevel = 0,
    [ProtoEnum(Name=@"HighLevel", Value=1)]
    HighLevel = 1,
    [ProtoEnum(Name=@"RisingEdge", Value=2)]
    RisingEdge = 2,
    [ProtoEnum(Name=@"FallingEdge", Value=3)]
    FallingEdge = 3
  }
}
