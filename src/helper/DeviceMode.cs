/*
 * Protobuf-serialized device modes; each ProtoEnum Value matches the member's integer value.
 */
using System;
using ProtoBuf;


namespace helper
{
  [global::System.Serializable, ProtoContract(Name=@"DeviceMode")]
  public enum DeviceMode
  {
    [ProtoEnum(Name=@"Bootloader", Value=1)]
    Bootloader = 1,
    [ProtoEnum(Name=@"Application", Value=2)]
    Application = 2
  }
}
