/*
 * Checks the JSON round trip of VideoQualityInfo and StreamInfo. Each test writes an object
 * through its WriteJson into a string, reads that string back into a fresh or pre-filled instance,
 * and then checks both the read members and the raw JSON text. Write and Read are the shared
 * helpers. The text checks pin down the "$type"-first order and which names are left out.
 */
using System.IO;
using Newtonsoft.Json;
using Rennonex.Common;
using Rennonex.Downloader;
using Xunit;

namespace Rennonex.Analyzer.Tests;

public class JsonRoundTripTests
{
    private static string Write(IJsonSerializable value)
    {
        StringWriter stringWriter = new StringWriter();
        value.WriteJson(new JsonTextWriter(stringWriter));
        return stringWriter.ToString();
    }

    /// <summary>
    /// Returns the same instance it was given, typed as T. A test can therefore pre-fill members
    /// and see which ones the JSON leaves untouched.
    /// </summary>
    private static T Read<T>(string json, T value) where T : IJsonSerializable
    {
        value.ReadJson(new JsonTextReader(new StringReader(json)));
        return value;
    }

    [Fact]
    public void VideoQualityInfoComesBackWithItsLinkedFile()
    {
        // Size is 3000000000, which is above Int32.MaxValue (2147483647), so the test covers a
        // value that does not fit in an int.
        VideoQualityInfo written = new VideoQualityInfo
        {
            FormatName = "mp4",
            Duration = 12.5,
            Size = 3000000000,
            File = new MediaLink { Url = "https://example.com/a.mp4" },
        };

        string json = Write(written);
        VideoQualityInfo read = Read(json, new VideoQualityInfo());

        Assert.StartsWith("{\"$type\":\"Rennonex.Analyzer.VideoQualityInfo\",", json);
        // The nested object carries its own "$type" first, the name that MediaLink.WriteJson
        // writes.
        Assert.Contains("\"File\":{\"$type\":\"Rennonex.Downloader.MediaLink\",", json);
        Assert.Equal("mp4", read.FormatName);
        Assert.Equal(12.5, read.Duration);
        Assert.Equal(3000000000, read.Size);
        // Assert.IsType fails unless File came back as a MediaLink.
        Assert.Equal("https://example.com/a.mp4", Assert.IsType<MediaLink>(read.File).Url);
    }

    [Fact]
    public void VideoQualityInfoReadsWithoutFileAndAfterIt()
    {
        string json = Write(new VideoQualityInfo { FormatName = "mkv" });
        Assert.DoesNotContain("File", json);
        Assert.Null(Read(json, new VideoQualityInfo()).File);

        // File comes before FormatName here. MediaLink.ReadJson stops at its own EndObject, so
        // reading must go on to the outer FormatName.
        VideoQualityInfo read = Read(
            "{\"File\":{\"$type\":\"Rennonex.Downloader.MediaLink\",\"Url\":\"u\"},\"FormatName\":\"webm\"}",
            new VideoQualityInfo());
        Assert.Equal("u", read.File.Url);
        Assert.Equal("webm", read.FormatName);
    }

    [Fact]
    public void StreamInfoComesBackAndLeavesOutNullMembers()
    {
        StreamInfo written = new StreamInfo
        {
            CodecName = "aac",
            CodecType = CodecType.Audio,
            Width = 1920,
            Height = 1080,
            BitRate = 128000,
            Channels = 2,
            Duration = 61.25,
        };

        string json = Write(written);
        StreamInfo read = Read(json, new StreamInfo());

        // Audio is expected as the number 1, not as the name.
        Assert.Contains("\"CodecType\":1", json);
        Assert.Equal("aac", read.CodecName);
        Assert.Equal(CodecType.Audio, read.CodecType);
        Assert.Equal(1920, read.Width);
        Assert.Equal(1080, read.Height);
        Assert.Equal(128000, read.BitRate);
        Assert.Equal(2, read.Channels);
        Assert.Equal(61.25, read.Duration);

        json = Write(new StreamInfo { CodecName = "h264" });
        read = Read(json, new StreamInfo());
        foreach (string name in new[] { "Width", "Height", "BitRate", "Channels", "Duration" })
            Assert.DoesNotContain(name, json);
        Assert.Equal("h264", read.CodecName);
        Assert.All(new object[] { read.Width, read.Height, read.BitRate, read.Channels, read.Duration }, Assert.Null);
    }

    [Fact]
    public void StreamInfoKeepsMissingMembersSkipsUnknownNamesAndReadsNullCodecTypeAsVideo()
    {
        // CodecName and Width are absent from the JSON, so their pre-filled values should stay,
        // while "Unknown" is skipped.
        StreamInfo read = Read(
            "{\"Unknown\":7,\"CodecType\":null,\"Height\":480}",
            new StreamInfo { CodecName = "vp9", CodecType = CodecType.Audio, Width = 640 });

        Assert.Equal("vp9", read.CodecName);
        Assert.Equal(640, read.Width);
        Assert.Equal(480, read.Height);
        Assert.Equal(CodecType.Video, read.CodecType);
    }
}
