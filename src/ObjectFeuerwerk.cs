/*
 * Runs a firework rocket as a state machine in mode. Mode 0 waits for Interact, 1 waits for the
 * no-matches message to close, 2 flies the rocket and bursts it, and -1 is idle. Lighting costs
 * one match, marks the item collected and counts toward GameGlobals.firedRockets. The flight uses
 * a random speed, drift and duration picked in Start. It ends by destroying the rocket and
 * spawning a light plus one or two randomly chosen burst effects.
 */
using System;
using Rewired;
using UnityEngine;

public class ObjectFeuerwerk : MonoBehaviour
{
	/// <summary>
	/// 0 ready, 1 showing the no-matches text, 2 in flight, -1 done; any other value does nothing.
	/// </summary>
	public int mode;

	private HighlightableObject highlightFeurwerk;

	private BoxCollider colliderFeuerwerk;

	private GameObject particlesStart;

	public GameObject feuerwehrBallBlue;

	public GameObject feuerwehrBallRed;

	public GameObject feuerwehrBallGreen;

	public GameObject feuerwehrRingBlue;

	public GameObject feuerwehrRingRed;

	public GameObject feuerwehrRingGreen;

	public GameObject explosionLight;

	/// <summary>
	/// Rocket position is tracked here and written to the transform each flight frame.
	/// </summary>
	private float xpos;

	private float ypos;

	private float zpos;

	/// <summary>
	/// Seconds left until the burst, random between 4 and 5.
	/// </summary>
	private float flightTime;

	/// <summary>
	/// Upward speed, starting at 2 to 3 units per second and rising by 2 per second.
	/// </summary>
	private float speed;

	/// <summary>
	/// Sideways drift per second on x and z, each random between -0.2 and 0.2.
	/// </summary>
	private float rndXSpeed;

	private float rndZSpeed;

	private void Start()
	{
		this.highlightFeurwerk = base.GetComponent<HighlightableObject>();
		this.colliderFeuerwerk = base.GetComponent<BoxCollider>();
		// Requires a child named particlesStart, which is switched on at ignition.
		this.particlesStart = base.transform.Find("particlesStart").gameObject;
		this.xpos = base.transform.position.x;
		this.ypos = base.transform.position.y;
		this.zpos = base.transform.position.z;
		this.flightTime = UnityEngine.Random.Range(4f, 5f);
		this.speed = UnityEngine.Random.Range(2f, 3f);
		this.rndXSpeed = UnityEngine.Random.Range(-0.2f, 0.2f);
		this.rndZSpeed = UnityEngine.Random.Range(-0.2f, 0.2f);
	}

