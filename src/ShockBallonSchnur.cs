/*
 * Sways this transform and its child "ballon" with two independent sine motions. When
 * `explodeOnTime` is set, it pops the child once the player is near. Mode 0 sways and counts down;
 * when the player is in the same room and within `actionDistToPlayer`, the child is destroyed and
 * an effect spawns where it was. Mode 1 then destroys the whole object 3 s later.
 */
using UnityEngine;

public class ShockBallonSchnur : MonoBehaviour
{
	public bool explodeOnTime = false;
	public float actionDistToPlayer = 3.0f;
	public bool doScareSound = false;

	public float delay;
	public int mode = 0;
	
	private float scale;
	
	public int roomID = -1;
	
	public GameObject explodeEffect;
	
	private LODDynamics lod;
	
	// Sinus Bewegung
	private float baseAngleX;
	/// <summary>
	/// The starting X and Z angles; the sway is added to them so the authored tilt is kept.
	/// </summary>
	private float baseAngleZ;
	private float ballonSinIndexX1;
	private float ballonSinIndexX2;
	private float ballonSinIndexZ1;
	private float ballonSinIndexZ2;
	private float schnurSinIndexX1;
	private float schnurSinIndexX2;
	private float schnurSinIndexZ1;
	private float schnurSinIndexZ2;
	
	private Transform ballon;
	
	// Use this for initialization
	void Start ()
	{
		ballon = transform.Find("ballon");
		
		baseAngleX = transform.localEulerAngles.x;
		baseAngleZ = transform.localEulerAngles.z;
		
		if(roomID == -1)
			roomID = GameGlobals.roomInfo.getRoomIDForPosition(transform.position);

		mode = 0;
		
		// A delay set in the Inspector is kept; only 0 draws a random 10 to 60 s.
		if(delay == 0.0f)
			delay = Random.Range(10.0f,60.0f);
		
		ballonSinIndexX1 = Random.Range(0.0f,360.0f);
		ballonSinIndexX2 = Random.Range(0.0f,360.0f);
		ballonSinIndexZ1 = Random.Range(0.0f,360.0f);
		ballonSinIndexZ2 = Random.Range(0.0f,360.0f);
		
		schnurSinIndexX1 = Random.Range(0.0f,360.0f);
		schnurSinIndexX2 = Random.Range(0.0f,360.0f);
		schnurSinIndexZ1 = Random.Range(0.0f,360.0f);
		schnurSinIndexZ2 = Random.Range(0.0f,360.0f);
	}
	
	private void doSinMovement()
	{
		// The child sways within ±1.5 degrees and this transform within ±2.5, each from two
		// averaged sines running at different rates.
		float x = (Mathf.Sin(ballonSinIndexX1)*1.5f + Mathf.Sin(ballonSinIndexX2)*1.5f) / 2.0f;
		float z = (Mathf.Sin(ballonSinIndexZ1)*1.5f + Mathf.Sin(ballonSinIndexZ2)*1.5f) / 2.0f;
		ballon.transform.localEulerAngles = new Vector3(x, 0.0f, z);
		
		ballonSinIndexX1 += Time.deltaTime * 7.0f;
		ballonSinIndexX2 -= Time.deltaTime * 11.0f;
		ballonSinIndexZ1 += Time.deltaTime * 5.0f;
		ballonSinIndexZ2 -= Time.deltaTime * 13.0f;
		
		x = (Mathf.Sin(schnurSinIndexX1)*2.5f + Mathf.Sin(schnurSinIndexX2)*2.5f) / 2.0f;
		z = (Mathf.Sin(schnurSinIndexZ1)*2.5f + Mathf.Sin(schnurSinIndexZ2)*2.5f) / 2.0f;
		transform.localEulerAngles = new Vector3(baseAngleX + x, 0.0f, baseAngleZ + z);
		
		schnurSinIndexX1 += Time.deltaTime * 3.0f;
		schnurSinIndexX2 -= Time.deltaTime * 7.0f;
		schnurSinIndexZ1 += Time.deltaTime * 5.0f;
		schnurSinIndexZ2 -= Time.deltaTime * 2.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(mode == 0)
		{
			doSinMovement();
			
			if(explodeOnTime == true)
			{
				delay -= Time.deltaTime;
				
				if(delay < 0.0f)
				{
					if(roomID == GameGlobals.roomInfo.roomID)
					{
						if((transform.position - GameGlobals.player.transform.position).sqrMagnitude < (actionDistToPlayer*actionDistToPlayer))
						{
							// Renderer and LODDynamics on this object are switched off, while the
							// child is destroyed below.
							gameObject.GetComponent<Renderer>().enabled = false;
							gameObject.GetComponent<LODDynamics>().enabled = false;
							
							MasterAudio.soundInRoomPlayClipAtPosition("ballon", "balloon_pop", transform.position, 1.0f, 0.0f, roomID);
							
							GameObject instance = Instantiate(explodeEffect);
							instance.transform.parent = gameObject.transform;
							// The effect is placed 0.3 units above the child's world position,
							// read before the child is destroyed on the next line.
							instance.transform.position = new Vector3(ballon.transform.position.x, ballon.transform.position.y + 0.3f, ballon.transform.position.z);
							
							Destroy(ballon.gameObject);
							
							if(doScareSound)
							{
								GameGlobals.hudDisplay.screenFlashValue = 0.3f;
								GameGlobals.hudDisplay.showScreenFlash = true;
								MasterAudio.sound2DPlayClip("shockSubtle", "shock_subtle_05", 1.0f, 0.0f);
							}
							
							mode = 1;
							delay = 3.0f;
						}
						else
						{
							// If the player is too far away or in another room, the check retries
							// after 2 to 4 s, and the sway continues meanwhile.
							delay = Random.Range(2.0f,4.0f);	
						}
					}
					else
					{
						delay = Random.Range(2.0f,4.0f);	
					}
				}
			}
		}
		else if(mode == 1)
		{
			delay -= Time.deltaTime;
			
			if(delay < 0.0f)
			{
				mode = -1;
				Destroy(gameObject);
			}
		}
	}
}
