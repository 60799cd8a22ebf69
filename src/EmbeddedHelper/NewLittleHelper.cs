/*
 * Lazily creates one shared instance holding a HidSharp device loader. It uses that loader to wrap
 * found HID devices into helper objects, each built as a chain of HID, protocol and transactional
 * layers under LittleHelperImpl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HidSharp;

namespace EmbeddedHelper
{
    public class EmbeddedLittleHelper
    {
        static EmbeddedLittleHelper s_instance;
        static EmbeddedLittleHelper Instance()
        {
            if (s_instance == null)
            {
                s_instance = new EmbeddedLittleHelper();
            }
            return s_instance;
        }

        public static IEmbeddedLittleHelper GetFirstDevice()
        {
            return Instance().CreateHelper("");
        }

        public static IEnumerable<IEmbeddedLittleHelper> GetDevices()
        {
            return Instance().GetDevicesInternal();
        }

        IEnumerable<IEmbeddedLittleHelper> GetDevicesInternal()
        {
            // Lists the devices the loader returns for 0x483. Helpers are built as the result is
            // enumerated, and enumerating it again builds new ones.
            return m_loader.GetDevices(0x483).Select(x => this.CreateHelper(x.SerialNumber));
        }

        IEmbeddedLittleHelper CreateHelper(string serialNumber)
        {
            // The serial number and the shared loader go to the innermost layer, and each later
            // layer wraps the one before it.
            var hid = new LittleHelperLib.NewHidDevice(serialNumber, m_loader); 
            var proto = new LittleHelperLib.ProtoDevice(hid);
            var device = new LittleHelperLib.LittleHelperTransactionalDevice(proto);
            return new LittleHelperImpl(device);
        }

        internal HidDeviceLoader m_loader = new HidDeviceLoader();
    }

    public class AutomaticSlaveSelectModeException : InvalidOperationException
    {
        public AutomaticSlaveSelectModeException() : base("The Slaveselect pin must not be use in automatic slave select mode")
        {
        }
    }
}