	private void Update()
	{
		if (this.mode == 0)
		{
			// Acts only when the highlight reports the object as targeted and Interact was pressed
			// this frame.
			if (this.highlightFeurwerk.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				if (GameGlobals.matches > 0)
				{
					GameGlobals.matches--;
					this.particlesStart.SetActive(true);
					this.colliderFeuerwerk.enabled = false;
					MasterAudio.soundInRoomPlayAtPositionAndFollowTransform("fireworkStart", base.transform, Vector3.zero, 1f, 0.01f, 0);
					// The item is flagged collected at ignition, before the flight, and the rocket
					// counter goes up.
					GameGlobals.itemCollected[base.gameObject.GetComponent<ItemID>().itemID] = true;
					GameGlobals.firedRockets++;
					// The test is >=, so the voiced text and the achievement call repeat for every
					// rocket from the tenth on.
					if (GameGlobals.firedRockets >= 10)
					{
						GameGlobals.hudDisplay.showQuestText = true;
						GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_29", true);
						GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_29, 1f);
						GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
						GameGlobals.mainGame.steamworks.SetAchievement("ACH_0007_FIREWORK");
					}
					this.mode = 2;
				}
				else
				{
					// With no matches, a voiced message is shown and the collider stays off until
					// the HUD text closes, which mode 1 watches for.
					GameGlobals.hudDisplay.showQuestText = true;
					GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_05", true);
					GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_05, 1f);
					GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
					this.colliderFeuerwerk.enabled = false;
					this.mode = 1;
				}
			}
		}
		else if (this.mode == 1)
		{
			// Re-arms once the HUD stops showing quest text, whichever text that is.
			if (!GameGlobals.hudDisplay.showQuestText)
			{
				this.colliderFeuerwerk.enabled = true;
				this.mode = 0;
			}
		}
		else if (this.mode == 2)
		{
			// Height after T seconds is s·T + T² for start speed s. Example: s = 2 and T = 4 gives
			// 8 + 16 = 24 units.
			this.ypos += Time.deltaTime * this.speed;
			this.xpos += Time.deltaTime * this.rndXSpeed;
			this.zpos += Time.deltaTime * this.rndZSpeed;
			this.speed += Time.deltaTime * 2f;
			this.flightTime -= Time.deltaTime;
			if (this.flightTime < 0f)
			{
				// Destroy is deferred to the end of the frame, so base.transform can still be used
				// to place the effects below.
				UnityEngine.Object.Destroy(base.gameObject);
				GameObject explosion = UnityEngine.Object.Instantiate<GameObject>(this.explosionLight);
				explosion.transform.position = base.transform.position;
				explosion.SetActive(true);
				// The integer Range excludes 15, so the cases run 0 to 14. Cases 0–2 and 9–14 give
				// one ball, with each colour 3 times in 15. Cases 3–5 give one ring, and 6–8 give
				// two rings of different colours.
				switch (UnityEngine.Random.Range(0, 15))
				{
				case 0:
					explosion = UnityEngine.Object.Instantiate<GameObject>(this.feuerwehrBallBlue);
					explosion.transform.position = base.transform.position;
					// Each burst effect is destroyed 5.5 seconds after it spawns.
					UnityEngine.Object.Destroy(explosion, 5.5f);
					break;
				case 1:
					explosion = UnityEngine.Object.Instantiate<GameObject>(this.feuerwehrBallRed);
					explosion.transform.position = base.transform.position;
					UnityEngine.Object.Destroy(explosion, 5.5f);
					break;
				case 2:
					explosion = UnityEngine.Object.Instantiate<GameObject>(this.feuerwehrBallGreen);
					explosion.transform.position = base.transform.position;
					UnityEngine.Object.Destroy(explosion, 5.5f);
					break;
				case 3:
					explosion = UnityEngine.Object.Instantiate<GameObject>(this.feuerwehrRingBlue);
					explosion.transform.position = base.transform.position;
					// Rings get a random orientation with each Euler angle from 0 to 180; balls
					// keep the prefab rotation.
					explosion.transform.localEulerAngles = new Vector3(UnityEngine.Random.Range(0f, 180f), UnityEngine.Random.Range(0f, 180f), UnityEngine.Random.Range(0f, 180f));
					UnityEngine.Object.Destroy(explosion, 5.5f);
					break;
				case 4:
					explosion = UnityEngine.Object.Instantiate<GameObject>(this.feuerwehrRingRed);
					explosion.transform.position = base.transform.position;
					explosion.transform.localEulerAngles = new Vector3(UnityEngine.Random.Range(0f, 180f), UnityEngine.Random.Range(0f, 180f), UnityEngine.Random.Range(0f, 180f));
					UnityEngine.Object.Destroy(explosion, 5.5f);
					break;
				case 5:
					explosion = UnityEngine.Object.Instantiate<GameObject>(this.feuerwehrRingGreen);
					explosion.transform.position = base.transform.position;
					explosion.transform.localEulerAngles = new Vector3(UnityEngine.Random.Range(0f, 180f), UnityEngine.Random.Range(0f, 180f), UnityEngine.Random.Range(0f, 180f));
					UnityEngine.Object.Destroy(explosion, 5.5f);
					break;
				case 6:
					explosion = UnityEngine.Object.Instantiate<GameObject>(this.feuerwehrRingBlue);
					explosion.transform.position = base.transform.position;
					explosion.transform.localEulerAngles = new Vector3(UnityEngine.Random.Range(0f, 180f), UnityEngine.Random.Range(0f, 180f), UnityEngine.Random.Range(0f, 180f));
					UnityEngine.Object.Destroy(explosion, 5.5f);
					explosion = UnityEngine.Object.Instantiate<GameObject>(this.feuerwehrRingRed);
					explosion.transform.position = base.transform.position;
					explosion.transform.localEulerAngles = new Vector3(UnityEngine.Random.Range(0f, 180f), UnityEngine.Random.Range(0f, 180f), UnityEngine.Random.Range(0f, 180f));
					UnityEngine.Object.Destroy(explosion, 5.5f);
					break;
				case 7:
					explosion = UnityEngine.Object.Instantiate<GameObject>(this.feuerwehrRingRed);
					explosion.transform.position = base.transform.position;
					explosion.transform.localEulerAngles = new Vector3(UnityEngine.Random.Range(0f, 180f), UnityEngine.Random.Range(0f, 180f), UnityEngine.Random.Range(0f, 180f));
					UnityEngine.Object.Destroy(explosion, 5.5f);
					explosion = UnityEngine.Object.Instantiate<GameObject>(this.feuerwehrRingGreen);
					explosion.transform.position = base.transform.position;
					explosion.transform.localEulerAngles = new Vector3(UnityEngine.Random.Range(0f, 180f), UnityEngine.Random.Range(0f, 180f), UnityEngine.Random.Range(0f, 180f));
					UnityEngine.Object.Destroy(explosion, 5.5f);
					break;
				case 8:
					explosion = UnityEngine.Object.Instantiate<GameObject>(this.feuerwehrRingGreen);
					explosion.transform.position = base.transform.position;
					explosion.transform.localEulerAngles = new Vector3(UnityEngine.Random.Range(0f, 180f), UnityEngine.Random.Range(0f, 180f), UnityEngine.Random.Range(0f, 180f));
					UnityEngine.Object.Destroy(explosion, 5.5f);
					explosion = UnityEngine.Object.Instantiate<GameObject>(this.feuerwehrRingBlue);
					explosion.transform.position = base.transform.position;
					explosion.transform.localEulerAngles = new Vector3(UnityEngine.Random.Range(0f, 180f), UnityEngine.Random.Range(0f, 180f), UnityEngine.Random.Range(0f, 180f));
					UnityEngine.Object.Destroy(explosion, 5.5f);
					break;
				case 9:
					explosion = UnityEngine.Object.Instantiate<GameObject>(this.feuerwehrBallBlue);
					explosion.transform.position = base.transform.position;
					UnityEngine.Object.Destroy(explosion, 5.5f);
					break;
				case 10:
					explosion = UnityEngine.Object.Instantiate<GameObject>(this.feuerwehrBallRed);
					explosion.transform.position = base.transform.position;
					UnityEngine.Object.Destroy(explosion, 5.5f);
					break;
				case 11:
					explosion = UnityEngine.Object.Instantiate<GameObject>(this.feuerwehrBallGreen);
					explosion.transform.position = base.transform.position;
					UnityEngine.Object.Destroy(explosion, 5.5f);
					break;
				case 12:
					explosion = UnityEngine.Object.Instantiate<GameObject>(this.feuerwehrBallBlue);
					explosion.transform.position = base.transform.position;
					UnityEngine.Object.Destroy(explosion, 5.5f);
					break;
				case 13:
					explosion = UnityEngine.Object.Instantiate<GameObject>(this.feuerwehrBallRed);
					explosion.transform.position = base.transform.position;
					UnityEngine.Object.Destroy(explosion, 5.5f);
					break;
				case 14:
					explosion = UnityEngine.Object.Instantiate<GameObject>(this.feuerwehrBallGreen);
					explosion.transform.position = base.transform.position;
					UnityEngine.Object.Destroy(explosion, 5.5f);
					break;
				}
				// -1 matches no branch, so nothing more happens before the pending Destroy.
				this.mode = -1;
			}
			base.transform.position = new Vector3(this.xpos, this.ypos, this.zpos);
		}
	}
}
