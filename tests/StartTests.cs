/*
 * Runs the example program end to end and expects exit code 0.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void ExampleRunsTheStartToTheSummary()
	{
		Assert.Equal(0, Program.Main());
	}
}
