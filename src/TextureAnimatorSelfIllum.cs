/*
 * Each Update advances a frame timer and puts the matching texture into the assigned material's
 * _Illum slot. It skips frames while the array is empty.
 */
using UnityEngine;

public class TextureAnimatorSelfIllum : MonoBehaviour {
	
	
		public float speed;			//Abspielgeschwindigkeit
		public Material material;		
		public Texture[] textures;	//Die Texturen; optional Color or Emission 

		
		private float frameTime;

		void Update () {
			
			int numTextures = textures.Length;
			
			if(numTextures == 0) {
				return;
			}
		
			frameTime += Time.deltaTime * speed; 
	
			material.SetTexture("_Illum", textures[(int)Mathf.Abs(frameTime) % numTextures]);
		}
}
