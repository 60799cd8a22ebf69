/*
 * Keeps a list of configuration requests in which a newly added request replaces the stored one
 * that IsConfigEqual matches. Because that test compares derived keys, it groups requests
 * consistently, so the list holds at most one request per group, ordered by last addition.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using helper;

namespace LittleHelperLib
{
    class ConfigManager
    {
        /// <summary>
        /// Two requests count as the same configuration when the same members are set, where
        /// present ioReq and modeReq target the same pin, and spiConfigReq sets the same of
        /// SpeedInKHz, Mode and Direction.
        /// </summary>
        private bool IsConfigEqual(helper.UsbRequest a, helper.UsbRequest b)
        {
            if ((b.ioReq != null && a.ioReq == null) || (a.ioReq != null && b.ioReq == null))
                return false;

            var props = typeof (helper.UsbRequest).GetProperties();

            // Reflection visits every public property of UsbRequest, so any request member added
            // there joins this null-pattern comparison without further code.
            foreach (var p in props)
            {
                var preva = p.GetValue(a, null);
                var prevb = p.GetValue(b, null);

                if ((preva == null) != (prevb == null))
                    return false;
            }

            if(a.ioReq != null && a.ioReq.pin != b.ioReq.pin)
                return false;
            if (a.modeReq != null && a.modeReq.pin!=b.modeReq.pin)
                return false;
            // Only whether each SPI setting is nonzero counts, so speeds of 1000 and 2000 match
            // and the later request replaces the earlier.
            if (a.spiConfigReq != null && ((a.spiConfigReq.SpeedInKHz != 0) != (b.spiConfigReq.SpeedInKHz != 0)
                || (a.spiConfigReq.Mode != 0) != (b.spiConfigReq.Mode != 0) || (a.spiConfigReq.Direction != 0) != (b.spiConfigReq.Direction != 0)))
                return false;
            return true;
        }

        public void AddConfigMessage(UsbRequest request)
        {
            // SingleOrDefault throws on two matches, and replacing the match on every add keeps
            // that case from arising.
            var prev = m_configMessages.SingleOrDefault(x => IsConfigEqual(x, request));
            if (prev != null)
                m_configMessages.Remove(prev);
            m_configMessages.Add(request);
        }

        public IEnumerable<UsbRequest> GetConfigRequests()
        {
            return m_configMessages;
        }

        List<UsbRequest> m_configMessages = new List<UsbRequest>();
    }
}
