/*
 * Protobuf-serialized SPI roles, from Undefined at zero to SpiDisabled; each ProtoEnum Value
 * equals the member's integer, keeping the wire numbers fixed.
 */
using System;
using ProtoBuf;


namespace helper
{
  [global::System.Serializable, ProtoContract(Name=@"SpiDirection")]
  public enum SpiDirection
  {
    [ProtoEnum(Name=@"Undefined", Value=0)]
    Undefined = 0,
    [ProtoEnum(Name=@"MasterPulse", Value=1)]
    MasterPulse = 1,
    [ProtoEnum(Name=@"Slave", Value=2)]
    Slave = 2,
    [ProtoEnum(Name=@"MasterClassic", Value=3)]
    MasterClassic = 3,
    [ProtoEnum(Name=@"SpiDisabled", Value=4)]
    SpiDisabled = 4
  }
}
