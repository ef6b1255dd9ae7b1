/*
 * Plays a texture sequence through the _LightMap slot of the renderer's first two materials and
 * tints them with two colors every frame. Start turns the component off when the sequence is
 * empty.
 */
using UnityEngine;

public class TextureAnimatorSTDLights : MonoBehaviour {
	
	
		public Texture offTexture;
		public float speed;			//Abspielgeschwindigkeit		
		public Texture[] textures;	//Die Texturen; optional Color or Emission 

		public Color color1;
		public Color color2; 
		
		private int numTextures;	//Anzahl der Texturen im Array	
		private float frameTime;

		void Start () {
		
			numTextures = textures.Length;
			
			if(numTextures == 0) {
				Debug.LogError("Missing Texture Sequence");
				enabled = false;
				return;
			}
		
		}
		void Update () {

			GetComponent<Renderer>().materials[0].color = color1;
			GetComponent<Renderer>().materials[1].color = color2;
		
			frameTime += Time.deltaTime * speed; 
	
			// Abs keeps the index valid when speed is negative. For example, frameTime 5.7 with 4
			// textures truncates to 5, and 5 % 4 selects index 1.
			GetComponent<Renderer>().materials[0].SetTexture("_LightMap", textures[(int)Mathf.Abs(frameTime) % numTextures]);		
			GetComponent<Renderer>().materials[1].SetTexture("_LightMap", textures[(int)Mathf.Abs(frameTime) % numTextures]);		
		}
}
