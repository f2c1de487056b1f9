/*
 * Decodes a serial envelope one byte at a time: each ParseByte call advances a state machine
 * through start byte, frame type, length, data and checksum, writing every accepted byte into
 * moParsedFrame at its envelope position. ParseResult, DetailedParseError and ParsedFrame report
 * the outcome. Once a frame succeeds or fails, every further byte is rejected until ResetParser
 * runs, which also starts a new SerCommFrame so a frame already handed out is not overwritten.
 */
namespace CommPackets
{
    internal class SerCommFrameParser : FrameParser
    {
        public enum ParseError
        {ParseOK, ParseFailSTX, ParseFail0x01, ParseWrongChecksum
        }

        /// <summary>
        /// The constructor leaves the state at its default, the first member ExpectingSTX.
        /// </summary>
        enum PrivateParseState
        {
            ExpectingSTX, Expecting0x01or0x40, ExpectingLEN, ExpectingDATA, ExpectingCHK, ParseSuccess, ParseFail
        }

        public SerCommFrameParser()
        {
            // Create a new empty SerCommFrame
            moParsedFrame = new SerCommFrame();
        }
        /// <summary>
        /// Returns true while a byte is accepted, including the checksum byte that completes a
        /// valid frame, and false on a mismatch or once the frame is finished; e.g. 02 01 02 AA BB
        /// and the right checksum return true six times, leaving ParseResult at ParseSuccess.
        /// </summary>
        public override bool ParseByte(byte b)
        {
            switch (mePrivateParserState)
            {
                case PrivateParseState.ExpectingSTX:
                    // There is no resynchronisation: a first byte other than 0x02 fails the whole
                    // parse.
                    if (b != 0x02)
                    {
                        // not the STX we're expecting...we've failed
                        meParseStatus = ParseStatus.ParseFail;
                        meParseError = ParseError.ParseFailSTX;
                        mePrivateParserState = PrivateParseState.ParseFail;
                        return false;
                    }
                    else
                    {
                        // got the right char, add it to the Parsed frame and update the mini state
                        mePrivateParserState = PrivateParseState.Expecting0x01or0x40;
                        moParsedFrame[0] = b;
                        return true;
                    }


                case PrivateParseState.Expecting0x01or0x40:
                    // Both 0x01 and 0x40 are accepted here, although SerCommFrame itself writes
                    // 0x01.
                    if (b != 0x01 && b != 0x40)
                    {
                        // not the FrameID we're expecting...we've failed
                        meParseStatus = ParseStatus.ParseFail;
                        meParseError = ParseError.ParseFail0x01;
                        mePrivateParserState = PrivateParseState.ParseFail;
                        return false;
                    }
                    else
                    {
                        // got the right char, add it to the Parsed frame and update the mini state
                        mePrivateParserState = PrivateParseState.ExpectingLEN;
                        moParsedFrame[1] = b;
                        return true;
                    }



                case PrivateParseState.ExpectingLEN:
                    // Written through the indexer, not the Length property, so no checksum is
                    // computed over the incomplete frame.
                    moParsedFrame[SerCommFrame.LEN_INDEX] = b;
                    // A zero length skips straight to the checksum byte.
                    if (b > 0)
                    {
                        miParseDataBytes = 0;
                        mePrivateParserState = PrivateParseState.ExpectingDATA;
                    }
                    else
                        mePrivateParserState = PrivateParseState.ExpectingCHK;
                    return true;

                case PrivateParseState.ExpectingDATA:
                    moParsedFrame[SerCommFrame.DATA_INDEX + miParseDataBytes] = b;
                    miParseDataBytes += 1;
                    // moParsedFrame.Length reads the length byte stored earlier, so with LEN 2 the
                    // data goes to indexes 3 and 4 before the checksum is expected.
                    if (miParseDataBytes == moParsedFrame.Length)
                    {
                        mePrivateParserState = PrivateParseState.ExpectingCHK;
                    }
                    return true;

                case PrivateParseState.ExpectingCHK:
                    // The Checksum setter puts the byte at DATA_INDEX + Length, the slot
                    // VerifyChecksum compares against.
                    moParsedFrame.Checksum = b;
                    if (moParsedFrame.VerifyChecksum())
                    {
                        meParseStatus = ParseStatus.ParseSuccess;
                        mePrivateParserState = PrivateParseState.ParseSuccess;
                        return true;
                    }
                    else
                    {
                        meParseStatus = ParseStatus.ParseFail;
                        meParseError = ParseError.ParseWrongChecksum;
                        mePrivateParserState = PrivateParseState.ParseFail;
                        return false;
                    }

                // Finished states ignore input until ResetParser runs.
                case PrivateParseState.ParseFail:
                    return false;

                case PrivateParseState.ParseSuccess:
                    return false;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Must be called after each completed or failed frame before the next one is parsed.
        /// </summary>
        public override void ResetParser()
        {
            mePrivateParserState = PrivateParseState.ExpectingSTX;
            meParseStatus = ParseStatus.ParseInProgress;
            meParseError = ParseError.ParseOK;
            moParsedFrame = new SerCommFrame();
            miParseDataBytes = 0;
        }

        /// <summary>
        /// After ResetParser this reads ParseInProgress until the checksum byte or a mismatch
        /// settles it.
        /// </summary>
        public override ParseStatus ParseResult
        {
            get
            {
                return meParseStatus;
            }
        }

        public ParseError DetailedParseError
        {
            get
            {
                return meParseError;
            }
        }

        public override CommFrame ParsedFrame
        {
            get
            {
                return moParsedFrame;
            }
        }

        private int miParseDataBytes;
        private PrivateParseState mePrivateParserState;
        private ParseError meParseError;
        private ParseStatus meParseStatus;
        private SerCommFrame moParsedFrame;
    }
}
