using Newtonsoft.Json;

namespace Rennonex.Common;

/// <summary>
/// A type that saves and loads itself as a JSON object, "$type" first.
/// </summary>
public interface IJsonSerializable
{
    void ReadJson(JsonTextReader jsonTextReader);

    void WriteJson(JsonTextWriter jsonTextWriter);
}
