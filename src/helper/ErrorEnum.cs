/*
 * Error codes carried in device responses, serialized by protobuf-net under the numbers in each
 * ProtoEnum attribute, which match the member values.
 */
using System;
using ProtoBuf;


namespace helper
{
  [global::System.Serializable, ProtoContract(Name=@"ErrorEnum")]
  public enum ErrorEnum
  {
    [ProtoEnum(Name=@"NoError", Value=0)]
    NoError = 0,
    [ProtoEnum(Name=@"I2C_GerneralError", Value=2)]
    I2C_GerneralError = 2,
    [ProtoEnum(Name=@"I2C_NoAck", Value=3)]
    I2C_NoAck = 3,
    [ProtoEnum(Name=@"UnkownRequest", Value=4)]
    UnkownRequest = 4,
    /// <summary>
    /// ProtoDevice.Read throws on RequestParseError and OutOfMemoryError as soon as a packet holds
    /// one.
    /// </summary>
    [ProtoEnum(Name=@"RequestParseError", Value=5)]
    RequestParseError = 5,
    [ProtoEnum(Name=@"OutOfMemoryError", Value=6)]
    OutOfMemoryError = 6,
    [ProtoEnum(Name=@"TriggerTimeoutError", Value=7)]
    TriggerTimeoutError = 7,
    [ProtoEnum(Name=@"SpiSlaveTimeout", Value=8)]
    SpiSlaveTimeout = 8,
    [ProtoEnum(Name=@"SpiSlaveOverrun", Value=9)]
    SpiSlaveOverrun = 9
  }
}
