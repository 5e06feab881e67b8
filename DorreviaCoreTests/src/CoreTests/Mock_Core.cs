/*
 * Test double whose single public integer field holds results that tests record.
 */
namespace Dorrevia.CoreTests
{
    using Dorrevia.Core;

    public class Mock_Core
    {
        public int CORE_MOCK_Result;
    }
}
