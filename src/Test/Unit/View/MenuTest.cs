/*
 * Test picked up by TestMain.Run; Action sleeps four seconds, then returns matching empty strings.
 */
using System;
using System.Threading;
using TypePal.Services;

namespace TypePal.Test.Unit.View
{
	class MenuTest
	{
		public static string testName = "菜单";

		public static TestMain.TestResult Action()
		{
			Thread.Sleep(4000);

			return new TestMain.TestResult { Project = testName, actual = "", expected = "" };
		}
	}
}
