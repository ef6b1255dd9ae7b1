/*
 * Whenever nothing is playing, plays idle or eat with equal odds. On Interact while the child
 * hamster_mesh is highlighted, it plays a pickup sound, marks the item collected, adds the Hamster
 * inventory icon and removes the object.
 */
using System;
using Rewired;
using UnityEngine;

public class ObjectHamster : MonoBehaviour
{
	private HighlightableObject highlight;

	private Animation hamsterAnimation;

	private void Start()
	{
		this.highlight = base.transform.Find("hamster_mesh").GetComponent<HighlightableObject>();
		this.hamsterAnimation = base.GetComponent<Animation>();
	}

	private void Update()
	{
		if (!this.hamsterAnimation.isPlaying)
		{
			// The integer Range returns 0 or 1, giving each clip even odds.
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				this.hamsterAnimation.Play("idle");
			}
			else
			{
				this.hamsterAnimation.Play("eat");
			}
		}
		if (this.highlight.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
		{
			MasterAudio.sound2DPlay("takeHamster", 1f, 0.01f);
			GameGlobals.itemCollected[base.gameObject.GetComponent<ItemID>().itemID] = true;
			GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.Hamster);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
