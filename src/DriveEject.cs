/*
 * Opens and closes the door of drive F through the Windows MCI string interface. Awake opens the
 * drive under the alias driveF, T ejects the tray, C closes it, and the device is closed on
 * destroy.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Text;

public class DriveEject : MonoBehaviour {
	
	/// <summary>
	/// 0 while the door is taken as closed, 1 after T ejected it; each key only works in its
	/// matching mode.
	/// </summary>
	int mode;
	
	[DllImport("winmm.dll")]
	private static extern long mciSendStringA(string command, StringBuilder returnValue, int returnLength, System.IntPtr winHandle);
	
	// Use this for initialization
	void Awake () {
		InitCDRom("F");
		this.mode = 0;
	}
	
	// Update is called once per frame
	void Update () {

		if (this.mode == 0 && Input.GetKeyDown (KeyCode.T)) {
			this.OpenCDRom("F");
			this.mode = 1;
		} 
		if (this.mode == 1 && Input.GetKeyDown (KeyCode.C)) {
			this.CloseCDRom("F");
			this.mode = 0;
		}
	}
	
	void OnDestroy () {
		this.SendMCICommand("close driveF");
	}
	
	private void InitCDRom(string driveLetter) {
		this.SendMCICommand("open " + driveLetter + ": type cdaudio alias drive" + driveLetter);
	}
	
	private void OpenCDRom(string driveLetter) {
		this.SendMCICommand("set drive" + driveLetter + " door open");
	}
	
	private void CloseCDRom(string driveLetter){
		this.SendMCICommand("set drive" + driveLetter + " door closed");
	}
	
	private string SendMCICommand(string command) {
		StringBuilder returnValue = new StringBuilder(256);
		mciSendStringA(command, returnValue, 256, System.IntPtr.Zero);
		return returnValue.ToString();
	}
}
