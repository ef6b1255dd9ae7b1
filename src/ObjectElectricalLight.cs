/*
 * Drives a light fixture from global per-light tables indexed by itemElectricLightID. Start loads
 * the saved status and wind value, records every child named "lampe", deletes those children and
 * rebuilds them through setLampsPerState from the off, on or destroyed prefab. Update compares
 * lightStatus with lastLightStatus, so other code only has to set lightStatus and the bulbs, shade
 * objects and room light flags follow on the next frame. While GameGlobals.electricalLightEnabled
 * is set, Update also flickers the Light during lightning and switches it on only when the fixture
 * is ON and room culling allows it. Movable fixtures swing by a decaying wind value. Each frame
 * ends by writing status and wind back to the same global arrays Start reads them from.
 */
using System;
using UnityEngine;

public class ObjectElectricalLight : MonoBehaviour
{
	public enum LightStatus
	{
		OFF,
		ON,
		DESTROYED
	}

	public bool hasLampenschirm;

	public bool isMoveable;

	public ObjectWindow[] windows;

	public ObjectElectricalLight.LightStatus lightStatus;

	/// <summary>
	/// Status that the bulbs and room flags were last built for; Update calls setLampsPerState only
	/// when lightStatus differs from it.
	/// </summary>
	private ObjectElectricalLight.LightStatus lastLightStatus;

	public bool changesLightProbeStatus;

	/// <summary>
	/// Extra room indices whose GameGlobals.roomsLightStatus entry follows this light when
	/// changesLightProbeStatus is set; Update reads its Length in that case, so the array must
	/// exist.
	/// </summary>
	public int[] otherRoomIdsToChange;

	public int mode;

	public GameObject lampOff;

	public GameObject lampOn;

	public GameObject lampDestroyed;

	/// <summary>
	/// Slot of this fixture in GameGlobals.electricLightStatus and electricalLightWindIntensity;
	/// every fixture needs its own slot because Update writes to it each frame.
	/// </summary>
	public int itemElectricLightID = -1;

	public bool needsLightbulbs = true;

	/// <summary>
	/// Swing strength, loaded from and saved to the global wind table; open windows raise it, it is
	/// capped at 3 and it decays toward 0.
	/// </summary>
	public float windIntensitiy = 1f;

	public float lightRange = 5f;

	public float lightIntensity = 1f;

	/// <summary>
	/// -1 makes Start look the room up from the fixture position.
	/// </summary>
	public int roomID = -1;

	private Light lightSource;

	private float baseIntensity;

	private HighlightableObject highlight;

	private GameObject[] lamps;

	/// <summary>
	/// Captured bulb transforms, kept in step with lamps, so each rebuilt bulb gets the place,
	/// rotation and scale of the child it replaces.
	/// </summary>
	private Vector3[] lampPos;

	private Quaternion[] lampRot;

	private Vector3[] lampScale;

	private int numLamps;

	private float soundDelay;

	/// <summary>
	/// Player room seen by the last culling check; Start sets it to -1 so that the first check is
	/// not skipped as unchanged.
	/// </summary>
	private int lastRoomID;

	private bool lightCullingEnabled;

	private GameObject lampenschirmAus;

	private GameObject lampenschirmAn;

	private float xAngle;

	private float zAngle;

	/// <summary>
	/// Four phase accumulators that advance at different rates; the sine of each summed pair gives
	/// an irregular swing per axis.
	/// </summary>
	private float xSin1;

	private float xSin2;

	private float zSin1;

	private float zSin2;

