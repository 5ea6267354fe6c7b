/*
 * Holds the format, duration, size and an optional linked media file for one video, and serializes
 * them as a JSON object tagged with "$type". The nested File object is rebuilt by reading its
 * "$type" name, creating that type from the Rennonex.Downloader assembly and handing the reader to
 * the new object's own ReadJson.
 */
using System;
using System.Reflection;
using Newtonsoft.Json;
using Rennonex.Common;
using Rennonex.Downloader;

namespace Rennonex.Analyzer;

public class VideoQualityInfo : IJsonSerializable
{
    internal string FormatName { get; set; }
    internal double Duration { get; set; }
    internal long Size { get; set; }
    internal MediaLink File { get; set; }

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
                case nameof(FormatName):
                    FormatName = jsonTextReader.ReadAsString();
                    break;
                
                case nameof(Duration):
                    jsonTextReader.Read();
                    Duration = (double)jsonTextReader.Value;
                    break;
                
                case nameof(Size):
                    // The size token is unboxed as long, so it must be a JSON integer.
                    jsonTextReader.Read();
                    Size = (long)jsonTextReader.Value;
                    break;
                
                case nameof(File):

                    // These two reads step past the File object's StartObject and its first
                    // property name. This expects "$type" to be that first property, as the
                    // WriteJson methods here write it.
                    jsonTextReader.Read();
                    jsonTextReader.Read();

                    string typeName = jsonTextReader.ReadAsString();
                    // The type name is resolved only inside the Rennonex.Downloader assembly.
                    Assembly assembly = Assembly.Load("Rennonex.Downloader");

                    File = (MediaLink)Activator.CreateInstance(assembly.GetType(typeName)!);
                    // The created object reads the rest of the nested properties. If File's
                    // closing EndObject were left unread, the outer loop would stop at it.
                    File.ReadJson(jsonTextReader);
                    break;
            }
        }
    }

    public void WriteJson(JsonTextWriter jsonTextWriter)
    {
        jsonTextWriter.WriteStartObject();

        jsonTextWriter.WritePropertyName("$type");
        jsonTextWriter.WriteValue(GetType().ToString());

        jsonTextWriter.WritePropertyName(nameof(FormatName));
        jsonTextWriter.WriteValue(FormatName);

        jsonTextWriter.WritePropertyName(nameof(Duration));
        jsonTextWriter.WriteValue(Duration);

        jsonTextWriter.WritePropertyName(nameof(Size));
        jsonTextWriter.WriteValue(Size);

        if (File != null)
        {
            jsonTextWriter.WritePropertyName(nameof(File));
            File.WriteJson(jsonTextWriter);
        }

        jsonTextWriter.WriteEndObject();
    }
}
