/*
 * Checks that a new run starts in SceneIntro and shows SceneMain a second later.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void TheIntroHandsOverToSceneMain()
	{
		using (HostRun run = new HostRun())
		{
			Assert.Contains("scene: SceneIntro", run.Run());
			Assert.Contains("scene: SceneMain", run.Run("wait 1"));
		}
	}
}
