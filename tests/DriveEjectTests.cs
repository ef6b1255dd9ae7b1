using System.Runtime.InteropServices;
using System.Text;
using Xunit;

public class DriveEjectTests
{
	[DllImport("winmm.dll")]
	static extern long mciSendStringA(string command, StringBuilder returnValue, int returnLength, System.IntPtr winHandle);

	static string Door()
	{
		StringBuilder state = new StringBuilder(256);
		mciSendStringA("status driveF door", state, 256, System.IntPtr.Zero);
		return state.ToString();
	}

	[Fact]
	public void TOpensAndCClosesTheTray()
	{
		Game.Play(0);
		Commands.Run("press T");
		Assert.Equal("open", Door());
		Commands.Run("press C");
		Assert.Equal("closed", Door());
	}
}
