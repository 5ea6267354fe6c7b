/*
 * Defines the two codec kinds the analyzer distinguishes: video and audio.
 */
namespace Rennonex.Analyzer
{
    public enum CodecType
    {
        Video,
        Audio,
    }
}
