/*
 * Declares the protobuf-net message contracts exchanged with the device. UsbRequest and
 * UsbResponse act as containers whose optional members each hold one kind of sub-message, and the
 * other classes are those sub-messages. Each ProtoMember number is the field's wire identity, so
 * renumbering breaks decoding on the other side. Members are skipped on write when equal to their
 * DefaultValue, and the field initializers give the value a decoded message keeps when a field is
 * absent. Every class also keeps unrecognized fields in an extension store through IExtensible.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using scg = global::System.Collections.Generic;
namespace helper {
  #region Messages
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UsbRequest")]
  public partial class UsbRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Each reference member of UsbRequest is written only when non-null, so a request carries just
    /// the sub-messages set on it, and FirmwareUploadHelper builds every request with a single
    /// member.
    /// </summary>
    private helper.DelayRequest _delayReq;
    /// <summary>
    /// Field numbers 2 to 10 and 12 to 15 fit a one-byte key, because the key is the number shifted
    /// left by three plus the wire type, e.g. 15 gives 122.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"delayReq", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.DelayRequest delayReq
    {
      get { return _delayReq; }
      set { _delayReq = value; }
    }
    /// <summary>
    /// ConfigManager treats two requests as the same configuration when their set members match and
    /// ioReq names the same pin whatever the level, so a later level for that pin replaces the
    /// earlier one.
    /// </summary>
    private helper.IORequest _ioReq;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ioReq", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.IORequest ioReq
    {
      get { return _ioReq; }
      set { _ioReq = value; }
    }
    /// <summary>
    /// ConfigManager compares execReq only by whether it is set, as it does every member other than
    /// ioReq, modeReq and spiConfigReq.
    /// </summary>
    private helper.Execute _execReq;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"execReq", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.Execute execReq
    {
      get { return _execReq; }
      set { _execReq = value; }
    }
    private helper.SampleRequest _sampleReq;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"sampleReq", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.SampleRequest sampleReq
    {
      get { return _sampleReq; }
      set { _sampleReq = value; }
    }
    private helper.WaitForTriggerRequest _waitForTriggerReq;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"waitForTriggerReq", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.WaitForTriggerRequest waitForTriggerReq
    {
      get { return _waitForTriggerReq; }
      set { _waitForTriggerReq = value; }
    }
    /// <summary>
    /// ConfigManager matches modeReq on its pin alone, so a new IO mode for a pin replaces the
    /// stored one for that pin when the set members are the same.
    /// </summary>
    private helper.IoModeRequest _modeReq;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"modeReq", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.IoModeRequest modeReq
    {
      get { return _modeReq; }
      set { _modeReq = value; }
    }
    /// <summary>
    /// Read and write I2C requests are separate members, so one UsbRequest object can hold both,
    /// each written as its own nested message.
    /// </summary>
    private helper.I2cReadRequest _i2cReadReq;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"i2cReadReq", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.I2cReadRequest i2cReadReq
    {
      get { return _i2cReadReq; }
      set { _i2cReadReq = value; }
    }
    private helper.I2cWriteRequest _i2cWriteReq;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"i2cWriteReq", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.I2cWriteRequest i2cWriteReq
    {
      get { return _i2cWriteReq; }
      set { _i2cWriteReq = value; }
    }
    /// <summary>
    /// ConfigManager compares i2cSetSpeed only by presence, so any two requests that set just this
    /// member count as one configuration and the later speed replaces the earlier.
    /// </summary>
    private helper.I2CSetSpeed _i2cSetSpeed;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"i2cSetSpeed", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.I2CSetSpeed i2cSetSpeed
    {
      get { return _i2cSetSpeed; }
      set { _i2cSetSpeed = value; }
    }
    /// <summary>
    /// Field numbers jump from 10 to 12 here, and a decoder that meets field 11 keeps it in the
    /// extension store rather than failing.
    /// </summary>
    private helper.SpiRequest _spiReq;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"spiReq", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.SpiRequest spiReq
    {
      get { return _spiReq; }
      set { _spiReq = value; }
    }
    /// <summary>
    /// ConfigManager compares spiConfigReq only on whether SpeedInKHz, Mode and Direction are each
    /// nonzero, so SPI configs that differ only in the speed value replace each other.
    /// </summary>
    private helper.SpiConfigRequest _spiConfigReq;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"spiConfigReq", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.SpiConfigRequest spiConfigReq
    {
      get { return _spiConfigReq; }
      set { _spiConfigReq = value; }
    }
    /// <summary>
    /// ExceptRequest has no fields, so setting exceptReq writes just a one-byte key and a zero
    /// length, two bytes in all, and only its presence carries meaning.
    /// </summary>
    private helper.ExceptRequest _exceptReq;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"exceptReq", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.ExceptRequest exceptReq
    {
      get { return _exceptReq; }
      set { _exceptReq = value; }
    }
    private helper.Start _startReq;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"startReq", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.Start startReq
    {
      get { return _startReq; }
      set { _startReq = value; }
    }
    /// <summary>
    /// Field 45 needs a two-byte key: 45 shifted left by three plus wire type 2 is 362, above the
    /// one-byte limit of 127. GetDeviceInfo sends a request holding only this member.
    /// </summary>
    private helper.DeviceInfoRequest _infoReq;
    [global::ProtoBuf.ProtoMember(45, IsRequired = false, Name=@"infoReq", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.DeviceInfoRequest infoReq
    {
      get { return _infoReq; }
      set { _infoReq = value; }
    }
    /// <summary>
    /// ChangeMode sends a request holding only changeReq with the wanted DeviceMode.
    /// </summary>
    private helper.ChangeDeviceModeReq _changeReq;
    [global::ProtoBuf.ProtoMember(46, IsRequired = false, Name=@"changeReq", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.ChangeDeviceModeReq changeReq
    {
      get { return _changeReq; }
      set { _changeReq = value; }
    }
    /// <summary>
    /// The upload sequence opens with a request holding only loadStartReq, which carries the image
    /// length in bytes.
    /// </summary>
    private helper.LoadStartReq _loadStartReq;
    [global::ProtoBuf.ProtoMember(50, IsRequired = false, Name=@"loadStartReq", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.LoadStartReq loadStartReq
    {
      get { return _loadStartReq; }
      set { _loadStartReq = value; }
    }
    /// <summary>
    /// Each following request holds only loadDataReq, one per 32-byte chunk, addressed by chunk
    /// index times 32, e.g. the third chunk at 64.
    /// </summary>
    private helper.LoadDataReq _loadDataReq;
    [global::ProtoBuf.ProtoMember(51, IsRequired = false, Name=@"loadDataReq", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.LoadDataReq loadDataReq
    {
      get { return _loadDataReq; }
      set { _loadDataReq = value; }
    }
    /// <summary>
    /// The upload sequence closes with a request holding only this empty message, after which
    /// Upload waits for a load response.
    /// </summary>
    private helper.LoadFinalizeReq _loaderFinalizeReq;
    [global::ProtoBuf.ProtoMember(52, IsRequired = false, Name=@"loaderFinalizeReq", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.LoadFinalizeReq loaderFinalizeReq
    {
      get { return _loaderFinalizeReq; }
      set { _loaderFinalizeReq = value; }
    }
    /// <summary>
    /// Holds fields the decoder did not recognize, so they are written back when the message is
    /// serialized again. protobuf-net creates the store only when asked with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Implemented explicitly, so the extension store is reachable only through an IExtensible
    /// reference and not as a public member of the message.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UsbResponse")]
  public partial class UsbResponse : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Each reference member of UsbResponse stays null unless the reply included that sub-message,
    /// so readers test for null, as the upload code's predicates do.
    /// </summary>
    private helper.Done _doneResp;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"doneResp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.Done doneResp
    {
      get { return _doneResp; }
      set { _doneResp = value; }
    }
    private helper.SampleResponse _sampleResp;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"sampleResp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.SampleResponse sampleResp
    {
      get { return _sampleResp; }
      set { _sampleResp = value; }
    }
    private helper.I2cReadResponse _i2cReadResp;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"i2cReadResp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.I2cReadResponse i2cReadResp
    {
      get { return _i2cReadResp; }
      set { _i2cReadResp = value; }
    }
    /// <summary>
    /// error is a value, not a reference, so it is never null. NoError is both the initial value
    /// and the skipped default, so a reply without field 5 reads the same as one sent with NoError.
    /// </summary>
    private helper.ErrorEnum _error = helper.ErrorEnum.NoError;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(helper.ErrorEnum.NoError)]
    public helper.ErrorEnum error
    {
      get { return _error; }
      set { _error = value; }
    }
    private helper.SpiResponse _spiResp;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"spiResp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.SpiResponse spiResp
    {
      get { return _spiResp; }
      set { _spiResp = value; }
    }
    private helper.ExceptResponse _exceptResp;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"exceptResp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.ExceptResponse exceptResp
    {
      get { return _exceptResp; }
      set { _exceptResp = value; }
    }
    /// <summary>
    /// GetDeviceInfo's predicate keys on this member being non-null, so a reply lacking it is not
    /// taken as device info.
    /// </summary>
    private helper.DeviceInfoResponse _infoResp;
    [global::ProtoBuf.ProtoMember(45, IsRequired = false, Name=@"infoResp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.DeviceInfoResponse infoResp
    {
      get { return _infoResp; }
      set { _infoResp = value; }
    }
    /// <summary>
    /// Upload waits for a response with loadResp set and throws unless its Error is LoaderNoError.
    /// </summary>
    private helper.LoadResponse _loadResp;
    [global::ProtoBuf.ProtoMember(50, IsRequired = false, Name=@"loadResp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public helper.LoadResponse loadResp
    {
      get { return _loadResp; }
      set { _loadResp = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DelayRequest")]
  public partial class DelayRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Written as a varint, so a delay of 100 takes one byte and 1000 takes two, and a delay of 0
    /// is not written at all.
    /// </summary>
    private uint _WaitTimeUs;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"WaitTimeUs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((uint)0)]
    public uint WaitTimeUs
    {
      get { return _WaitTimeUs; }
      set { _WaitTimeUs = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IORequest")]
  public partial class IORequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Pin 0 equals the default, so it is left out when writing, yet it decodes back as 0 and needs
    /// no special handling.
    /// </summary>
    private uint _pin;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((uint)0)]
    public uint pin
    {
      get { return _pin; }
      set { _pin = value; }
    }
    /// <summary>
    /// A Low level is skipped on write and restored by this initializer on read, so only other
    /// levels appear on the wire.
    /// </summary>
    private helper.PinLevel _level = helper.PinLevel.Low;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(helper.PinLevel.Low)]
    public helper.PinLevel level
    {
      get { return _level; }
      set { _level = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Execute")]
  public partial class Execute : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// An Execute with tag 0 is written as an empty nested message, since 0 is the skipped default.
    /// </summary>
    private uint _tag;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"tag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((uint)0)]
    public uint tag
    {
      get { return _tag; }
      set { _tag = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Start")]
  public partial class Start : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Start has the same shape as Execute, a single tag, but it is a separate type in a different
    /// UsbRequest field.
    /// </summary>
    private uint _tag;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"tag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((uint)0)]
    public uint tag
    {
      get { return _tag; }
      set { _tag = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SampleRequest")]
  public partial class SampleRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// id and pin are independent varints, and either one at 0 is omitted from the nested message.
    /// </summary>
    private uint _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((uint)0)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }
    private uint _pin;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((uint)0)]
    public uint pin
    {
      get { return _pin; }
      set { _pin = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WaitForTriggerRequest")]
  public partial class WaitForTriggerRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Pin, trigger kind and microsecond time are each skipped on write when at their default.
    /// </summary>
    private uint _pin;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((uint)0)]
    public uint pin
    {
      get { return _pin; }
      set { _pin = value; }
    }
    /// <summary>
    /// LowLevel is the default, so requesting it writes nothing for this field and a decoder falls
    /// back to LowLevel.
    /// </summary>
    private helper.TriggerType _triggerType = helper.TriggerType.LowLevel;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"triggerType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(helper.TriggerType.LowLevel)]
    public helper.TriggerType triggerType
    {
      get { return _triggerType; }
      set { _triggerType = value; }
    }
    /// <summary>
    /// Varint sizing applies here too, e.g. 20000 needs 15 bits and so takes three bytes.
    /// </summary>
    private uint _WaitTimeUs;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"WaitTimeUs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((uint)0)]
    public uint WaitTimeUs
    {
      get { return _WaitTimeUs; }
      set { _WaitTimeUs = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IoModeRequest")]
  public partial class IoModeRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// ConfigManager's pin comparison for modeReq reads this value.
    /// </summary>
    private uint _pin;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((uint)0)]
    public uint pin
    {
      get { return _pin; }
      set { _pin = value; }
    }
    /// <summary>
    /// IoMode_In is the default, so an input-mode request carries only the pin on the wire, or
    /// nothing at all if the pin is also 0.
    /// </summary>
    private helper.IoMode _mode = helper.IoMode.IoMode_In;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(helper.IoMode.IoMode_In)]
    public helper.IoMode mode
    {
      get { return _mode; }
      set { _mode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"I2cReadRequest")]
  public partial class I2cReadRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// SlaveAddress and ReadCount are both omitted when 0 and decode back as 0.
    /// </summary>
    private uint _SlaveAddress;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"SlaveAddress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((uint)0)]
    public uint SlaveAddress
    {
      get { return _SlaveAddress; }
      set { _SlaveAddress = value; }
    }
    private uint _ReadCount;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ReadCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((uint)0)]
    public uint ReadCount
    {
      get { return _ReadCount; }
      set { _ReadCount = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"I2cWriteRequest")]
  public partial class I2cWriteRequest : global::ProtoBuf.IExtensible
  {
    private uint _SlaveAddress;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"SlaveAddress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((uint)0)]
    public uint SlaveAddress
    {
      get { return _SlaveAddress; }
      set { _SlaveAddress = value; }
    }
    /// <summary>
    /// WriteData is length-delimited: 3 bytes of data take a key byte, a length byte and the 3
    /// bytes, five in all, and null is not written.
    /// </summary>
    private byte[] _WriteData = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"WriteData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public byte[] WriteData
    {
      get { return _WriteData; }
      set { _WriteData = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"I2CSetSpeed")]
  public partial class I2CSetSpeed : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A speed of 0 is the default, so it writes an empty nested message.
    /// </summary>
    private uint _SpeedInKHz;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"SpeedInKHz", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((uint)0)]
    public uint SpeedInKHz
    {
      get { return _SpeedInKHz; }
      set { _SpeedInKHz = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SpiRequest")]
  public partial class SpiRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// SPI write data uses the same length-prefixed encoding as I2C write data, and a null array
    /// leaves the field out.
    /// </summary>
    private byte[] _WriteData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"WriteData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public byte[] WriteData
    {
      get { return _WriteData; }
      set { _WriteData = value; }
    }
    /// <summary>
    /// SlaveWaitTimeUs is encoded apart from the data and omitted when 0.
    /// </summary>
    private uint _SlaveWaitTimeUs;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"SlaveWaitTimeUs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((uint)0)]
    public uint SlaveWaitTimeUs
    {
      get { return _SlaveWaitTimeUs; }
      set { _SlaveWaitTimeUs = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SpiConfigRequest")]
  public partial class SpiConfigRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// ConfigManager looks only at whether each of these three members is nonzero, not at its
    /// value.
    /// </summary>
    private uint _SpeedInKHz;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"SpeedInKHz", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((uint)0)]
    public uint SpeedInKHz
    {
      get { return _SpeedInKHz; }
      set { _SpeedInKHz = value; }
    }
    /// <summary>
    /// Mode is a plain uint, not an enum, so any value is accepted here and 0 is skipped.
    /// </summary>
    private uint _Mode;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((uint)0)]
    public uint Mode
    {
      get { return _Mode; }
      set { _Mode = value; }
    }
    /// <summary>
    /// Undefined is the initial and skipped value, so a config that leaves Direction alone writes
    /// nothing for it.
    /// </summary>
    private helper.SpiDirection _Direction = helper.SpiDirection.Undefined;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Direction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(helper.SpiDirection.Undefined)]
    public helper.SpiDirection Direction
    {
      get { return _Direction; }
      set { _Direction = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExceptRequest")]
  public partial class ExceptRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Has no fields of its own, so only unknown fields in the extension store can give it content.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DeviceInfoRequest")]
  public partial class DeviceInfoRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Also empty, so its presence in the container is the whole request.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChangeDeviceModeReq")]
  public partial class ChangeDeviceModeReq : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Bootloader is the default, so a change to Bootloader writes an empty nested message that a
    /// decoder using this contract still reads as Bootloader.
    /// </summary>
    private helper.DeviceMode _Mode = helper.DeviceMode.Bootloader;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(helper.DeviceMode.Bootloader)]
    public helper.DeviceMode Mode
    {
      get { return _Mode; }
      set { _Mode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoadStartReq")]
  public partial class LoadStartReq : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The upload code sets this to the image length, e.g. 100 for a 100-byte file, written as a
    /// varint.
    /// </summary>
    private uint _Size;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((uint)0)]
    public uint Size
    {
      get { return _Size; }
      set { _Size = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoadDataReq")]
  public partial class LoadDataReq : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The first chunk's address 0 is omitted from the wire, while later chunks carry 32, 64 and so
    /// on.
    /// </summary>
    private uint _Address;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Address", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((uint)0)]
    public uint Address
    {
      get { return _Address; }
      set { _Address = value; }
    }
    /// <summary>
    /// Each upload chunk holds up to 32 bytes, and the last holds fewer when the length is not a
    /// multiple of 32, e.g. 4 bytes for a 100-byte image.
    /// </summary>
    private byte[] _WriteData = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"WriteData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public byte[] WriteData
    {
      get { return _WriteData; }
      set { _WriteData = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoadFinalizeReq")]
  public partial class LoadFinalizeReq : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// An empty marker whose presence alone ends the load sequence.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Done")]
  public partial class Done : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Done carries a tag that is 0 by default and then not written.
    /// </summary>
    private uint _tag;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"tag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((uint)0)]
    public uint tag
    {
      get { return _tag; }
      set { _tag = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SampleResponse")]
  public partial class SampleResponse : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// id 0 and value Low are both defaults, so such a sample reply is an empty nested message.
    /// </summary>
    private uint _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((uint)0)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }
    private helper.PinLevel _value = helper.PinLevel.Low;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(helper.PinLevel.Low)]
    public helper.PinLevel value
    {
      get { return _value; }
      set { _value = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"I2cReadResponse")]
  public partial class I2cReadResponse : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// ReadData stays null when the reply omits it, so callers must check before reading its
    /// length.
    /// </summary>
    private byte[] _ReadData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ReadData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public byte[] ReadData
    {
      get { return _ReadData; }
      set { _ReadData = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SpiResponse")]
  public partial class SpiResponse : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Same null rule as I2cReadResponse.ReadData, but it sits in a separate UsbResponse field.
    /// </summary>
    private byte[] _ReadData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ReadData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public byte[] ReadData
    {
      get { return _ReadData; }
      set { _ReadData = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExceptResponse")]
  public partial class ExceptResponse : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds only an error code, which reads as NoError when absent.
    /// </summary>
    private helper.ErrorEnum _error = helper.ErrorEnum.NoError;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(helper.ErrorEnum.NoError)]
    public helper.ErrorEnum error
    {
      get { return _error; }
      set { _error = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DeviceInfoResponse")]
  public partial class DeviceInfoResponse : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Mode, Version, MaxAppSize and AppChkSum are each omitted at their defaults, so a reply with
    /// all four missing decodes as Bootloader, 0, 0, 0.
    /// </summary>
    private helper.DeviceMode _Mode = helper.DeviceMode.Bootloader;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(helper.DeviceMode.Bootloader)]
    public helper.DeviceMode Mode
    {
      get { return _Mode; }
      set { _Mode = value; }
    }
    /// <summary>
    /// Version is a signed int in varint form, so a negative value takes ten bytes on the wire.
    /// </summary>
    private int _Version;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((int)0)]
    public int Version
    {
      get { return _Version; }
      set { _Version = value; }
    }
    private uint _MaxAppSize;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"MaxAppSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((uint)0)]
    public uint MaxAppSize
    {
      get { return _MaxAppSize; }
      set { _MaxAppSize = value; }
    }
    private uint _AppChkSum;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"AppChkSum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue((uint)0)]
    public uint AppChkSum
    {
      get { return _AppChkSum; }
      set { _AppChkSum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoadResponse")]
  public partial class LoadResponse : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// LoaderNoError is the default, so a load response without an Error field reads as success and
    /// Upload does not throw.
    /// </summary>
    private helper.LoaderError _Error = helper.LoaderError.LoaderNoError;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(helper.LoaderError.LoaderNoError)]
    public helper.LoaderError Error
    {
      get { return _Error; }
      set { _Error = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  #endregion
}

#endregion Designer generated code
