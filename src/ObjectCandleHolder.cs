/*
 * Runs one candle holder whose candles burn down while lit, step through four wax models and an
 * empty model, and drive a flickering light. Start restores the lit state and kerzenBrenndauer
 * from GameGlobals, gathers the kerzenPos marker children and builds the first models. Update
 * handles interaction and burning, then calls updateCandles. updateCandles rebuilds models only on
 * a state or stage change, scales their height, and uses room-based culling to switch the light
 * and its shadows. The results are written back to GameGlobals under itemCandleID every frame.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class ObjectCandleHolder : MonoBehaviour
{
	public enum LightStatus
	{
		OFF,
		ON
	}

	public LightStatus lightStatus;

	private LightStatus lastFrameLightStatus;

	private float lastFrameBrenndauer;

	public GameObject kerzeAnStufe1;

	public GameObject kerzeAnStufe2;

	public GameObject kerzeAnStufe3;

	public GameObject kerzeAnStufe4;

	public GameObject kerzeAnStufe5;

	public GameObject kerzeAusStufe1;

	public GameObject kerzeAusStufe2;

	public GameObject kerzeAusStufe3;

	public GameObject kerzeAusStufe4;

	public GameObject kerzeAusStufe5;

	public int itemCandleID = -1;

	public float lightRange = 5f;

	public float lightIntensity = 1f;

	public float kerzenBrenndauer = 1f;

	private float baseIntensity;

	private Transform[] kerzenPos;

	private Light lightSource;

	private HighlightableObject highlight;

	public int roomID = -1;

	/// <summary>
	/// These are the phases of three sine waves that drive the intensity flicker. Start randomises
	/// them so different holders do not flicker in step.
	/// </summary>
	private float index1;

	private float index2;

	private float index3;

	private Transform lightTransform;

	private float lightSourceXPos;

	private float lightSourceYPos;

	private float lightSourceZPos;

	private int lastRoomID;

	/// <summary>
	/// Caches the room culling result; it is recomputed only when the player's room changes.
	/// </summary>
	private bool lightCullingEnabled;

	private void Start()
	{
		if (roomID == -1)
		{
			roomID = GameGlobals.roomInfo.getRoomIDForPosition(base.transform.position);
		}
		lastRoomID = -1;
		// In chapter 0 the inspector value is kept; in any other chapter the stored global value
		// replaces it.
		if (GameGlobals.chapterIndex != 0)
		{
			kerzenBrenndauer = GameGlobals.kerzenBrenndauer[itemCandleID];
		}
		if (GameGlobals.candleStatus[itemCandleID])
		{
			lightStatus = LightStatus.ON;
		}
		else
		{
			lightStatus = LightStatus.OFF;
		}
		// The array is sized one less than the child count. Only children named kerzenPos are
		// stored, and their own meshes are removed so that only the spawned candle shows.
		kerzenPos = new Transform[base.transform.childCount - 1];
		var kerzenIndex = 0;
		foreach (Transform child in base.transform)
		{
			if (child.gameObject.name == "kerzenPos")
			{
				kerzenPos[kerzenIndex] = child;
				Destroy(kerzenPos[kerzenIndex].GetComponent<MeshRenderer>());
				Destroy(kerzenPos[kerzenIndex].GetComponent<MeshFilter>());
				kerzenIndex++;
			}
		}
		lightTransform = base.transform.Find("light");
		lightSource = lightTransform.gameObject.GetComponent<Light>();
		highlight = base.gameObject.GetComponent<HighlightableObject>();
		index1 = Random.Range(0f, 360f);
		index2 = Random.Range(0f, 360f);
		index3 = Random.Range(0f, 360f);
		lightSourceXPos = lightTransform.localPosition.x;
		lightSourceYPos = lightTransform.localPosition.y;
		lightSourceZPos = lightTransform.localPosition.z;
		lastFrameLightStatus = lightStatus;
		lastFrameBrenndauer = kerzenBrenndauer;
		updateCandles(false);
		baseIntensity = lightIntensity;
		// The scene list holds at most 64 holders; any holder beyond that is not registered.
		if (GameGlobals.numCandlesInScene <= 63)
		{
			GameGlobals.candlesInScene[GameGlobals.numCandlesInScene] = base.gameObject.GetComponent<ObjectCandleHolder>();
			GameGlobals.numCandlesInScene++;
		}
	}

	/// <summary>
	/// Rebuilds the candle model at each marker when needed, rescales the models, and sets the
	/// light's enabled and shadow state. Update passes false only right after a new candle is
	/// placed, because that raises kerzenBrenndauer and the downward threshold checks below would
	/// miss the change.
	/// </summary>
	private void updateCandles(bool updateOnlyOnChange)
	{
		var candlesChanged = false;
		if (updateOnlyOnChange)
		{
			if (lastFrameLightStatus != lightStatus)
			{
				candlesChanged = true;
			}
			// A rebuild is also triggered when kerzenBrenndauer drops below 0.75, 0.5, 0.25 or 0
			// since the last call, for example from 0.7501 to 0.7499.
			if ((lastFrameBrenndauer >= 0.75f && kerzenBrenndauer < 0.75f) || (lastFrameBrenndauer >= 0.5f && kerzenBrenndauer < 0.5f) || (lastFrameBrenndauer >= 0.25f && kerzenBrenndauer < 0.25f) || (lastFrameBrenndauer >= 0f && kerzenBrenndauer < 0f))
			{
				candlesChanged = true;
				updateOnlyOnChange = false;
			}
		}
		else
		{
			candlesChanged = true;
		}
		if (candlesChanged)
		{
			int i;
			if (lightStatus == LightStatus.ON)
			{
				lightSource.gameObject.SetActive(true);
				for (i = 0; i < kerzenPos.Length; i++)
				{
					if (kerzenPos[i].transform.childCount != 0)
					{
						// Unity's Destroy takes effect at the end of the frame, so the old child
						// still counts this frame. That is why the scaling loop below targets the
						// last child, which is the model just parented.
						Destroy(kerzenPos[i].transform.GetChild(0).gameObject);
					}
					GameObject kerze;
					// The model depends on the remaining kerzenBrenndauer: at least 0.75 gives
					// stage 1, at least 0.5 stage 2, at least 0.25 stage 3, above 0 stage 4, and
					// otherwise the empty stage-5 model, the same one used when unlit.
					if (kerzenBrenndauer >= 0.75f)
					{
						kerze = Instantiate(kerzeAnStufe1);
					}
					else if (kerzenBrenndauer >= 0.5f)
					{
						kerze = Instantiate(kerzeAnStufe2);
					}
					else if (kerzenBrenndauer >= 0.25f)
					{
						kerze = Instantiate(kerzeAnStufe3);
					}
					else if (kerzenBrenndauer > 0f)
					{
						kerze = Instantiate(kerzeAnStufe4);
					}
					else
					{
						kerze = Instantiate(kerzeAusStufe5);
					}
					kerze.transform.parent = kerzenPos[i];
					kerze.transform.localRotation = Quaternion.identity;
					kerze.transform.localPosition = Vector3.zero;
					kerze.transform.localScale = Vector3.one;
				}
			}
			else
			{
				lightSource.gameObject.SetActive(false);
				for (i = 0; i < kerzenPos.Length; i++)
				{
					if (kerzenPos[i].transform.childCount != 0)
					{
						Destroy(kerzenPos[i].transform.GetChild(0).gameObject);
					}
					GameObject kerze;
					if (kerzenBrenndauer >= 0.75f)
					{
						kerze = Instantiate(kerzeAusStufe1);
					}
					else if (kerzenBrenndauer >= 0.5f)
					{
						kerze = Instantiate(kerzeAusStufe2);
					}
					else if (kerzenBrenndauer >= 0.25f)
					{
						kerze = Instantiate(kerzeAusStufe3);
					}
					else if (kerzenBrenndauer > 0f)
					{
						kerze = Instantiate(kerzeAusStufe4);
					}
					else
					{
						kerze = Instantiate(kerzeAusStufe5);
					}
					kerze.transform.parent = kerzenPos[i];
					kerze.transform.localRotation = Quaternion.identity;
					kerze.transform.localPosition = Vector3.zero;
					kerze.transform.localScale = Vector3.one;
				}
			}
		}
		lastFrameLightStatus = lightStatus;
		lastFrameBrenndauer = kerzenBrenndauer;
		if (lightStatus == LightStatus.ON || candlesChanged)
		{
			float y;
			// The height shrinks within each quarter and returns to full at the next stage. For
			// example, 0.6 gives y = 0.15 and a scale of 0.85; 0.3 gives (0.5 - 0.3) * 1.2 = 0.24
			// and a scale of 0.76; 0.1 gives 0.27 and a scale of 0.73. Negative values keep a
			// scale of 1.
			if (kerzenBrenndauer >= 0.75)
			{
				y = 1f - kerzenBrenndauer;
			}
			else if (kerzenBrenndauer >= 0.5)
			{
				y = 0.75f - kerzenBrenndauer;
			}
			else if (kerzenBrenndauer >= 0.25)
			{
				y = (0.5f - kerzenBrenndauer) * 1.2f;
			}
			else if (kerzenBrenndauer >= 0.0)
			{
				y = (0.25f - kerzenBrenndauer) * 1.8f;
			}
			else
			{
				y = 0f;
			}
			y = 1f - y;
			var localScale = new Vector3(1f, y, 1f);
			for (var i = 0; i < kerzenPos.Length; i++)
			{
				kerzenPos[i].GetChild(kerzenPos[i].childCount - 1).localScale = localScale;
			}
		}
		doLightCulling();
		// The light shines only when the candle is lit and culling reports its room as visible; a
		// culled light also gets no shadows.
		lightSource.enabled = (lightCullingEnabled && lightStatus == LightStatus.ON);
		if (lightCullingEnabled)
		{
			if (Settings.shadowQuality == ShadowQuality.High)
			{
				lightSource.shadows = LightShadows.Soft;
				return;
			}
			lightSource.shadows = LightShadows.Hard;
			return;
		}
		else
		{
			lightSource.shadows = LightShadows.None;
		}
	}

	private void doLightCulling()
	{
		// The previous culling result is kept when the room is unchanged or when the room ID is
		// 256.
		var currentRoomID = GameGlobals.roomInfo.roomID;
		if (lastRoomID == currentRoomID)
		{
			return;
		}
		if (currentRoomID == 256)
		{
			return;
		}
		lastRoomID = currentRoomID;
		lightCullingEnabled = GameGlobals.roomInfo.lightOcclusionCulling(this.roomID);
	}

	/// <summary>
	/// Turns the candle off from outside the holder. The models follow on the next Update through
	/// updateCandles, and the reflection probes are flagged for a refresh.
	/// </summary>
	public void blowOutCandle()
	{
		if (lightStatus == LightStatus.ON)
		{
			lightStatus = LightStatus.OFF;
			if (GameGlobals.reflectionProbeController != null)
			{
				GameGlobals.reflectionProbeController.refreshNow = true;
			}
		}
	}

	/// <summary>
	/// Lights the candle from outside the holder without using a match, and only if wax remains.
	/// The sound is played at the holder's position.
	/// </summary>
	public void inflameCandle()
	{
		if (lightStatus == LightStatus.OFF && kerzenBrenndauer > 0f)
		{
			lightStatus = LightStatus.ON;
			MasterAudio.soundPlayAtPosition("matchIgnite", base.gameObject.transform.position, 1f, 0.01f);
			if (GameGlobals.reflectionProbeController != null)
			{
				GameGlobals.reflectionProbeController.refreshNow = true;
			}
		}
	}

	private void Update()
	{
		var doUpdateOnlyOnChange = true;
		if (lightStatus == LightStatus.OFF)
		{
			// An unlit holder with no wax left accepts a candle from the player's stock, which
			// resets kerzenBrenndauer to 1 and forces a full rebuild.
			if (kerzenBrenndauer <= 0f)
			{
				if (GameGlobals.candles > 0 && highlight.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
				{
					MasterAudio.sound2DPlay("placeCandle", 1f, 0.01f);
					kerzenBrenndauer = 1f;
					GameGlobals.candles--;
					doUpdateOnlyOnChange = false;
				}
			}
			else if (highlight.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				if (GameGlobals.matches > 0)
				{
					lightStatus = LightStatus.ON;
					MasterAudio.sound2DPlay("matchIgnite", 1f, 0.01f);
					GameGlobals.matches--;
					if (GameGlobals.reflectionProbeController != null)
					{
						GameGlobals.reflectionProbeController.refreshNow = true;
					}
				}
				else
				{
					GameGlobals.hudDisplay.showQuestText = true;
					GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_05", true);
					GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_05, 1f);
					GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				}
			}
		}
		else if (lightStatus == LightStatus.ON && highlight.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
		{
			lightStatus = LightStatus.OFF;
			MasterAudio.sound2DPlay("candleBlowout", 1f, 0.01f);
			if (GameGlobals.reflectionProbeController != null)
			{
				GameGlobals.reflectionProbeController.refreshNow = true;
			}
		}
		if (lightStatus == LightStatus.ON)
		{
			// The candle burns 0.0025 per second, so a full candle lasts 400 seconds of being lit.
			kerzenBrenndauer -= Time.deltaTime * 0.0025f;
			if (kerzenBrenndauer < -1f)
			{
				kerzenBrenndauer = -1f;
			}
			// Once the value goes negative the flame goes out; the clamp above keeps it at no less
			// than -1.
			if (kerzenBrenndauer < 0f)
			{
				lightStatus = LightStatus.OFF;
			}
			// Each sine adds at most 0.4 and the sum is divided by 3, so the intensity stays
			// within baseIntensity plus or minus 0.4.
			var flicker = (Mathf.Sin(index1) * 0.4f + Mathf.Sin(index2) * 0.4f + Mathf.Sin(index3) * 0.4f) / 3f;
			lightSource.intensity = baseIntensity + flicker;
			index1 = (index1 + Time.deltaTime * 15f) % 360f;
			index2 = (index2 + Time.deltaTime * 27f) % 360f;
			index3 = (index3 - Time.deltaTime * 31.8f) % 360f;
			lightTransform.localPosition = new Vector3(lightSourceXPos + Random.Range(-0.002f, 0.002f), lightSourceYPos + Random.Range(-0.002f, 0.002f), lightSourceZPos + Random.Range(-0.002f, 0.002f));
		}
		updateCandles(doUpdateOnlyOnChange);
		// The state is stored every frame so that Start can restore it.
		GameGlobals.kerzenBrenndauer[itemCandleID] = kerzenBrenndauer;
		if (lightStatus == LightStatus.ON)
		{
			GameGlobals.candleStatus[itemCandleID] = true;
			return;
		}
		GameGlobals.candleStatus[itemCandleID] = false;
	}
}
