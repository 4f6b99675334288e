/*
 * Rewrites the pixel module of a DICOM file in place. ForSecondaryCapture loads a PNG through
 * GDI+, reorders its padded BGR rows into packed RGB, and sets the image attributes and transfer
 * syntax to match. ConvertRGBToMonochrome computes a luminance byte for each pixel of uncompressed
 * 8-bit RGB data, frame by frame and in either planar layout, and leaves non-RGB images untouched.
 * Tags are addressed by raw packed numbers.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using ClearCanvas.Dicom;

namespace JALRAVIO.Dicom.Modify
{
    /// <summary>
    /// Pixel data changes of evidence images: the image replaced by its annotated PNG (secondary capture),
    /// and RGB turned into greyscale.
    /// </summary>
    public static class PixelData
    {
        /// <summary>
        /// Each tag is packed with its group in the high 16 bits and its element in the low 16
        /// bits.
        /// </summary>
        private const uint TransferSyntaxUid = 0x00020010;
        private const uint SamplesPerPixel = 0x00280002;
        private const uint PhotometricInterpretation = 0x00280004;
        private const uint PlanarConfiguration = 0x00280006;
        private const uint Rows = 0x00280010;
        private const uint Columns = 0x00280011;
        private const uint BitsAllocated = 0x00280100;
        private const uint BitsStored = 0x00280101;
        private const uint HighBit = 0x00280102;
        private const uint PixelRepresentation = 0x00280103;
        private const string ExplicitVrLittleEndian = "1.2.840.10008.1.2.1";

        /// <summary>
        /// Replaces the image with the PNG (8-bit RGB, one frame, uncompressed) and sets the image attributes to match.
        /// </summary>
        public static void ForSecondaryCapture(ref DicomFile dicomFile, string pngPath)
        {
            byte[] rgb;
            int width, height;
            using (var bitmap = new Bitmap(pngPath))
            {
                width = bitmap.Width;
                height = bitmap.Height;
                // Format24bppRgb forces 3 bytes per pixel whatever the PNG holds; GDI+ stores them
                // as B, G, R and pads each row to Stride bytes, a multiple of 4.
                var data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                try
                {
                    var bgr = new byte[data.Stride * height];
                    Marshal.Copy(data.Scan0, bgr, 0, bgr.Length);
                    rgb = new byte[width * height * 3];
                    for (int y = 0; y < height; y++)
                    {
                        for (int x = 0; x < width; x++)
                        {
                            // For example, width 5 gives a Stride of 16, so pixel (2,1) reads from
                            // 16+6=22 and writes to (5+2)*3=21.
                            int source = y * data.Stride + x * 3, target = (y * width + x) * 3;
                            // Blue and red are swapped, so the output is R, G, B per pixel with no
                            // row padding.
                            rgb[target] = bgr[source + 2];
                            rgb[target + 1] = bgr[source + 1];
                            rgb[target + 2] = bgr[source];
                        }
                    }
                }
                finally
                {
                    // Unlocks even if the copy throws, and before the bitmap is disposed.
                    bitmap.UnlockBits(data);
                }
            }

            var dataSet = dicomFile.DataSet;
            // Interleaved RGB with unsigned 8-bit samples, matching the buffer built above.
            dataSet[SamplesPerPixel].Values = (ushort)3;
            dataSet[PhotometricInterpretation].SetStringValue("RGB");
            dataSet[PlanarConfiguration].Values = (ushort)0;
            dataSet[Rows].Values = (ushort)height;
            dataSet[Columns].Values = (ushort)width;
            dataSet[BitsAllocated].Values = (ushort)8;
            dataSet[BitsStored].Values = (ushort)8;
            dataSet[HighBit].Values = (ushort)7;
            dataSet[PixelRepresentation].Values = (ushort)0;
            // Removes NumberOfFrames so the result reads as a single frame.
            dataSet[DicomTagDictionary.GetDicomTag(DicomTags.NumberOfFrames)] = null;
            dataSet[DicomTags.PixelData].Values = rgb;
            // Native pixel data needs an uncompressed transfer syntax, so the file is set to
            // explicit VR little endian.
            dicomFile.MetaInfo[TransferSyntaxUid].SetStringValue(ExplicitVrLittleEndian);
        }

        /// <summary>
        /// Turns uncompressed 8-bit RGB pixel data into MONOCHROME2 (luminance); other images are left as they are.
        /// </summary>
        public static void ConvertRGBToMonochrome(ref DicomFile dicomFile)
        {
            var dataSet = dicomFile.DataSet;
            // Missing pixel data or photometric interpretation throws, unlike a non-RGB image,
            // which returns without change.
            if (!dataSet.Contains(DicomTags.PixelData) || !dataSet.Contains(PhotometricInterpretation))
            {
                throw new InvalidOperationException("No pixel data or photometric interpretation.");
            }

            if (dataSet[PhotometricInterpretation].GetString(0, string.Empty) != "RGB")
            {
                return;
            }

            // A missing, unparsable, zero or negative frame count is treated as one frame.
            int frames = Math.Max(1, Number(dataSet[DicomTags.NumberOfFrames], 1));
            int pixels = Number(dataSet[Rows], 0) * Number(dataSet[Columns], 0) * frames;
            var rgb = dataSet[DicomTags.PixelData].Values as byte[];
            // Rejects depths other than 8 bits, pixel data not held as a byte array, and buffers
            // shorter than rows*columns*frames*3.
            if (Number(dataSet[BitsAllocated], 0) != 8 || rgb == null || rgb.Length < pixels * 3)
            {
                throw new NotSupportedException("Only uncompressed 8-bit RGB pixel data can be converted.");
            }

            bool planar = Number(dataSet[PlanarConfiguration], 0) == 1;
            // With zero rows or columns, pixels is 0, so the loop never runs and never divides by
            // frameSize.
            int frameSize = pixels / frames;
            var grey = new byte[pixels];
            for (int i = 0; i < pixels; i++)
            {
                // frameStart is the byte offset of the pixel's frame (3*frameSize bytes each), and
                // p is its index within that frame. For example, frameSize 4 and i 5 give
                // frameStart 12 and p 1; interleaved data reads R, G, B at 15, 16, 17, and planar
                // data at 13, 17, 21.
                int frameStart = i / frameSize * frameSize * 3, p = i % frameSize;
                int r = planar ? frameStart + p : frameStart + p * 3;
                int step = planar ? frameSize : 1;
                // The weights add up to 1, so the rounded result stays within 0..255.
                grey[i] = (byte)Math.Round(0.299 * rgb[r] + 0.587 * rgb[r + step] + 0.114 * rgb[r + 2 * step]);
            }

            dataSet[SamplesPerPixel].Values = (ushort)1;
            dataSet[PhotometricInterpretation].SetStringValue("MONOCHROME2");
            // PlanarConfiguration only applies to multi-sample images, so it is removed.
            dataSet[DicomTagDictionary.GetDicomTag(PlanarConfiguration)] = null;
            // The bit attributes stay at 8; the buffer shrinks to one byte per pixel.
            dataSet[DicomTags.PixelData].Values = grey;
        }

        private static int Number(DicomAttribute attribute, int defaultValue)
        {
            int value;
            // Reads the first value as text; a missing, empty or non-integer value gives the
            // default.
            return int.TryParse(attribute.GetString(0, string.Empty), out value) ? value : defaultValue;
        }
    }
}
