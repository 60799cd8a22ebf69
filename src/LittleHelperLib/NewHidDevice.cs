/*
 * Talks to a HID device through HidSharp, sending each packet as a 65-byte report and dropping the
 * first byte of each report it reads. Connect must run first: among devices with vendor id 0x483
 * it picks the first one when the serial number is empty, or the one whose serial matches, then
 * opens its stream.
 */
using System;
using System.Linq;
using EmbeddedHelper;
using HidSharp;

namespace LittleHelperLib
{
    internal class NewHidDevice : IDevice
    {
        String m_SerialNumber;
        HidStream m_stream;
        HidDeviceLoader m_loader;

        internal NewHidDevice(String serialNumber, HidDeviceLoader loader)
        {
            m_SerialNumber = serialNumber;
            m_loader = loader;
        }

        public void Connect()
        {
            var deviceList = m_loader.GetDevices(0x483, null, null, null);
            HidDevice littleHelper;
            
            if (m_SerialNumber == "")
            {
                 littleHelper = deviceList.FirstOrDefault();
            }
            else
            {
                 // SingleOrDefault throws if several devices report the same serial number.
                 littleHelper = deviceList.SingleOrDefault(x => x.SerialNumber == m_SerialNumber);
            }

            if (littleHelper == null)
            {
                throw new NotConnectedException();
            }

            m_stream = littleHelper.Open();
        }

        public void WritePackets(byte[][] datas)
        {
            var reports = datas.Select(x =>
            {
                // Byte 0 stays zero and the payload starts at byte 1; a payload longer than 64
                // bytes makes Array.Copy throw.
                byte[] newData = new byte[65];
                Array.Clear(newData, 0, 64);
                Array.Copy(x, 0, newData, 1, x.Length);
                return newData;
            });
            foreach (var report in reports)
                m_stream.Write(report);
        }

        public byte[] ReadPacket()
        {
            return m_stream.Read().Skip(1).ToArray();
        }

        /// <summary>
        /// Reads from the open stream, so it needs a prior Connect.
        /// </summary>
        public string SerialNumber { get { return m_stream.Device.SerialNumber; } }

    }
}
