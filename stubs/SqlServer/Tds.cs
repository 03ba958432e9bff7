// Stands in for Microsoft SQL Server's network side: the TDS 7.x packets and tokens that
// Mono's System.Data.SqlClient sends and reads (PRELOGIN, LOGIN7, SQL batch, RPC,
// transaction manager requests, attention).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    static class TdsType
    {
        public const byte IntN = 0x26, BitN = 0x68, FltN = 0x6D, DecimalN = 0x6A, NumericN = 0x6C, MoneyN = 0x6E,
            DateTimeN = 0x6F, BigVarChar = 0xA7, BigChar = 0xAF, NVarChar = 0xE7, NChar = 0xEF, Text = 0x23,
            NText = 0x63, Image = 0x22, BigVarBinary = 0xA5, BigBinary = 0xAD, Guid = 0x24, Date = 0x28,
            Time = 0x29, DateTime2 = 0x2A, DateTimeOffset = 0x2B, Int1 = 0x30, Bit = 0x32, Int2 = 0x34,
            Int4 = 0x38, DateTim4 = 0x3A, Flt4 = 0x3B, Money = 0x3C, DateTime = 0x3D, Flt8 = 0x3E,
            Money4 = 0x7A, Int8 = 0x7F, Null = 0x1F, SmallMoney = 0x7A, VarChar = 0x27, Char = 0x2F,
            VarBinary = 0x25, Binary = 0x2D, SqlVariant = 0x62, Xml = 0xF1;
    }

    /// <summary>Reads and writes TDS packets on one socket.</summary>
    class TdsStream
    {
        readonly Stream s;
        public int PacketSize = 4096;
        public byte FirstStatus;
        byte packetId;

        public TdsStream(Stream s) { this.s = s; }

        void ReadFull(byte[] b, int off, int n)
        {
            while (n > 0)
            {
                int r = s.Read(b, off, n);
                if (r <= 0) throw new EndOfStreamException();
                off += r; n -= r;
            }
        }

        /// <summary>Reads one whole message (all packets up to end-of-message).</summary>
        public byte ReadMessage(out byte[] data)
        {
            var ms = new MemoryStream();
            byte type = 0;
            var hdr = new byte[8];
            bool first = true;
            while (true)
            {
                ReadFull(hdr, 0, 8);
                type = hdr[0];
                if (first) { FirstStatus = hdr[1]; first = false; }
                int len = (hdr[2] << 8) | hdr[3];
                var body = new byte[len - 8];
                ReadFull(body, 0, body.Length);
                ms.Write(body, 0, body.Length);
                if ((hdr[1] & 1) != 0) break;
            }
            data = ms.ToArray();
            return type;
        }

        public void WriteMessage(byte type, byte[] data)
        {
            int max = PacketSize - 8;
            int off = 0;
            do
            {
                int n = Math.Min(max, data.Length - off);
                bool last = off + n >= data.Length;
                var pkt = new byte[n + 8];
                pkt[0] = type;
                pkt[1] = (byte)(last ? 1 : 0);
                pkt[2] = (byte)((n + 8) >> 8);
                pkt[3] = (byte)(n + 8);
                // Every packet header gets the same fixed value in its SPID bytes (4 and 5). SQL
                // Server writes the session's own SPID there instead.
                pkt[4] = 0; pkt[5] = 0x33;
                pkt[6] = ++packetId; pkt[7] = 0;
                Buffer.BlockCopy(data, off, pkt, 8, n);
                s.Write(pkt, 0, pkt.Length);
                off += n;
            } while (off < data.Length);
            s.Flush();
        }
    }

    /// <summary>Little-endian reader over a message body.</summary>
    class TdsReader
    {
        public readonly byte[] B;
        public int Pos;
        public TdsReader(byte[] b, int pos = 0) { B = b; Pos = pos; }
        public bool Eof => Pos >= B.Length;
        public byte Byte() => B[Pos++];
        public ushort UShort() { ushort v = BitConverter.ToUInt16(B, Pos); Pos += 2; return v; }
        public int Int() { int v = BitConverter.ToInt32(B, Pos); Pos += 4; return v; }
        public uint UInt() { uint v = BitConverter.ToUInt32(B, Pos); Pos += 4; return v; }
        public long Long() { long v = BitConverter.ToInt64(B, Pos); Pos += 8; return v; }
        public ulong ULong() { ulong v = BitConverter.ToUInt64(B, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { var r = new byte[n]; Buffer.BlockCopy(B, Pos, r, 0, n); Pos += n; return r; }
        public string Unicode(int chars) { string v = Encoding.Unicode.GetString(B, Pos, chars * 2); Pos += chars * 2; return v; }
        public string BVarChar() => Unicode(Byte());
        public string UsVarChar() => Unicode(UShort());
    }

    /// <summary>Builds a token stream for one response message.</summary>
    class TokenWriter
    {
        public readonly MemoryStream Ms = new MemoryStream();
        public void Byte(byte b) => Ms.WriteByte(b);
        public void Bytes(byte[] b) => Ms.Write(b, 0, b.Length);
        public void UShort(int v) { Ms.WriteByte((byte)v); Ms.WriteByte((byte)(v >> 8)); }
        public void Int(int v) => Bytes(BitConverter.GetBytes(v));
        public void UInt(uint v) => Bytes(BitConverter.GetBytes(v));
        public void Long(long v) => Bytes(BitConverter.GetBytes(v));
        public void BVarChar(string s) { s = s ?? ""; if (s.Length > 255) s = s.Substring(0, 255); Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { s = s ?? ""; if (s.Length > 65535) s = s.Substring(0, 65535); UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        public void Done(byte token, int status, int curCmd, long rowCount)
        {
            Byte(token); UShort(status); UShort(curCmd); Long(rowCount);
        }

        public void Error(bool info, int number, byte state, byte cls, string msg, string server, string proc, int line)
        {
            var t = new TokenWriter();
            t.Int(number); t.Byte(state); t.Byte(cls); t.UsVarChar(msg); t.BVarChar(server); t.BVarChar(proc); t.Int(line);
            var b = t.Ms.ToArray();
            Byte(info ? (byte)0xAB : (byte)0xAA); UShort(b.Length); Bytes(b);
        }

        public void EnvChange(byte type, string newV, string oldV)
        {
            var t = new TokenWriter();
            t.Byte(type); t.BVarChar(newV); t.BVarChar(oldV);
            var b = t.Ms.ToArray();
            Byte(0xE3); UShort(b.Length); Bytes(b);
        }

        public void EnvChangeBin(byte type, byte[] newV, byte[] oldV)
        {
            var t = new TokenWriter();
            t.Byte(type); t.Byte((byte)newV.Length); t.Bytes(newV); t.Byte((byte)oldV.Length); t.Bytes(oldV);
            var b = t.Ms.ToArray();
            Byte(0xE3); UShort(b.Length); Bytes(b);
        }

        public byte[] ToArray() => Ms.ToArray();
        public long Length => Ms.Length;
    }
}
