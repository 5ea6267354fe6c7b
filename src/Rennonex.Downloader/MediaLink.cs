using Newtonsoft.Json;
using Rennonex.Common;

namespace Rennonex.Downloader;

/// <summary>
/// The link to a media file. Readers create it by the name in its "$type" property, so it keeps
/// the default constructor.
/// </summary>
public class MediaLink : IJsonSerializable
{
    internal string Url { get; set; }

    /// <summary>
    /// Reads property/value pairs until the first EndObject, skipping names it does not know.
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
                case nameof(Url):
                    Url = jsonTextReader.ReadAsString();
                    break;
            }
        }
    }

    public void WriteJson(JsonTextWriter jsonTextWriter)
    {
        // "$type" comes first: VideoQualityInfo.ReadJson reads it there to create this type.
        jsonTextWriter.WriteStartObject();

        jsonTextWriter.WritePropertyName("$type");
        jsonTextWriter.WriteValue(GetType().ToString());

        jsonTextWriter.WritePropertyName(nameof(Url));
        jsonTextWriter.WriteValue(Url);

        jsonTextWriter.WriteEndObject();
    }
}
