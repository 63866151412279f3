// Stand-in for the Unity engine's API (UnityEngine): Debug, Application (logs, data folder,
// screenshot placeholder) and PlayerPrefs (kept in memory).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum LogType
    {
        /// <summary>
        /// Unity's LogType also has Assert, numbered 1, between Error and Warning; this stub has no
        /// member for it, though Warning, Log and Exception keep Unity's values 2, 3 and 4.
        /// </summary>
        Error,
        Warning = 2,
        Log,
        Exception
    }

    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }

        private static void Write(LogType type, object message, string stackTrace = null)
        {
            string condition = message == null ? "Null" : message is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : message.ToString();
            // Unity writes to its console and log file; here Log-type messages go to standard
            // output and the rest to standard error, prefixed with their type.
            if (type == LogType.Log)
            {
                Console.WriteLine(condition);
            }
            else
            {
                Console.Error.WriteLine(type + ": " + condition);
            }
            Application.RaiseLog(condition, stackTrace ?? (type == LogType.Log || type == LogType.Warning ? "" : Environment.StackTrace), type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void RaiseLog(string condition, string stackTrace, LogType type) { logMessageReceived?.Invoke(condition, stackTrace, type); }

        /// <summary>A folder under the system's temporary folder, made on first use.</summary>
        public static string persistentDataPath
        {
            // Unity's folder depends on the platform and the company and product names; this one
            // is under the system temporary folder, and each read creates it if missing.
            get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "UnityStandIn", "PersistentData")).FullName; }
        }

        /// <summary>Writes a blank (white) placeholder PNG of that name into persistentDataPath.</summary>
        public static void CaptureScreenshot(string filename)
        {
            // Unity saves the rendered game view once the frame ends; here the file exists before
            // the call returns.
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Png.White(16, 16));
        }
    }

    /// <summary>Encodes a small valid PNG: 8-bit RGB, one zlib-compressed IDAT.</summary>
    internal static class Png
    {
        private static uint[] s_crcTable;

        public static byte[] White(int width, int height)
        {
            byte[] header = new byte[13];
            WriteBigEndian(header, 0, (uint)width);
            WriteBigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 2;
            byte[] raw = new byte[height * (1 + width * 3)];
            for (int i = 0; i < raw.Length; i++)
            {
                raw[i] = i % (1 + width * 3) == 0 ? (byte)0 : (byte)255;
            }
            MemoryStream compressed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(compressed, CompressionLevel.Optimal, true))
            {
                z.Write(raw, 0, raw.Length);
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", compressed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            byte[] chunk = new byte[12 + data.Length];
            WriteBigEndian(chunk, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++)
            {
                chunk[4 + i] = (byte)type[i];
            }
            Array.Copy(data, 0, chunk, 8, data.Length);
            WriteBigEndian(chunk, 8 + data.Length, Crc32(chunk, 4, 4 + data.Length));
            stream.Write(chunk, 0, chunk.Length);
        }

        private static uint Crc32(byte[] bytes, int offset, int count)
        {
            if (s_crcTable == null)
            {
                s_crcTable = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    s_crcTable[n] = c;
                }
            }
            uint crc = 0xFFFFFFFFu;
            for (int i = offset; i < offset + count; i++)
            {
                crc = s_crcTable[(crc ^ bytes[i]) & 0xFF] ^ (crc >> 8);
            }
            return crc ^ 0xFFFFFFFFu;
        }

        private static void WriteBigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> s_values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) { return s_values.TryGetValue(key, out int i) ? i : defaultValue; }
        public static void SetInt(string key, int value) { s_values[key] = value; }
    }
}
