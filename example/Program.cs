using System;
using System.Linq;
using EmbeddedHelper;
using LittleHelperStandIn;

// Plugs in the stand-in board with an I2C slave at 0x50; a real adapter needs no such lines.
var board = new LittleHelperBoard("EXAMPLE-1");
board.AttachI2cSlave(0x50);
LittleHelperBoard.PlugIn(board);

var littleHelper = EmbeddedLittleHelper.GetFirstDevice();
Console.WriteLine("Serial number: " + littleHelper.SerialNumber);

var gpio = littleHelper.Gpio[0];
gpio.SetMode(GpioMode.OutputPushPull);
gpio.Write(GpioState.High);
Console.WriteLine("GPIO 0 reads " + gpio.Read());

littleHelper.I2c.Write(0x50, new byte[] { 0x12, 0x34 });
Console.WriteLine("I2C 0x50 reads " + littleHelper.I2c.Read(0x50, 2).HexString());
Console.WriteLine("I2C 0x51 acknowledges: " + littleHelper.I2c.CheckAckAsync(0x51).Evaluate());

var sent = Enumerable.Range(0, 100).Select(i => (byte)i).ToArray();
Console.WriteLine("SPI returned " + littleHelper.Spi.ReadWrite(sent).HexString());
