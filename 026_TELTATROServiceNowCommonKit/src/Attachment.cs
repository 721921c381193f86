/*
 * Maps an attachment record to and from its wire form. Each field is kept as a string
 * (DownloadLink as a Uri) under its snake_case DataMember name. Each typed property marked
 * IgnoreDataMember parses that string again on every read, so no typed value is cached or
 * serialized. The type argument only flows into the SysCommon base.
 */
using System;
using System.Drawing;
using System.Net.Mime;
using System.Runtime.Serialization;
namespace TELTATRO.ServiceNowCommonKit
{
    [DataContract]
	public class Attachment<T> : SysCommon<T>
    {
        [DataMember(Name = "table_sys_id", EmitDefaultValue = false)]
        public String TableSysId { get; set; }

        [DataMember(Name = "size_bytes", EmitDefaultValue = false)]
        public String SizeInBytesLiteral { get; set; }

        /// <summary>
        /// Read-only. Convert.ToInt32 gives 0 when the literal is null and throws FormatException
        /// for text such as "12.5", so a missing size_bytes reads as zero.
        /// </summary>
        [IgnoreDataMember]
        public Int32 SizeInBytes
        {
            get => Convert.ToInt32(SizeInBytesLiteral);
        }

        [DataMember(Name = "file_name", EmitDefaultValue = false, IsRequired = true)]
        public String FileName { get; set; }

        [DataMember(Name = "download_link", EmitDefaultValue = false)]
        public Uri DownloadLink { get; set; }

        [DataMember(Name = "image_height", EmitDefaultValue = false)]
        public String ImageHeightLiteral { get; set; }

        [IgnoreDataMember]
        public Int32 ImageHeight
        {
            get => Convert.ToInt32(ImageHeightLiteral);
        }

        [DataMember(Name = "image_width", EmitDefaultValue = false)]
        public String ImageWidthLiteral { get; set; }

        [IgnoreDataMember]
        public Int32 ImageWidth
        {
            get => Convert.ToInt32(ImageWidthLiteral);
        }

        [DataMember(Name = "compressed", EmitDefaultValue = false)]
        public String CompressedLiteral { get; set; }

        /// <summary>
        /// Convert.ToBoolean accepts only "true" or "false" in any letter case. A null literal
        /// gives false, and "1" throws.
        /// </summary>
        [IgnoreDataMember]
        public Boolean Compressed
        {
            get => Convert.ToBoolean(CompressedLiteral);
        }

        [DataMember(Name = "average_image_color", EmitDefaultValue = false)]
        public String AverageImageColorLiteral { get; set; }

        /// <summary>
        /// ColorTranslator.FromHtml takes "#RRGGBB" or a color name. A null literal gives
        /// Color.Empty.
        /// </summary>
        [IgnoreDataMember]
        public Color AverageImageColor
        {
            get => ColorTranslator.FromHtml(AverageImageColorLiteral);
        }

        [DataMember(Name = "table_name", EmitDefaultValue = false)]
        public String TableName { get; set; }

        [DataMember(Name = "content_type", EmitDefaultValue = false)]
        public String ContentTypeLiteral { get; set; }

        /// <summary>
        /// Builds a new ContentType on each read. A null literal throws ArgumentNullException, and
        /// a malformed one throws FormatException.
        /// </summary>
        [IgnoreDataMember]
        public ContentType ContentType
        {
            get => new ContentType(ContentTypeLiteral);
        }

        [DataMember(Name = "size_compressed", EmitDefaultValue = false)]
        public String SizeCompressedLiteral { get; set; }

        [IgnoreDataMember]
        public Int32 SizeCompressed
        {
            get => Convert.ToInt32(SizeCompressedLiteral);
        }
    }
}
