/*
 * Protobuf-serialized pin modes; EmbeddedHelper.GpioMode casts these members, so changing a value
 * here changes GpioMode too.
 */
using System;
using ProtoBuf;


namespace helper
{
  [global::System.Serializable, ProtoContract(Name=@"IoMode")]
  public enum IoMode
  {
    [ProtoEnum(Name=@"IoMode_In", Value=0)]
    IoMode_In = 0,
    [ProtoEnum(Name=@"IoMode_InPullup", Value=1)]
    IoMode_InPullup = 1,
    [ProtoEnum(Name=@"IoMode_OutPushPull", Value=2)]
    IoMode_OutPushPull = 2,
    [ProtoEnum(Name=@"IoMode_OutOpenDrain", Value=3)]
    IoMode_OutOpenDrain = 3
  }
}
