// Stand-in helper for Texture2D.EncodeToPNG/LoadImage (not the real library): minimal PNG writer/reader (8-bit RGB/RGBA, grey, non-interlaced).
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    static class Png
    {
        static readonly byte[] Sig = { 137, 80, 78, 71, 13, 10, 26, 10 };
        static readonly uint[] crcTable = MakeTable();
        static uint[] MakeTable()
        {
            var t = new uint[256];
            for (uint n = 0; n < 256; n++) { uint c = n; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1; t[n] = c; }
            return t;
        }
        static uint Crc(byte[] type, byte[] data)
        {
            uint c = 0xFFFFFFFFu;
            foreach (var b in type) c = crcTable[(c ^ b) & 0xFF] ^ (c >> 8);
            foreach (var b in data) c = crcTable[(c ^ b) & 0xFF] ^ (c >> 8);
            return c ^ 0xFFFFFFFFu;
        }
        static void BE(Stream s, uint v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
        static uint BE(byte[] b, int i) => (uint)(b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]);
        static void Chunk(Stream s, string type, byte[] data)
        {
            var t = Encoding.ASCII.GetBytes(type);
            BE(s, (uint)data.Length); s.Write(t); s.Write(data); BE(s, Crc(t, data));
        }

        // PNG rows run top to bottom; texture rows run bottom to top.
        internal static byte[] Encode(int w, int h, Color[] px)
        {
            var raw = new MemoryStream();
            for (int y = h - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < w; x++) { Color32 c = px[y * w + x]; raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a); }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var ihdr = new MemoryStream();
            BE(ihdr, (uint)w); BE(ihdr, (uint)h); ihdr.Write(new byte[] { 8, 6, 0, 0, 0 });
            var o = new MemoryStream();
            o.Write(Sig); Chunk(o, "IHDR", ihdr.ToArray()); Chunk(o, "IDAT", z.ToArray()); Chunk(o, "IEND", new byte[0]);
            return o.ToArray();
        }

        /// <summary>
        /// Only the formats named above decode here. Anything else, such as JPG, palette, 16-bit or
        /// interlaced PNG, gives null, so LoadImage returns false and leaves the texture unchanged.
        /// Unity's Texture2D.LoadImage reads JPG and PNG.
        /// </summary>
        internal static Color[] Decode(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 8 || !d.AsSpan(0, 8).SequenceEqual(Sig)) return null;
            int type = -1, depth = 0; var idat = new MemoryStream();
            for (int i = 8; i + 8 <= d.Length;)
            {
                int len = (int)BE(d, i); string t = Encoding.ASCII.GetString(d, i + 4, 4);
                if (t == "IHDR") { w = (int)BE(d, i + 8); h = (int)BE(d, i + 12); depth = d[i + 16]; type = d[i + 17]; if (d[i + 20] != 0) return null; }
                else if (t == "IDAT") idat.Write(d, i + 8, len);
                else if (t == "IEND") break;
                i += 12 + len;
            }
            int ch = type switch { 0 => 1, 2 => 3, 4 => 2, 6 => 4, _ => 0 };
            if (ch == 0 || depth != 8) return null;
            idat.Position = 0;
            var raw = new MemoryStream();
            using (var zs = new ZLibStream(idat, CompressionMode.Decompress)) zs.CopyTo(raw);
            byte[] r = raw.ToArray();
            int stride = w * ch; var prev = new byte[stride]; var cur = new byte[stride];
            var px = new Color[w * h];
            for (int y = 0, p = 0; y < h; y++)
            {
                byte f = r[p++];
                for (int x = 0; x < stride; x++)
                {
                    int a = x >= ch ? cur[x - ch] : 0, b = prev[x], c = x >= ch ? prev[x - ch] : 0;
                    int v = f switch { 1 => a, 2 => b, 3 => (a + b) / 2, 4 => Paeth(a, b, c), _ => 0 };
                    cur[x] = (byte)(r[p++] + v);
                }
                for (int x = 0; x < w; x++)
                {
                    int o = x * ch;
                    byte R = cur[o], G = ch >= 3 ? cur[o + 1] : R, B = ch >= 3 ? cur[o + 2] : R, A = ch == 4 ? cur[o + 3] : ch == 2 ? cur[o + 1] : (byte)255;
                    px[(h - 1 - y) * w + x] = new Color32(R, G, B, A);
                }
                (prev, cur) = (cur, prev);
            }
            return px;
        }
        static int Paeth(int a, int b, int c)
        {
            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }
    }
}
