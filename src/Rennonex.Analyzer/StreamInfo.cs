/*
 * Holds the properties of one media stream and converts them to and from a JSON object through a
 * hand-written Newtonsoft.Json reader and writer. WriteJson puts a "$type" name first, then the
 * codec fields, then only those optional numeric fields that have values. ReadJson reads back the
 * same property names and leaves any absent optional field null.
 */
using Newtonsoft.Json;
using Rennonex.Common;

namespace Rennonex.Analyzer;

internal class StreamInfo : IJsonSerializable
{
    internal string CodecName { get; set; }
    internal CodecType CodecType { get; set; }
    internal int? Width { get; set; }
    internal int? Height { get; set; }
    internal int? BitRate { get; set; }
    internal int? Channels { get; set; }
    internal double? Duration { get; set; }

    /// <summary>
    /// Reads tokens until the first EndObject, so it suits a flat object. The StartObject token and
    /// the values of unmatched names such as "$type" are skipped because they are not property
    /// names.
    /// </summary>
    public void ReadJson(JsonTextReader jsonTextReader)
    {
        while (jsonTextReader.Read())
        {
            if (jsonTextReader.TokenType == JsonToken.EndObject)
                break;

            if (jsonTextReader.TokenType != JsonToken.PropertyName)
                continue;

            string propertyName = (string)jsonTextReader.Value;
            switch (propertyName)
            {
                case nameof(CodecName):
                    CodecName = jsonTextReader.ReadAsString();
                    break;
                
                case nameof(CodecType):
                    // A JSON null here yields CodecType 0 through GetValueOrDefault.
                    CodecType = (CodecType)jsonTextReader.ReadAsInt32().GetValueOrDefault();
                    break;
                
                case nameof(Height):
                    Height = jsonTextReader.ReadAsInt32();
                    break;
                
                case nameof(Width):
                    Width = jsonTextReader.ReadAsInt32();
                    break;
                
                case nameof(BitRate):
                    BitRate = jsonTextReader.ReadAsInt32();
                    break;
                
                case nameof(Channels):
                    Channels = jsonTextReader.ReadAsInt32();
                    break;
                
                case nameof(Duration):
                    // Read moves to the value token and its Value is unboxed as double, so the
                    // token must be a floating-point number, which is what WriteJson emits for a
                    // double.
                    jsonTextReader.Read();
                    Duration = (double)jsonTextReader.Value;
                    break;
            }
        }
    }

    public void WriteJson(JsonTextWriter jsonTextWriter)
    {
        jsonTextWriter.WriteStartObject();

        jsonTextWriter.WritePropertyName("$type");
        jsonTextWriter.WriteValue(GetType().ToString());

        jsonTextWriter.WritePropertyName(nameof(CodecName));
        jsonTextWriter.WriteValue(CodecName);

        jsonTextWriter.WritePropertyName(nameof(CodecType));
        jsonTextWriter.WriteValue((int)CodecType);

        // Null optional fields are left out rather than written as JSON nulls, so a round trip
        // through ReadJson keeps them null.
        if (Duration != null)
        {
            jsonTextWriter.WritePropertyName(nameof(Duration));
            jsonTextWriter.WriteValue(Duration);
        }

        if (Width != null)
        {
            jsonTextWriter.WritePropertyName(nameof(Width));
            jsonTextWriter.WriteValue(Width);
        }

        if (Height != null)
        {
            jsonTextWriter.WritePropertyName(nameof(Height));
            jsonTextWriter.WriteValue(Height);
        }

        if (BitRate != null)
        {
            jsonTextWriter.WritePropertyName(nameof(BitRate));
            jsonTextWriter.WriteValue(BitRate);
        }

        if (Channels != null)
        {
            jsonTextWriter.WritePropertyName(nameof(Channels));
            jsonTextWriter.WriteValue(Channels);
        }

        jsonTextWriter.WriteEndObject();
    }
}
