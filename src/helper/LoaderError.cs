/*
 * Protobuf-serialized result codes for the loader, with LoaderNoError as zero and fixed wire
 * values.
 */
using System;
using ProtoBuf;


namespace helper
{
  [global::System.Serializable, ProtoContract(Name=@"LoaderError")]
  public enum LoaderError
  {
    [ProtoEnum(Name=@"LoaderNoError", Value=0)]
    LoaderNoError = 0,
    [ProtoEnum(Name=@"LoaderGeneralError", Value=1)]
    LoaderGeneralError = 1,
    [ProtoEnum(Name=@"InvalidChkSum", Value=2)]
    InvalidChkSum = 2
  }
}
