/*
 * Callback that hands received bytes to a handler as a buffer and a length.
 */
using System;

namespace Dorrevia.Framework
{
    public interface IReceiveCallBack
    {
        void ReadHandler(byte[] Buffer, int Length);
    }
}
