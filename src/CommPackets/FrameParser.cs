namespace CommPackets
{
    public enum ParseStatus
    {
        ParseInProgress, ParseSuccess, ParseFail
    }

    /// <summary>
    /// Builds one frame from bytes fed one at a time; ResetParser starts the next frame.
    /// </summary>
    public abstract class FrameParser
    {
        public abstract bool ParseByte(byte b);
        public abstract void ResetParser();
        public abstract ParseStatus ParseResult { get; }
        public abstract CommFrame ParsedFrame { get; }
    }
}
