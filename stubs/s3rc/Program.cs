// Stand-in for the outside recompressor tool s3rc.exe that Form1 runs on each listed file.
// Called as `s3rc.exe "<file>"` (normal mode) or `s3rc.exe -fD "<file>"` (fast mode). It
// recompresses a DBPF 2.0 package in place: each resource stored uncompressed is stored zlib
// compressed where that is smaller. Any other file is left untouched and the exit code is 1.
using System;
using System.IO;
using System.IO.Compression;

internal static class Program
{
    private const int HeaderSize = 96;

    private static int Main(string[] args)
    {
        bool fast = args.Length > 1 && args[0] == "-fD";
        string path = args[args.Length - 1];
        byte[] data = File.ReadAllBytes(path);
        if (data.Length < HeaderSize || BitConverter.ToUInt32(data, 0) != 0x46504244 // "DBPF"
            || BitConverter.ToUInt32(data, 4) != 2 || BitConverter.ToUInt32(data, 8) != 0)
        {
            Console.Error.WriteLine(path + ": not a DBPF 2.0 package, left untouched");
            return 1;
        }
        int count = BitConverter.ToInt32(data, 0x24);
        int pos = BitConverter.ToInt32(data, 0x40);
        uint indexType = BitConverter.ToUInt32(data, pos);
        pos += 4;
        // Fields 0 to 2 (type, group, instance high) are stored once when their bit is set.
        uint[] shared = new uint[3];
        for (int f = 0; f < 3; f++)
        {
            if ((indexType & (1u << f)) != 0)
            {
                shared[f] = BitConverter.ToUInt32(data, pos);
                pos += 4;
            }
        }
        uint[][] entries = new uint[count][];
        for (int e = 0; e < count; e++)
        {
            entries[e] = new uint[8];
            for (int f = 0; f < 8; f++)
            {
                if (f < 3 && (indexType & (1u << f)) != 0)
                {
                    entries[e][f] = shared[f];
                }
                else
                {
                    entries[e][f] = BitConverter.ToUInt32(data, pos);
                    pos += 4;
                }
            }
        }

        string temp = path + ".s3rc.tmp";
        using (FileStream output = new FileStream(temp, FileMode.Create))
        {
            output.Write(data, 0, HeaderSize);
            foreach (uint[] entry in entries)
            {
                // Fields: 4 position, 5 file size (high bit kept), 6 mem size, 7 compression in
                // the low 16 bits (0 means stored as is).
                int size = (int)(entry[5] & 0x7FFFFFFF);
                byte[] stored = new byte[size];
                Array.Copy(data, entry[4], stored, 0, size);
                if ((entry[7] & 0xFFFF) == 0)
                {
                    byte[] packed = Zlib(stored, fast ? CompressionLevel.Fastest : CompressionLevel.Optimal);
                    if (packed.Length < size)
                    {
                        stored = packed;
                        entry[5] = (entry[5] & 0x80000000) | (uint)packed.Length;
                        entry[7] = (entry[7] & 0xFFFF0000) | 0x5A42;
                    }
                }
                entry[4] = (uint)output.Position;
                output.Write(stored, 0, stored.Length);
            }
            uint indexPosition = (uint)output.Position;
            BinaryWriter writer = new BinaryWriter(output);
            writer.Write(0u);
            foreach (uint[] entry in entries)
            {
                foreach (uint field in entry)
                {
                    writer.Write(field);
                }
            }
            writer.Seek(0x24, SeekOrigin.Begin);
            writer.Write((uint)count);
            writer.Seek(0x2C, SeekOrigin.Begin);
            writer.Write((uint)(4 + count * 32));
            writer.Seek(0x40, SeekOrigin.Begin);
            writer.Write(indexPosition);
            writer.Flush();
        }
        File.Replace(temp, path, null);
        return 0;
    }

    /// <summary>
    /// zlib stream: 2-byte header, deflate data, big-endian Adler-32 of the input.
    /// </summary>
    private static byte[] Zlib(byte[] input, CompressionLevel level)
    {
        MemoryStream result = new MemoryStream();
        result.WriteByte(0x78);
        result.WriteByte(0x9C);
        using (DeflateStream deflate = new DeflateStream(result, level, true))
        {
            deflate.Write(input, 0, input.Length);
        }
        uint a = 1, b = 0;
        foreach (byte x in input)
        {
            a = (a + x) % 65521;
            b = (b + a) % 65521;
        }
        uint adler = (b << 16) | a;
        for (int shift = 24; shift >= 0; shift -= 8)
        {
            result.WriteByte((byte)(adler >> shift));
        }
        return result.ToArray();
    }
}
