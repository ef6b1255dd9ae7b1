/*
 * Estimates how strongly the player reacted to a scare by comparing input activity before and
 * after it. Every 0.05 s it samples WASD keys and mouse movement into two 30-slot ring buffers,
 * and every frame it looks for spikes in mouse speed. shockEffectCreated counts how many slots
 * were active, restarts the buffers from slot 0 and starts a one-second timer. When the timer
 * ends, Update scores the change with getScareValue and multiplies the result by the intensity
 * given. Awake registers the component in GameGlobals.scareDetection.
 */
using UnityEngine;


public class ScareDetection : MonoBehaviour
{

	public bool isBusy;

	public enum ShockPriority {LOW, MEDIUM, HIGH};
	private ScareDetection.ShockPriority shockPriority;

	private float lastMouseX;
	private float lastMouseY;
	private float distance;
	private float speed;
	private float distMax;
	private float speedMax;
	private float[] speedTable;
	private int speedTableIndex;

	public int keyIndex;
	public bool[] keyInput;
	private int numKeyInputs;

	public int mouseIndex;
	public bool[] mouseInput;
	private int numMouseInputs;

	public float threshold = 4f;
	private float recordDelayMouse;
	private bool detectedMouseRise;
	private bool detectedMouseRelease;
	private bool detectedKeyboardRelease;
	/// <summary>
	/// At one sample every 0.05 s, the 30 slots cover about 1.5 s of input.
	/// </summary>
	private int INPUT_FRAMES = 30;

	private float recordDelayKeyboard;

	private float scareCalculationTimer;
	private float scareIntensity;


    private void Awake()
    {
        GameGlobals.scareDetection = gameObject.GetComponent <ScareDetection>();
    }

	private void Start()
	{
		keyInput = new bool[INPUT_FRAMES];
		keyIndex = 0;
		mouseInput = new bool[INPUT_FRAMES];
		mouseIndex = 0;
		threshold = 8f;
		lastMouseX = 0f;
		lastMouseY = 0f;
		speedTable = new float[50];
		speedTableIndex = 0;
		detectedMouseRise = false;
		detectedMouseRelease = false;
		detectedKeyboardRelease = false;
		scareCalculationTimer = -1f;
		shockPriority = ShockPriority.LOW;
		isBusy = false;
	}


	private void getKeyboard()
	{
		recordDelayKeyboard += Time.deltaTime;
		// Subtracting 0.05 instead of resetting to zero carries the remainder forward, but a long
		// frame still records only one sample.
		if (recordDelayKeyboard >= 0.05f) 
		{
			recordDelayKeyboard -= 0.05f;
		} 
		else 
		{
			return;
		}
		if (!Input.GetKey (KeyCode.W) &&
			!Input.GetKey (KeyCode.A) &&
			!Input.GetKey (KeyCode.S) &&
			!Input.GetKey (KeyCode.D)) 
		{
			keyInput [keyIndex] = false; 
			keyIndex = (keyIndex + 1) % INPUT_FRAMES;
		} 
		else 
		{
			keyInput [keyIndex] = true;
			keyIndex = (keyIndex + 1) % INPUT_FRAMES;
		}
	}


	private void getMouseRelease()
	{
		recordDelayMouse += Time.deltaTime;
		if (recordDelayMouse >= 0.05f) 
		{
			recordDelayMouse -= 0.05f;
		} 
		else 
		{
			return;
		}
		float mouseX = Input.GetAxis ("Mouse X");
		float mouseY = Input.GetAxis ("Mouse Y");
		if ( (mouseX > -0.05f && mouseX < 0.05f) && 
			  (mouseY > -0.05f && mouseY < 0.05f)) 
		{
			mouseInput[mouseIndex] = false; 
			mouseIndex = (mouseIndex + 1) % INPUT_FRAMES;
		} 
		else 
		{
			mouseInput[mouseIndex] = true;
			mouseIndex = (mouseIndex + 1) % INPUT_FRAMES;
		}
	}


