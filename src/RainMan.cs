/*
 * Tiles two rain sprites under the horizontally scrolling camera, placing them at whole-width
 * steps counted from the camera's starting x.
 */
using UnityEngine;
/// <summary>
/// Example: width 10 and camera 25 units past its start give tileIndex 2, so Rain1 sits at x 20 and
/// Rain2 at 30.
/// </summary>
public class RainMan : MonoBehaviour { private GameObject rain1; private GameObject rain2; private GameObject mainCam; private float oldStartX; private void Start() { rain1=GameObject.Find("Rain1"); rain2=GameObject.Find("Rain2"); mainCam=GameObject.Find("Main Camera"); oldStartX=mainCam.transform.position.x; } private void Update() { int tileIndex=(int)Mathf.Floor((mainCam.transform.position.x-oldStartX)/rain1.renderer.bounds.size.x); rain1.transform.position=new Vector3(rain1.renderer.bounds.size.x*tileIndex,0f,1f); rain2.transform.position=new Vector3(rain2.renderer.bounds.size.x*(tileIndex+1),0f,1f); } }
