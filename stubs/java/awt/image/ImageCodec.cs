// Stand-in support: decoding and encoding images. SkiaSharp decodes png/jpeg/gif/bmp/webp and encodes png/jpeg;
// gif, bmp and tiff are written here.
using SkiaSharp;
using global::System.Collections.Generic;

namespace java.awt.image
{
    internal static class ImageCodec
    {
        // Reads through the URL's own handler, as Java does, so every protocol it knows (data: too) is read.
        internal static byte[] ReadUrl(java.net.URL url)
        {
            if (url == null) return null;
            try
            {
                java.io.InputStream input = url.openStream();
                try { return input.readAllBytes(); }
                finally { input.close(); }
            }
            catch (global::System.Exception e) when (!(e is java.lang.Throwable)) { throw new java.io.IOException(e.Message); }
        }

        internal static string Sniff(byte[] d)
        {
            if (d.Length >= 8 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G') return "png";
            if (d.Length >= 3 && d[0] == 0xFF && d[1] == 0xD8 && d[2] == 0xFF) return "jpeg";
            if (d.Length >= 6 && d[0] == 'G' && d[1] == 'I' && d[2] == 'F') return "gif";
            if (d.Length >= 2 && d[0] == 'B' && d[1] == 'M') return "bmp";
            if (d.Length >= 4 && ((d[0] == 'I' && d[1] == 'I' && d[2] == 42) || (d[0] == 'M' && d[1] == 'M' && d[3] == 42))) return "tiff";
            if (d.Length >= 12 && d[0] == 'R' && d[1] == 'I' && d[2] == 'F' && d[3] == 'F' && d[8] == 'W' && d[9] == 'E') return "webp";
            return null;
        }

        // Returns null when the data is not an image Skia can read (ImageIO.read then returns null).
        internal static BufferedImage Decode(byte[] data)
        {
            if (data == null || data.Length == 0 || !java.awt.FontSupport.Available) return null;
            using var skData = SKData.CreateCopy(data);
            using var codec = SKCodec.Create(skData);
            if (codec == null) return null;
            var info = codec.Info;
            bool gray = info.ColorType == SKColorType.Gray8;
            bool alpha = info.AlphaType != SKAlphaType.Opaque && !gray;
            using var bmp = new SKBitmap(new SKImageInfo(info.Width, info.Height, SKColorType.Bgra8888, SKAlphaType.Unpremul));
            var r = codec.GetPixels(bmp.Info, bmp.GetPixels());
            if (r != SKCodecResult.Success && r != SKCodecResult.IncompleteInput) return null;
            var bytes = bmp.Bytes; // B G R A per pixel
            int w = info.Width, h = info.Height;
            // Only gray, 3-byte BGR or 4-byte ABGR images come out of this stub. Java's GIF reader
            // gives an indexed image (TYPE_BYTE_INDEXED) instead.
            var img = new BufferedImage(w, h, gray ? BufferedImage.TYPE_BYTE_GRAY : alpha ? BufferedImage.TYPE_4BYTE_ABGR : BufferedImage.TYPE_3BYTE_BGR);
            var dst = ((DataBufferByte)img.getRaster().getDataBuffer()).getData();
            int n = w * h, stride = bmp.RowBytes;
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    int s = y * stride + x * 4, i = y * w + x;
                    byte b = bytes[s], g = bytes[s + 1], rr = bytes[s + 2], a = bytes[s + 3];
                    if (gray) dst[i] = rr;
                    else if (alpha) { dst[i * 4] = a; dst[i * 4 + 1] = b; dst[i * 4 + 2] = g; dst[i * 4 + 3] = rr; }
                    else { dst[i * 3] = b; dst[i * 3 + 1] = g; dst[i * 3 + 2] = rr; }
                }
            return img;
        }

        internal static string Normalize(string format)
        {
            string f = format?.ToLowerInvariant();
            return f switch { "jpg" or "jpeg" => "jpeg", "png" => "png", "gif" => "gif", "bmp" or "wbmp" => f, "tif" or "tiff" => "tiff", _ => null };
        }