	private void Start()
	{
		if (this.roomID == -1)
		{
			this.roomID = GameGlobals.roomInfo.getRoomIDForPosition(base.transform.position);
		}
		this.lastRoomID = -1;
		// Saved codes: 0 is OFF, 1 is ON and any other value is DESTROYED; Update writes 2 for
		// DESTROYED.
		if (GameGlobals.electricLightStatus[this.itemElectricLightID] == 0)
		{
			this.lightStatus = ObjectElectricalLight.LightStatus.OFF;
		}
		else if (GameGlobals.electricLightStatus[this.itemElectricLightID] == 1)
		{
			this.lightStatus = ObjectElectricalLight.LightStatus.ON;
		}
		else
		{
			this.lightStatus = ObjectElectricalLight.LightStatus.DESTROYED;
		}
		this.windIntensitiy = GameGlobals.electricalLightWindIntensity[this.itemElectricLightID];
		// Requires a child named lightsource that carries a Light; without it, Find returns null
		// and the .gameObject access throws.
		this.lightSource = base.gameObject.transform.Find("lightsource").gameObject.GetComponent<Light>();
		this.lightSource.range = this.lightRange;
		this.lightSource.intensity = this.lightIntensity;
		if (this.needsLightbulbs)
		{
			// Three passes: count the lampe children to size the arrays, record each one's
			// transform in child order, then destroy them all.
			this.numLamps = 0;
			foreach (Transform child in base.transform)
			{
				if (child.name == "lampe")
				{
					this.numLamps++;
				}
			}
			this.lamps = new GameObject[this.numLamps];
			this.lampPos = new Vector3[this.numLamps];
			this.lampScale = new Vector3[this.numLamps];
			this.lampRot = new Quaternion[this.numLamps];
			this.numLamps = 0;
			foreach (Transform child in base.transform)
			{
				if (child.name == "lampe")
				{
					this.lampPos[this.numLamps] = child.transform.localPosition;
					// Rotation is stored in world space, but position and scale are local;
					// setLampsPerState applies them the same way.
					this.lampRot[this.numLamps] = child.transform.rotation;
					this.lampScale[this.numLamps] = child.transform.localScale;
					this.numLamps++;
				}
			}
			foreach (Transform child in base.transform)
			{
				if (child.name == "lampe")
				{
					UnityEngine.Object.Destroy(child.gameObject);
				}
			}
		}
		if (this.hasLampenschirm)
		{
			this.lampenschirmAus = base.transform.Find("schirm_aus").gameObject;
			this.lampenschirmAn = base.transform.Find("schirm_an").gameObject;
		}
		// With electric light disabled, the fixture shows destroyed bulbs, and then its Light
		// child and this component are removed. Destroy takes effect after the frame, so the rest
		// of Start still runs.
		if (!GameGlobals.electricalLightEnabled)
		{
			this.lightStatus = ObjectElectricalLight.LightStatus.DESTROYED;
		}
		this.setLampsPerState();
		if (!GameGlobals.electricalLightEnabled)
		{
			UnityEngine.Object.Destroy(this.lightSource.gameObject);
			UnityEngine.Object.Destroy(base.gameObject.GetComponent<ObjectElectricalLight>());
		}
		this.baseIntensity = this.lightIntensity;
		this.lastLightStatus = this.lightStatus;
		// Registers the fixture in a fixed-size global list; once MAX_ELECTRICAL_LIGHTS_TO_SAVE
		// entries are used, later fixtures are not added.
		if (GameGlobals.numElectricLightsInScene < GameGlobals.MAX_ELECTRICAL_LIGHTS_TO_SAVE)
		{
			GameGlobals.electricLightsInScene[GameGlobals.numElectricLightsInScene] = base.gameObject.GetComponent<ObjectElectricalLight>();
			GameGlobals.numElectricLightsInScene++;
		}
	}

	/// <summary>
	/// Reevaluates lightOcclusionCulling for this fixture's room only when the player's room
	/// changes. A player room of 256 leaves both the old result and lastRoomID as they were, so the
	/// check reruns when the player leaves that room.
	/// </summary>
	private void doLightCulling()
	{
		int playerRoomID = GameGlobals.roomInfo.roomID;
		if (this.lastRoomID == playerRoomID)
		{
			return;
		}
		if (playerRoomID == 256)
		{
			return;
		}
		this.lastRoomID = playerRoomID;
		this.lightCullingEnabled = GameGlobals.roomInfo.lightOcclusionCulling(this.roomID);
	}

