// Stand-in for the adapter board: the HidSharp side of it. BoardList replaces HidSharp's list of
// local devices, and BoardStream carries the 65-byte HID reports between the library and a board.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HidSharp;

namespace LittleHelperStandIn
{
    class BoardList : DeviceList
    {
        readonly Device[] m_boards;

        BoardList(Device[] boards)
        {
            m_boards = boards;
        }

        /// <summary>
        /// Makes these boards, and only these, the ones that HidSharp lists.
        /// </summary>
        internal static void Install(Device[] boards)
        {
            typeof(DeviceList).GetProperty("Local").SetValue(null, new BoardList(boards));
        }

        public override IEnumerable<Device> GetAllDevices()
        {
            return m_boards;
        }

        public override bool AreDriversBeingInstalled
        {
            get { return false; }
        }
    }

    class BoardStream : HidStream
    {
        readonly LittleHelperBoard m_board;
        readonly int m_powerCycle;

        internal BoardStream(LittleHelperBoard board, int powerCycle) : base(board)
        {
            m_board = board;
            m_powerCycle = powerCycle;
            ReadTimeout = 3000;
            WriteTimeout = 3000;
        }

        public override int ReadTimeout { get; set; }
        public override int WriteTimeout { get; set; }

        public override int Read(byte[] buffer, int offset, int count)
        {
            var report = m_board.TakeReport(m_powerCycle, ReadTimeout);
            count = Math.Min(count, report.Length);
            Array.Copy(report, 0, buffer, offset, count);
            return count;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            // Byte 0 is the report id; the frames follow, zero padded.
            m_board.Receive(m_powerCycle, buffer.Skip(offset + 1).Take(count - 1).ToArray());
        }

        public override void GetFeature(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        public override void SetFeature(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }
    }
}
