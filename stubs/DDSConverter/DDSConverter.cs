// Stand-in for the native texture codec DDSConverter (not rebuilt). It reads the header of a
// texture to tell its kind, format and width, and passes the pixels through unchanged: no
// format is converted. Convert hands decoding on to WPF's own image decoders.
using System;
using System.IO;
using System.Text;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace AlneRa.DDSConverter
{
    public static class DDSConverter
    {
        public enum FileType
        {
            Unknown,
            DDS,
            WIC,
            WIC_ROTATED,
            PSD,
            MDL
        }

        [Flags]
        public enum ConversionFlags
        {
            None = 0,
            Normal = 0,
            PMAlpha = 1
        }

        public static ImageSource Convert(byte[] data)
        {
            return BitmapFrame.Create(new MemoryStream(data), BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
        }

        /// <summary>
        /// Reads the kind, the DXGI format number (DDS only) and the width from the header, and
        /// leaves the stream after the header.
        /// </summary>
        public static void GetTextureInfo(Stream input, ref FileType fileType, ref int format, ref int width)
        {
            var header = new byte[148];
            int length = 0, read;
            while (length < header.Length && (read = input.Read(header, length, header.Length - length)) > 0)
                length += read;
            string magic = Encoding.ASCII.GetString(header, 0, 4);
            format = 0;
            width = 0;
            if (magic == "DDS " && length >= 128)
            {
                fileType = FileType.DDS;
                width = BitConverter.ToInt32(header, 16);
                string fourCC = Encoding.ASCII.GetString(header, 84, 4);
                if (fourCC == "DXT1")
                    format = 71;
                else if (fourCC == "DXT3")
                    format = 74;
                else if (fourCC == "DXT5")
                    format = 77;
                else if (fourCC == "DX10" && length >= 132)
                    format = BitConverter.ToInt32(header, 128);
                else if (BitConverter.ToInt32(header, 88) == 32)
                    // 32-bit uncompressed: red in the high byte is B8G8R8A8, else R8G8B8A8.
                    format = BitConverter.ToUInt32(header, 92) == 0x00ff0000 ? 87 : 28;
            }
            else if (header[0] == 0x89 && magic.Substring(1) == "PNG" && length >= 24)
            {
                fileType = FileType.WIC;
                width = (header[16] << 24) | (header[17] << 16) | (header[18] << 8) | header[19];
            }
            else if (magic == "8BPS" && length >= 22)
            {
                fileType = FileType.PSD;
                width = (header[18] << 24) | (header[19] << 16) | (header[20] << 8) | header[21];
            }
            else
            {
                fileType = FileType.Unknown;
            }
        }

        /// <summary>
        /// Reports what the input is through the ref arguments and copies its bytes to output as
        /// they are, whatever type, format, size or mipmaps are requested.
        /// </summary>
        public static void ConvertTo(Stream input, ConversionFlags flags, FileType requestedFileType, int requestedFormat, int mipMaps, int width, int height, ref FileType nativeFileType, ref int nativeFormat, ref int nativeWidth, Stream output)
        {
            long start = input.Position;
            GetTextureInfo(input, ref nativeFileType, ref nativeFormat, ref nativeWidth);
            input.Seek(start, SeekOrigin.Begin);
            input.CopyTo(output);
        }
    }
}