	/// <summary>
	/// The on shade is shown only when the status is ON. Every cached bulb slot is replaced with a
	/// fresh instance of the prefab for the status, and the old instance is destroyed first, so
	/// repeated calls do not pile up bulbs.
	/// </summary>
	private void setLampsPerState()
	{
		if (this.hasLampenschirm)
		{
			if (this.lightStatus == ObjectElectricalLight.LightStatus.ON)
			{
				this.lampenschirmAn.SetActive(true);
				this.lampenschirmAus.SetActive(false);
			}
			else
			{
				this.lampenschirmAn.SetActive(false);
				this.lampenschirmAus.SetActive(true);
			}
		}
		if (!this.needsLightbulbs)
		{
			return;
		}
		for (int i = 0; i < this.numLamps; i++)
		{
			if (this.lamps[i] != null)
			{
				UnityEngine.Object.Destroy(this.lamps[i]);
			}
			if (this.lightStatus == ObjectElectricalLight.LightStatus.OFF)
			{
				this.lamps[i] = UnityEngine.Object.Instantiate<GameObject>(this.lampOff);
			}
			else if (this.lightStatus == ObjectElectricalLight.LightStatus.ON)
			{
				this.lamps[i] = UnityEngine.Object.Instantiate<GameObject>(this.lampOn);
			}
			else
			{
				this.lamps[i] = UnityEngine.Object.Instantiate<GameObject>(this.lampDestroyed);
			}
			// Parenting comes first so that the local position and scale that follow are relative
			// to the fixture.
			this.lamps[i].transform.parent = base.gameObject.transform;
			this.lamps[i].transform.localPosition = this.lampPos[i];
			this.lamps[i].transform.rotation = this.lampRot[i];
			this.lamps[i].transform.localScale = this.lampScale[i];
		}
	}

	/// <summary>
	/// Each open window adds deltaTime × windowOpenValue × globalWindIntensity per frame. Example:
	/// with windIntensitiy 2 and globalWindIntensity 0.5, the tilt amplitude is 3.5 × 2 × 0.5 = 3.5
	/// degrees about both x and z.
	/// </summary>
	private void moveLampInWind()
	{
		for (int i = 0; i < this.windows.Length; i++)
		{
			this.windIntensitiy += Time.deltaTime * 1f * this.windows[i].windowOpenValue * GameGlobals.weatherController.globalWindIntensity;
		}
		if (this.windIntensitiy >= 3f)
		{
			this.windIntensitiy = 3f;
		}
		this.xSin1 = (this.xSin1 + Time.deltaTime * 1f) % 62.831856f;
		this.xSin2 = (this.xSin2 + Time.deltaTime * 0.8f) % 62.831856f;
		this.zSin1 = (this.zSin1 + Time.deltaTime * 1.6f) % 62.831856f;
		this.zSin2 = (this.zSin2 + Time.deltaTime * 0.33f) % 62.831856f;
		this.xAngle = Mathf.Sin(this.xSin1 + this.xSin2) * 3.5f * this.windIntensitiy * GameGlobals.weatherController.globalWindIntensity;
		this.zAngle = Mathf.Sin(this.zSin1 + this.zSin2) * 3.5f * this.windIntensitiy * GameGlobals.weatherController.globalWindIntensity;
		// Replaces the whole local rotation, and y is always 0 here.
		base.transform.localEulerAngles = new Vector3(this.xAngle, 0f, this.zAngle);
		// Decays at 0.2 per second, so with no open windows the cap of 3 falls to 0 in 15 seconds.
		this.windIntensitiy -= Time.deltaTime * 0.2f;
		if (this.windIntensitiy < 0f)
		{
			this.windIntensitiy = 0f;
		}
	}

