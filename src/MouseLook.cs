/*
 * Turns view input from Rewired into rotation of this transform, scaled by the inverted-axis and
 * sensitivity settings and skipped while mouse look is disabled globally. Depending on axes, it
 * sets yaw and pitch together or applies only yaw or only pitch.
 */
using UnityEngine;
 
 [AddComponentMenu("Camera-Control/Mouse Look")]
 public class MouseLook : MonoBehaviour {
 public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
 public RotationAxes axes = RotationAxes.MouseXAndY;
 public float sensitivityX = 15F;
 public float sensitivityY = 15F;
 
 public float minimumX = -360F;
 public float maximumX = 360F;
 
 public float minimumY = -60F;
 public float maximumY = 60F;
 
 /// <summary>
 /// Pitch is kept in its own field because reading an Euler x angle back would wrap negative values
 /// to near 360.
 /// </summary>
 float rotationY = 0F;

 void Update (){
     if(GameGlobals.playerMouseLookDisabled){
         return;
     }

     float invertFactor = Settings.invertMouseAxis ? -1 : 1;
     // With mouseSensitivityFactor 4 the factor is 1, so an axis value of 0.2 at sensitivity 15
     // turns the view 3 degrees.
     float sensitivityFactor = Settings.mouseSensitivityFactor/4;

     if (axes == RotationAxes.MouseXAndY)
         {
             // localEulerAngles.y comes back in 0 to 360, so the default limits of -360 and 360
             // never clamp the yaw.
             float rotationX = transform.localEulerAngles.y + (Rewired.ReInput.players.GetPlayer(0).GetAxis("ViewHorizontal")) * sensitivityX * sensitivityFactor;
             
             rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);

             rotationY += (Rewired.ReInput.players.GetPlayer(0).GetAxis("ViewVertical")) * sensitivityY * sensitivityFactor * invertFactor;
             rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
             
             // Negated so that positive pitch input tilts the view up, as a positive x rotation
             // tilts down in Unity.
             transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
                 }
         else if (axes == RotationAxes.MouseX) {
             float rotationX = (Rewired.ReInput.players.GetPlayer(0).GetAxis("ViewHorizontal")) * sensitivityX * sensitivityFactor;
             // Here the clamp limits the turn for one frame, not the total heading.
             rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);
             transform.Rotate(0,rotationX,0);
         }
         else {
             rotationY += (Rewired.ReInput.players.GetPlayer(0).GetAxis("ViewVertical")) * sensitivityY * sensitivityFactor * invertFactor;
             rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);            
             transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
         }
     }
     
     void Start ()
     {
       // Stops the physics engine from rotating the body so only this script turns it.
       if(GetComponent<Rigidbody>())
         GetComponent<Rigidbody>().freezeRotation = true;
     }
 }
