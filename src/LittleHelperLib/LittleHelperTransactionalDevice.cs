/*
 * Wraps a ProtoDevice so that every transaction first makes sure the device is connected and
 * running application firmware. On first use, or after a connection error, it initializes the
 * device and reads the embedded .bin firmware. If the device is in bootloader mode, it uploads
 * that firmware when the checksums differ, switches to application mode and replays configuration
 * through ConfigAction. DoTransaction writes requests, reads until the done predicate matches and
 * retries without limit: connection errors force reinitialization first, while timeouts simply try
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using helper;
using EmbeddedHelper;
using System.IO;
using System.Threading;
using System.Reflection;

namespace LittleHelperLib
{
    internal class LittleHelperTransactionalDevice
    {
        ProtoDevice m_protoDevice;

        /// <summary>
        /// Cleared by connection errors in DoTransaction and by a failed Initialize; while it is
        /// false, the next transaction reinitializes.
        /// </summary>
        bool m_IsConnected = false;

        private String m_serialNumber = "";

        public LittleHelperTransactionalDevice(ProtoDevice protoDevice)
        {
            m_protoDevice = protoDevice;
        }

        internal Version BootloaderVersion { get; private set; }
        internal Version FirmwareVersion { get; private set; }

        public string SerialNumber
        {
            get
            {
                // Returns the cached value when it is set; otherwise connects if needed and asks
                // the device.
                if (!String.IsNullOrEmpty(m_serialNumber)) return m_serialNumber;
                InitializeIfNeeded();
                return m_protoDevice.SerialNumber;
            }
        }

        /// <summary>
        /// Called after a switch from bootloader to application mode to resend the recorded
        /// configuration.
        /// </summary>
        internal Action ConfigAction
        {
            set { m_configAction = value; }
        }
        private Action m_configAction;

        private void Initialize()
        {
            m_protoDevice.Initialize();
            var assembly = Assembly.GetExecutingAssembly();
            // Exactly one manifest resource must end in .bin; Single throws if there are none or
            // several.
            var resourceName = assembly.GetManifestResourceNames()
                .Single(x =>x.EndsWith(".bin"));
            
            var resource = ExtractResource(resourceName);
            // Progress reports are ignored during automatic initialization.
            FirmwareInitialize(resource, x => { });    
        }

        public static byte[] ExtractResource(String filename)
        {
            var assembly = Assembly.GetExecutingAssembly();
            using (Stream resFilestream = assembly.GetManifestResourceStream(filename))
            {
                // Returns null when no resource with that name exists.
                if (resFilestream == null) return null;
                byte[] ba = new byte[resFilestream.Length];
                resFilestream.Read(ba, 0, ba.Length);
                return ba;
            }
        }

        internal void FirmwareInitialize(byte[] file, Action<float> progress)
        {
            DeviceInfoResponse info = FirmwareUploadHelper.GetDeviceInfo(this);
            if (info.Mode == DeviceMode.Bootloader)
            {
                // The version is stored as one number, with the tens as the major part and the
                // units as the minor part; for example, 23 becomes 2.3.
                BootloaderVersion = new Version(info.Version / 10, info.Version % 10);
                // Check if Apps match
                ushort chkSum = ChkSum.CalcChkSum(file, info.MaxAppSize);
                // The upload is skipped when the checksum of the embedded file, taken up to the
                // device's maximum application size, matches the application checksum the device
                // reports.
                if (info.AppChkSum != chkSum)
                {
                    FirmwareUploadHelper.Upload(this, file, progress);
                }

                // Change Mode;
                FirmwareUploadHelper.ChangeMode(this, DeviceMode.Application);

                // wait a bit to allow to boot
                Thread.Sleep(20);

                // Queried again to confirm the mode switch took effect.
                info = FirmwareUploadHelper.GetDeviceInfo(this);
                if (info.Mode != DeviceMode.Application)
                {
                    throw new Exception("Error switching to Application");
                }

                // Configuration is replayed only on this bootloader path; a device already in
                // application mode keeps its state.
                if (m_configAction != null)
                {
                    m_configAction();
                }
            }
            this.FirmwareVersion = new Version(info.Version / 10, info.Version % 10);
        }

        /// <summary>
        /// A null request writes nothing, and a null predicate returns null without reading.
        /// Not-connected, IO and unknown-request errors mark the link down, so the next pass
        /// reinitializes and resends; timeouts resend without reinitializing. Any other exception
        /// leaves the loop and reaches the caller.
        /// </summary>
        internal IEnumerable<UsbResponse> DoTransaction(IEnumerable<UsbRequest> request, Func<UsbResponse, bool> donePredicate)
        {
            while (true)
            {
                try
                {
                    InitializeIfNeeded();
                    if (request != null) m_protoDevice.Write(request);
                    if (donePredicate == null) return null;
                    return m_protoDevice.Read(donePredicate);
                }
                catch (NotConnectedException)
                {
                    m_IsConnected = false;
                }
                catch (IOException)
                {
                    m_IsConnected = false;
                }
                catch (UnknownRequestException)
                {
                    m_IsConnected = false;
                }
                catch (TimeoutException)
                {
                    continue;
                }
            }
        }
        private void InitializeIfNeeded()
        {
            if (!m_IsConnected)
            {
                // The flag is set before Initialize runs, so the DoTransaction calls made during
                // initialization do not start initializing again. A failed Initialize clears it, so
                // the next call starts over.
                m_IsConnected = true;
                try
                {
                    Initialize();
                }
                catch
                {
                    m_IsConnected = false;
                    throw;
                }
            }
        }
    }
}
