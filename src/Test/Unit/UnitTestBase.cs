/*
 * Test found by TestMain.Run through testName; Action sleeps one second, then returns its values.
 */
using System;

namespace TypePal.Test.Unit
{
	class UnitTestBase
	{
		public static string testName = "基本功能";

		public static TestMain.TestResult Action()
		{
            System.Threading.Thread.Sleep(1000);
			return new TestMain.TestResult { Project = testName, actual = "1", expected = "" };
		}
	}
}
