/*
 * Protobuf-serialized I2C transfer kinds, read or write, with fixed wire values.
 */
using System;
using ProtoBuf;


namespace helper
{
  [global::System.Serializable, ProtoContract(Name=@"I2cType")]
  public enum I2cType
  {
    [ProtoEnum(Name=@"Read", Value=2)]
    Read = 2,
    [ProtoEnum(Name=@"Write", Value=3)]
    Write = 3
  }
}
