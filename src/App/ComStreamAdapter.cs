/*
 * Lets GDI+ read a managed stream: the COM IStream calls it makes (read, seek, stat) go to the
 * stream. The stream stays owned by the caller; writing, cloning, locking and transactions are
 * refused, as GDI+ only decodes.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace App
{
    internal sealed class ComStreamAdapter : IStream
    {
        private const int STG_E_INVALIDFUNCTION = unchecked((int)0x80030001);

        private readonly Stream stream;

        public ComStreamAdapter(Stream stream)
        {
            this.stream = stream;
        }

        public void Read(byte[] pv, int cb, IntPtr pcbRead)
        {
            int total = 0;
            // A stream may return fewer bytes than asked for; COM callers expect the full count
            // unless the end is reached.
            while (total < cb)
            {
                int read = stream.Read(pv, total, cb - total);
                if (read == 0)
                    break;
                total += read;
            }
            if (pcbRead != IntPtr.Zero)
                Marshal.WriteInt32(pcbRead, total);
        }

        public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
        {
            long position = stream.Seek(dlibMove, (SeekOrigin)dwOrigin);
            if (plibNewPosition != IntPtr.Zero)
                Marshal.WriteInt64(plibNewPosition, position);
        }

        public void Stat(out STATSTG pstatstg, int grfStatFlag)
        {
            pstatstg = new STATSTG
            {
                type = 2, // STGTY_STREAM
                cbSize = stream.Length,
                grfMode = 0 // STGM_READ
            };
        }

        public void Write(byte[] pv, int cb, IntPtr pcbWritten)
        {
            throw new COMException(null, STG_E_INVALIDFUNCTION);
        }

        public void SetSize(long libNewSize)
        {
            throw new COMException(null, STG_E_INVALIDFUNCTION);
        }

        public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten)
        {
            throw new COMException(null, STG_E_INVALIDFUNCTION);
        }

        public void Commit(int grfCommitFlags)
        {
        }

        public void Revert()
        {
            throw new COMException(null, STG_E_INVALIDFUNCTION);
        }

        public void LockRegion(long libOffset, long cb, int dwLockType)
        {
            throw new COMException(null, STG_E_INVALIDFUNCTION);
        }

        public void UnlockRegion(long libOffset, long cb, int dwLockType)
        {
            throw new COMException(null, STG_E_INVALIDFUNCTION);
        }

        public void Clone(out IStream ppstm)
        {
            throw new COMException(null, STG_E_INVALIDFUNCTION);
        }
    }
}
