/*
 * Holds public fields that tests store returned values in before asserting on them.
 */
using System;
using System.Security.Cryptography;

namespace Dorrevia.T4CClientTests
{
    public class Mock_T4CClient
    {
        public Int32 CLIENT_MOCK_Result = new int();
        public string CLIENT_MOCK_Extension = string.Empty;
    }

}
