/*
 * Protobuf-serialized pin levels whose values EmbeddedHelper.GpioState takes over by casting.
 */
using System;
using ProtoBuf;


namespace helper
{
  [global::System.Serializable, ProtoContract(Name=@"PinLevel")]
  public enum PinLevel
  {
    [ProtoEnum(Name=@"Low", Value=0)]
    Low = 0,
    [ProtoEnum(Name=@"High", Value=1)]
    High = 1
  }
}
