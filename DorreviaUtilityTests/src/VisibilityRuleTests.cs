using System.Collections.Concurrent;
using System.Collections.Generic;
using Dorrevia.Framework;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Dorrevia.Utility.Tests
{
    [TestClass()]
    public class VisibilityRuleTests
    {
        private readonly VisibilityRule mVisibilityRule = new VisibilityRule();

        [TestInitialize]
        public void Init()
        {
            mVisibilityRule.InitVisibility("", "", "", "", null, null);
        }

        /// <summary>
        /// A rule that is not valid expression syntax adds no result and does not throw, so the
        /// results already computed for the other rules of the batch are kept.
        /// </summary>
        [TestMethod()]
        public void computeVisibilityRuleSyntaxErrorTest()
        {
            List<string> results = new List<string> { "V:Id_1" };

            mVisibilityRule.computeVisibilityRule("Id_2", "(1 == 1", ref results);
            mVisibilityRule.setEnumRule(new ConcurrentDictionary<string, IParameter>(), "Id_3", "1$(1 == 1", ref results);

            CollectionAssert.AreEqual(new List<string> { "V:Id_1" }, results);
        }
    }
}
