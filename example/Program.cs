using System;
using Newtonsoft.Json;
using Rennonex.Analyzer;

// Reads one VideoQualityInfo object from standard input and writes it back to standard output.
VideoQualityInfo videoQualityInfo = new VideoQualityInfo();
videoQualityInfo.ReadJson(new JsonTextReader(Console.In));

JsonTextWriter jsonTextWriter = new JsonTextWriter(Console.Out);
videoQualityInfo.WriteJson(jsonTextWriter);
jsonTextWriter.Flush();
Console.WriteLine();