        // Encodes; returns null where Java has no writer for the image (as for jpeg or bmp with alpha).
        internal static byte[] Encode(BufferedImage img, string format, float quality = 0.75f)
        {
            switch (Normalize(format))
            {
                case "png": return Skia(img, SKEncodedImageFormat.Png, 100);
                case "jpeg": return img.getColorModel().hasAlpha() ? null : Skia(img, SKEncodedImageFormat.Jpeg, (int)global::System.Math.Round(quality * 100));
                case "gif": return Gif(img);
                case "bmp": return img.getColorModel().hasAlpha() ? null : Bmp(img);
                case "tiff": return Tiff(img);
                default: return null;
            }
        }

        private static byte[] Skia(BufferedImage img, SKEncodedImageFormat fmt, int quality)
        {
            int w = img.getWidth(), h = img.getHeight();
            var argb = img.getRGB(0, 0, w, h, null, 0, w);
            using var bmp = new SKBitmap(new SKImageInfo(w, h, SKColorType.Bgra8888, img.getColorModel().hasAlpha() ? SKAlphaType.Unpremul : SKAlphaType.Opaque));
            var px = new byte[w * h * 4];
            for (int i = 0; i < argb.Length; i++) { int p = argb[i]; px[i * 4] = (byte)p; px[i * 4 + 1] = (byte)(p >> 8); px[i * 4 + 2] = (byte)(p >> 16); px[i * 4 + 3] = (byte)(p >> 24); }
            global::System.Runtime.InteropServices.Marshal.Copy(px, 0, bmp.GetPixels(), px.Length);
            using var data = bmp.Encode(fmt, global::System.Math.Clamp(quality, 0, 100));
            return data?.ToArray();
        }

        private static byte[] Bmp(BufferedImage img)
        {
            int w = img.getWidth(), h = img.getHeight(), row = (w * 3 + 3) & ~3, size = 54 + row * h;
            var o = new byte[size];
            void I32(int at, int v) { o[at] = (byte)v; o[at + 1] = (byte)(v >> 8); o[at + 2] = (byte)(v >> 16); o[at + 3] = (byte)(v >> 24); }
            o[0] = (byte)'B'; o[1] = (byte)'M'; I32(2, size); I32(10, 54); I32(14, 40); I32(18, w); I32(22, h); o[26] = 1; o[28] = 24; I32(34, row * h); I32(38, 2835); I32(42, 2835);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    int p = img.getRGB(x, h - 1 - y), at = 54 + y * row + x * 3;
                    o[at] = (byte)p; o[at + 1] = (byte)(p >> 8); o[at + 2] = (byte)(p >> 16);
                }
            return o;
        }

        private static byte[] Tiff(BufferedImage img)
        {
            int w = img.getWidth(), h = img.getHeight(); bool alpha = img.getColorModel().hasAlpha(); int spp = alpha ? 4 : 3;
            var ms = new global::System.IO.MemoryStream(); var bw = new global::System.IO.BinaryWriter(ms);
            int dataLen = w * h * spp, ifdCount = alpha ? 12 : 11, dataOff = 8, bpsOff = dataOff + dataLen, ifdOff = bpsOff + spp * 2;
            bw.Write((byte)'I'); bw.Write((byte)'I'); bw.Write((short)42); bw.Write(ifdOff);
            for (int y = 0; y < h; y++) for (int x = 0; x < w; x++) { int p = img.getRGB(x, y); bw.Write((byte)(p >> 16)); bw.Write((byte)(p >> 8)); bw.Write((byte)p); if (alpha) bw.Write((byte)(p >> 24)); }
            for (int i = 0; i < spp; i++) bw.Write((short)8);
            bw.Write((short)ifdCount);
            void Tag(short tag, short type, int count, int value) { bw.Write(tag); bw.Write(type); bw.Write(count); if (type == 3 && count == 1) { bw.Write((short)value); bw.Write((short)0); } else bw.Write(value); }
            Tag(256, 4, 1, w); Tag(257, 4, 1, h); Tag(258, 3, spp, bpsOff); Tag(259, 3, 1, 1); Tag(262, 3, 1, 2); Tag(273, 4, 1, dataOff);
            Tag(277, 3, 1, spp); Tag(278, 4, 1, h); Tag(279, 4, 1, dataLen); Tag(284, 3, 1, 1); Tag(296, 3, 1, 1);
            if (alpha) Tag(338, 3, 1, 2);
            bw.Write(0);
            return ms.ToArray();
        }

