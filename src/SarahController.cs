/*
 * Drives the looping animations of the child named sarah from the player state flags in
 * GameGlobals. Each Update checks whether the flags still fit the current mode. If they don't,
 * switchMode stops the clip and picks a new mode by priority; otherwise a stopped clip is
 * restarted so it keeps looping.
 */
using UnityEngine;

public class SarahController : MonoBehaviour
{

	GameObject sarah;

	Animation sarahAnimation;

	public enum Mode {IDLE, WALK, RUN, TALK, JUMP};
	public Mode mode;
	
	void Awake ()
	{
		sarah = transform.Find("sarah").gameObject;
		sarahAnimation = sarah.GetComponent<Animation>();
		mode = Mode.IDLE;
	}

	void Start ()
	{
		sarahAnimation.Play ("idle");
	}

	/// <summary>
	/// Priority order is jumping, then walking without running, then running, then talking, then
	/// idle; walk, run and talk also require the player to be neither disabled nor unable to move.
	/// </summary>
	void switchMode ()
	{
        sarahAnimation.Stop();

        if (GameGlobals.playerJumping)
        {
			mode = Mode.JUMP;
            // Jump mode plays the idle clip.
            sarahAnimation.Play ("idle");
        }else
		if (GameGlobals.playerWalking && !GameGlobals.playerRunning && !GameGlobals.playerDisabled && !GameGlobals.playerCantMove)
		{
			mode = Mode.WALK;
			sarahAnimation.Play ("walk_inplace");
		}
		else if (GameGlobals.playerRunning && !GameGlobals.playerDisabled && !GameGlobals.playerCantMove)
		{
			mode = Mode.RUN;
			sarahAnimation.Play ("run_inplace");
		}
        else if (GameGlobals.playerTalking && !GameGlobals.playerDisabled && !GameGlobals.playerCantMove)
        {
            mode = Mode.TALK;
            sarahAnimation.Play("talk");
        } 
        else
		{
			mode = Mode.IDLE;
			sarahAnimation.Play ("idle");
		}
	}

	void Update ()
	{
		if(mode == Mode.IDLE)
		{
			// Idle is left when the player jumps, or when they walk, run or talk while able to
			// move.
			if(GameGlobals.playerJumping || ((GameGlobals.playerWalking || GameGlobals.playerRunning || GameGlobals.playerTalking) && !GameGlobals.playerDisabled && !GameGlobals.playerCantMove))
			{
				switchMode();
			}
            else if (!sarahAnimation.isPlaying)
            {
                sarahAnimation.Play("idle");
            }
        }
		else if (mode == Mode.JUMP)
		{
			if(!GameGlobals.playerJumping)
			{
				switchMode();
			}
            else if(!sarahAnimation.isPlaying)
            {
                sarahAnimation.Play("idle");
            }
        }
		else if (mode == Mode.RUN)
		{
			// Any exit condition re-runs the full priority choice, so dropping from run to walk
			// happens within the same frame.
			if(!GameGlobals.playerRunning || GameGlobals.playerDisabled || GameGlobals.playerCantMove || GameGlobals.playerJumping)
			{
				switchMode();
			}
            else if (!sarahAnimation.isPlaying)
            {
                sarahAnimation.Play("run_inplace");
            }
        }
		else if (mode == Mode.WALK)
		{
			if(!GameGlobals.playerWalking || GameGlobals.playerDisabled || GameGlobals.playerCantMove || GameGlobals.playerRunning || GameGlobals.playerJumping)
			{
				switchMode();
			}
            else if (!sarahAnimation.isPlaying)
            {
                sarahAnimation.Play("walk_inplace");
            }
        }
        else if (mode == Mode.TALK)
        {
            // Talk is left only when talking stops; becoming disabled on its own keeps this mode.
            if (!GameGlobals.playerTalking)
            {
                switchMode();
            }
            else if (!sarahAnimation.isPlaying)
            {
                sarahAnimation.Play("talk");
            }
        }
    }
}
