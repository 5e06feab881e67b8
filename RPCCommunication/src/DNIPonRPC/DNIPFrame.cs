/*
 * Holds the parts of one DNIP frame as plain fields, each filled from the DNIPonRPC constants: DLE
 * and SOF, then a FrameData with control, frame number, size and message, then fc and the closing
 * DLE EOF. The message constructor copies the caller's bytes, so later changes to the caller's
 * array do not reach the frame.
 */
using System;

namespace DNIPonRPC
{
    [Serializable()]
    public class DNIPFrame
    {
        public class FrameData
        {
            public byte control;
            public byte frameNo;
            public int size;
            public Byte[] message;

            public FrameData()
            {
                control = DNIPonRPC.RPC;
                frameNo = DNIPonRPC.FF;
                size = 0;
                // An empty frame still gets a zero-length array rather than null, so size and
                // message.Length agree.
                message = new byte[size];
            }
            public FrameData(Byte[] message)
            {
                control = DNIPonRPC.RPC;
                frameNo = DNIPonRPC.FF;
                // A null message throws here when Length is read.
                size = message.Length;
                this.message = new Byte[size];
                Array.Copy(message, this.message, size);
            }
        }

        public byte dleStart;
        public byte sof;
        public FrameData data;
        public int fc;
        public byte dleStop;
        public byte eof;

        public DNIPFrame()
        {
            dleStart = DNIPonRPC.DLE;
            sof = DNIPonRPC.SOF;
            data = new FrameData();
            fc = DNIPonRPC.FC;
            dleStop = DNIPonRPC.DLE;
            eof = DNIPonRPC.EOF;
        }

        public DNIPFrame(Byte[] message)
        {
            dleStart = DNIPonRPC.DLE;
            sof = DNIPonRPC.SOF;
            data = new FrameData(message);
            fc = DNIPonRPC.FC;
            dleStop = DNIPonRPC.DLE;
            eof = DNIPonRPC.EOF;
        }
    }
}