        private static byte[] Gif(BufferedImage img)
        {
            int w = img.getWidth(), h = img.getHeight();
            var argb = img.getRGB(0, 0, w, h, null, 0, w);
            var palette = new List<int>(); var index = new Dictionary<int, int>(); int transparent = -1;
            var pix = new byte[w * h];
            bool exact = true;
            foreach (int p in argb) { int k = (int)((uint)p >> 24) < 128 ? 0 : p | unchecked((int)0xff000000); if (!index.ContainsKey(k)) { if (index.Count >= 256) { exact = false; break; } index[k] = index.Count; } }
            if (exact) { palette = new List<int>(index.Keys); index.Clear(); for (int i = 0; i < palette.Count; i++) index[palette[i]] = i; transparent = index.TryGetValue(0, out var t) ? t : -1; }
            else
            {
                index.Clear(); palette.Clear();
                for (int r = 0; r < 6; r++) for (int g = 0; g < 7; g++) for (int b = 0; b < 6; b++) palette.Add(unchecked((int)0xff000000) | (r * 51 << 16) | (g * 255 / 6 << 8) | b * 51);
                palette.Add(0); transparent = palette.Count - 1;
            }
            for (int i = 0; i < argb.Length; i++)
            {
                int p = argb[i];
                if ((int)((uint)p >> 24) < 128 && transparent >= 0) { pix[i] = (byte)transparent; continue; }
                if (exact) pix[i] = (byte)index[p | unchecked((int)0xff000000)];
                else pix[i] = (byte)((((p >> 16) & 0xff) + 25) / 51 * 42 + (((p >> 8) & 0xff) * 6 + 127) / 255 * 6 + ((p & 0xff) + 25) / 51);
            }
            int bits = 1; while ((1 << bits) < palette.Count) bits++;
            int size = 1 << bits;
            var ms = new global::System.IO.MemoryStream();
            void W16(int v) { ms.WriteByte((byte)v); ms.WriteByte((byte)(v >> 8)); }
            ms.Write(global::System.Text.Encoding.ASCII.GetBytes("GIF89a")); W16(w); W16(h);
            ms.WriteByte((byte)(0x80 | 0x70 | (bits - 1))); ms.WriteByte(0); ms.WriteByte(0);
            for (int i = 0; i < size; i++) { int c = i < palette.Count ? palette[i] : 0; ms.WriteByte((byte)(c >> 16)); ms.WriteByte((byte)(c >> 8)); ms.WriteByte((byte)c); }
            if (transparent >= 0) { ms.WriteByte(0x21); ms.WriteByte(0xF9); ms.WriteByte(4); ms.WriteByte(1); W16(0); ms.WriteByte((byte)transparent); ms.WriteByte(0); }
            ms.WriteByte(0x2C); W16(0); W16(0); W16(w); W16(h); ms.WriteByte(0);
            int minCode = global::System.Math.Max(2, bits);
            ms.WriteByte((byte)minCode);
            var lzw = Lzw(pix, minCode);
            for (int i = 0; i < lzw.Length; i += 255) { int n = global::System.Math.Min(255, lzw.Length - i); ms.WriteByte((byte)n); ms.Write(lzw, i, n); }
            ms.WriteByte(0); ms.WriteByte(0x3B);
            return ms.ToArray();
        }

        private static byte[] Lzw(byte[] data, int minCode)
        {
            var outp = new List<byte>(); int bitBuf = 0, bitCount = 0;
            int clear = 1 << minCode, eoi = clear + 1, codeSize = minCode + 1, next = eoi + 1;
            var dict = new Dictionary<int, int>();
            void Emit(int code) { bitBuf |= code << bitCount; bitCount += codeSize; while (bitCount >= 8) { outp.Add((byte)bitBuf); bitBuf >>= 8; bitCount -= 8; } }
            Emit(clear);
            if (data.Length == 0) { Emit(eoi); if (bitCount > 0) outp.Add((byte)bitBuf); return outp.ToArray(); }
            int prefix = data[0];
            for (int i = 1; i < data.Length; i++)
            {
                int k = data[i], key = (prefix << 8) | k;
                if (dict.TryGetValue(key, out int code)) { prefix = code; continue; }
                Emit(prefix);
                if (next < 4096) { dict[key] = next++; if (next > (1 << codeSize) && codeSize < 12) codeSize++; }
                else { Emit(clear); dict.Clear(); codeSize = minCode + 1; next = eoi + 1; }
                prefix = k;
            }
            Emit(prefix); Emit(eoi);
            if (bitCount > 0) outp.Add((byte)bitBuf);
            return outp.ToArray();
        }
    }
}