	/// <summary>
	/// Runs every frame without throttling and keeps the last 50 speeds in a ring. An entry more
	/// than 20 above the average sets detectedMouseRise and is clamped to the average, so the same
	/// spike does not set it again.
	/// </summary>
	private void getMouseRise()
	{
		float mouseX = Input.GetAxis ("Mouse X");
		float mouseY = Input.GetAxis ("Mouse Y");
		float deltaX = Mathf.Abs (lastMouseX - mouseX);
		float deltaY = Mathf.Abs (lastMouseY - mouseY);
		distance = Mathf.Sqrt (deltaX*deltaX + deltaY*deltaY);
		speed = distance/Time.deltaTime;
		speedTable [speedTableIndex] = speed;
		if (speedTableIndex < 49) 
		{
			speedTableIndex++;
		} 
		else 
		{
			speedTableIndex = 0;
		}
		float avg = 0.0f;
		int i = 0;
		for (i=0; i<50; i++) 
		{
			avg += speedTable [i];
		}
		avg /= 50;
		for (i=0; i<50; i++) 
		{
			if (speedTable [i] > avg + 20) 
			{
				speedTable [i] = avg;
				detectedMouseRise = true;
			}
		}
	}


	/// <summary>
	/// While busy, a new shock is ignored unless its priority is higher than the current one; a
	/// higher priority restarts the measurement. Resetting keyIndex and mouseIndex to 0 makes the
	/// buffers count post-shock samples from the start.
	/// </summary>
	public void shockEffectCreated(ScareDetection.ShockPriority newShockPriority, float intensity)
	{
		if ( (isBusy) && 
			 ( ((int)newShockPriority) <= ((int)this.shockPriority) ) )
			return;
		scareIntensity = intensity;
		shockPriority = newShockPriority;
		scareCalculationTimer = 1f;
		detectedMouseRise = false;
		numKeyInputs = 0;
		int i;
		for (i = 0; i < INPUT_FRAMES; i++) 
		{
			if (keyInput [i])
				numKeyInputs++;
		}
		keyIndex = 0;
		numMouseInputs = 0;
		for (i = 0; i < INPUT_FRAMES; i++) 
		{
			if (mouseInput [i])
				numMouseInputs++;
		}
		mouseIndex = 0;
		isBusy = true;
	}

	void Update()
	{
		getKeyboard ();
		getMouseRelease ();
		getMouseRise ();
		if (scareCalculationTimer >= 0) 
		{
			scareCalculationTimer -= Time.deltaTime;
			if (scareCalculationTimer < 0) 
			{
				isBusy = false;
				scareCalculationTimer = -1;
				float scareValue = getScareValue ();
				scareValue = scareValue * scareIntensity;
			}
		}
	}


	/// <summary>
	/// Compares the fraction of active samples before the shock (out of 30) with the fraction since
	/// it (out of keyIndex or mouseIndex). For example, 24 of 30 before is 0.8 and 8 of 20 after is
	/// 0.4; the difference of 0.4 exceeds 0.20, so it counts as a keyboard release and adds 0.25.
	/// The score reaches at most 1.0.
	/// </summary>
	private float getScareValue()
	{
		int i;
		int numInputsAfter = 0;
		for (i = 0; i < keyIndex; i++) 
		{
			if (keyInput [i])
				numInputsAfter++;
		}
		float ratioBefore = (float)numKeyInputs/INPUT_FRAMES;
		float ratioAfter = (float)numInputsAfter/keyIndex;
		if (Mathf.Abs(ratioBefore - ratioAfter) > 0.20f) 
		{
			detectedKeyboardRelease = true;
		} 
		else 
		{
			detectedKeyboardRelease = false;
		}
		numInputsAfter = 0;
		for (i = 0; i < mouseIndex; i++) 
		{
			if (mouseInput [i])
				numInputsAfter++;
		}
		ratioBefore = (float)numMouseInputs/INPUT_FRAMES;
		ratioAfter = (float)numInputsAfter/mouseIndex;
		if (Mathf.Abs(ratioBefore - ratioAfter) > 0.30f) 
		{
			detectedMouseRelease = true;
		} 
		else 
		{
			detectedMouseRelease = false;
		}
		float scared = 0f;
		if (detectedKeyboardRelease) 
		{
			scared = scared + 0.25f;
		}
		if (detectedMouseRelease) 
		{
			scared = scared + 0.25f;
		}
		if (detectedMouseRise) 
		{
			scared = scared + 0.50f;
		}
		detectedMouseRise = false;
		detectedMouseRelease = false;
		detectedKeyboardRelease = false;
		return scared;
	}
}
