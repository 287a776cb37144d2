// Stand-in for the video decoder's file probe behind Unity's VideoPlayer: reads an MP4/MOV file's
// duration (the 'mvhd' box), its video track's size ('tkhd') and frame count ('stsz') from the box
// headers, without decoding.
using System.IO;

namespace UnityEngine.Video
{
    internal sealed class Mp4Info
    {
        public double Duration;
        public int Width;
        public int Height;
        public long FrameCount;

        private int _trackWidth;
        private int _trackHeight;
        private long _trackSamples;

        internal static Mp4Info Read(string path)
        {
            var info = new Mp4Info();
            using (var stream = File.OpenRead(path))
            using (var reader = new BinaryReader(stream))
            {
                info.Walk(reader, 0, stream.Length);
            }
            return info;
        }

        private static uint ReadUInt32(BinaryReader r)
        {
            byte[] b = r.ReadBytes(4);
            if (b.Length < 4)
            {
                throw new EndOfStreamException();
            }
            return ((uint)b[0] << 24) | ((uint)b[1] << 16) | ((uint)b[2] << 8) | b[3];
        }

        private static ulong ReadUInt64(BinaryReader r)
        {
            ulong high = ReadUInt32(r);
            return (high << 32) | ReadUInt32(r);
        }

        // Reads the boxes between start and end, going into the containers that hold what is needed.
        private void Walk(BinaryReader r, long start, long end)
        {
            long pos = start;
            while (pos + 8 <= end)
            {
                r.BaseStream.Position = pos;
                long size = ReadUInt32(r);
                string type = System.Text.Encoding.ASCII.GetString(r.ReadBytes(4));
                long header = 8;
                if (size == 1)
                {
                    size = (long)ReadUInt64(r);
                    header = 16;
                }
                else if (size == 0)
                {
                    size = end - pos;
                }
                if (size < header || pos + size > end)
                {
                    return;
                }
                long body = pos + header;
                long bodyEnd = pos + size;
                r.BaseStream.Position = body;
                switch (type)
                {
                    case "moov":
                    case "mdia":
                    case "minf":
                    case "stbl":
                        Walk(r, body, bodyEnd);
                        break;
                    case "trak":
                        _trackWidth = 0;
                        _trackHeight = 0;
                        _trackSamples = 0;
                        Walk(r, body, bodyEnd);
                        if (_trackWidth > 0 && _trackHeight > 0 && Width == 0)
                        {
                            Width = _trackWidth;
                            Height = _trackHeight;
                            FrameCount = _trackSamples;
                        }
                        break;
                    case "mvhd":
                        ReadMovieHeader(r);
                        break;
                    case "tkhd":
                        ReadTrackHeader(r, bodyEnd);
                        break;
                    case "stsz":
                        r.ReadBytes(4);
                        ReadUInt32(r);
                        _trackSamples = ReadUInt32(r);
                        break;
                }
                pos += size;
            }
        }

        private void ReadMovieHeader(BinaryReader r)
        {
            byte version = r.ReadByte();
            r.ReadBytes(3);
            uint timescale;
            ulong duration;
            if (version == 1)
            {
                ReadUInt64(r);
                ReadUInt64(r);
                timescale = ReadUInt32(r);
                duration = ReadUInt64(r);
            }
            else
            {
                ReadUInt32(r);
                ReadUInt32(r);
                timescale = ReadUInt32(r);
                duration = ReadUInt32(r);
            }
            Duration = timescale == 0 ? 0.0 : (double)duration / timescale;
        }

        // The track's width and height are the header's last two 16.16 fixed-point numbers.
        private void ReadTrackHeader(BinaryReader r, long bodyEnd)
        {
            if (bodyEnd - r.BaseStream.Position < 8)
            {
                return;
            }
            r.BaseStream.Position = bodyEnd - 8;
            _trackWidth = (int)(ReadUInt32(r) >> 16);
            _trackHeight = (int)(ReadUInt32(r) >> 16);
        }
    }
}
