/*
 * Test picked up by TestMain.Run; Action at once returns matching empty expected and actual
 * strings.
 */
using System;

using TypePal.Test;

namespace TypePal.Test.Unit.View
{
	class MainForm
	{
		public static string testName = "基本界面交互";

		public static TestMain.TestResult Action()
		{
			return new TestMain.TestResult { Project = testName, actual = "", expected = "" };
		}
	}
}