	private void Update()
	{
		if (this.isMoveable)
		{
			this.moveLampInWind();
		}
		if (GameGlobals.electricalLightEnabled)
		{
			if (this.lightStatus != this.lastLightStatus)
			{
				this.setLampsPerState();
				this.lastLightStatus = this.lightStatus;
				// The room, and each listed other room, is marked lit only when the status is ON,
				// and the reflection probe controller is asked to refresh.
				if (this.changesLightProbeStatus)
				{
					if (this.lightStatus == ObjectElectricalLight.LightStatus.ON)
					{
						GameGlobals.roomsLightStatus[this.roomID] = true;
					}
					else
					{
						GameGlobals.roomsLightStatus[this.roomID] = false;
					}
					GameGlobals.reflectionProbeController.refreshNow = true;
					if (this.otherRoomIdsToChange.Length != 0)
					{
						for (int i = 0; i < this.otherRoomIdsToChange.Length; i++)
						{
							if (this.lightStatus == ObjectElectricalLight.LightStatus.ON)
							{
								GameGlobals.roomsLightStatus[this.otherRoomIdsToChange[i]] = true;
							}
							else
							{
								GameGlobals.roomsLightStatus[this.otherRoomIdsToChange[i]] = false;
							}
						}
					}
				}
			}
			// Reset every frame so that the lightning flicker below never compounds.
			this.lightSource.intensity = this.baseIntensity;
			// The reference test and Unity's bool test both guard the weather controller; the bool
			// test also rejects a destroyed controller.
			if (this.lightStatus == ObjectElectricalLight.LightStatus.ON && GameGlobals.weatherController != null && GameGlobals.weatherController)
			{
				// Example: at lightningIntensity 0.3 the factor is 0.4 plus a random 0 to 0.4, so
				// the light runs at 0.4 to 0.8 of base. At 0.7 the sum is never above 0 and clamps
				// to dark.
				this.lightSource.intensity = this.baseIntensity * Mathf.Clamp01(1f - GameGlobals.weatherController.lightningIntensity * 2f + UnityEngine.Random.Range(0f, 0.4f));
				// Only in the player's room and during strong lightning, the electricAnomaly sound
				// plays at random gaps of 0 to 2 seconds, louder as lightning grows.
				if (GameGlobals.roomInfo.roomID == this.roomID && GameGlobals.weatherController.lightningIntensity >= 0.3f)
				{
					this.soundDelay -= Time.deltaTime;
					if (this.soundDelay < 0f)
					{
						MasterAudio.soundPlayAtPositionAndFollowTransform("electricAnomaly", base.gameObject.transform, Vector3.zero, GameGlobals.weatherController.lightningIntensity * 2f, 0.01f);
						this.soundDelay = UnityEngine.Random.Range(0f, 2f);
					}
				}
			}
			bool lightIsOn = false;
			if (this.lightStatus == ObjectElectricalLight.LightStatus.ON)
			{
				lightIsOn = true;
			}
			this.doLightCulling();
			// The Light is on only when the fixture is ON and culling passes its room; soft
			// shadows follow the culling result alone.
			this.lightSource.enabled = (this.lightCullingEnabled && lightIsOn);
			if (this.lightCullingEnabled)
			{
				this.lightSource.shadows = LightShadows.Soft;
			}
			else
			{
				this.lightSource.shadows = LightShadows.None;
			}
		}
		// Saves the state every frame, whether or not electric light is enabled.
		if (this.lightStatus == ObjectElectricalLight.LightStatus.OFF)
		{
			GameGlobals.electricLightStatus[this.itemElectricLightID] = 0;
		}
		else if (this.lightStatus == ObjectElectricalLight.LightStatus.ON)
		{
			GameGlobals.electricLightStatus[this.itemElectricLightID] = 1;
		}
		else
		{
			GameGlobals.electricLightStatus[this.itemElectricLightID] = 2;
		}
		GameGlobals.electricalLightWindIntensity[this.itemElectricLightID] = this.windIntensitiy;
	}
}
