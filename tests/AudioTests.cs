// Tests of the audio system as the main scene builds it: a sound started through MasterAudio is heard and goes when it ends.
using UnityEngine;
using Xunit;

public class AudioTests
{
	[Fact]
	public void SoundIsPrintedAndDestroyedWhenItsClipEnds()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameObject sound = MasterAudio.sound2DPlayClip("clownLaughLong", "nf_clown_laugh_01", 1f, 0f);
		Assert.True(Game.Printed("[sound] nf_clown_laugh_01"));
		Assert.False(Game.WaitFor(() => sound == null, 1.5f));
		Assert.True(Game.WaitFor(() => sound == null, 1f));
	}
}
