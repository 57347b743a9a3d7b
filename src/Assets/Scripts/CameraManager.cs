/*
 * Letterboxes or pillarboxes the camera to a centered 16:10 viewport. For example, at 1920x1080
 * the width fraction is 1728/1920 = 0.9, with x offset 0.05.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		if(Screen.width > 1.6f*Screen.height)
		{
			camera.rect = new Rect((0.5f*Screen.width - 0.8f*Screen.height)/Screen.width,0,1.6f*Screen.height/Screen.width,1);
		}
		else if(Screen.width < 1.6f*Screen.height)
		{
			camera.rect = new Rect(0,(0.5f*Screen.height - 0.5f*Screen.width/1.6f)/Screen.height,1,Screen.width/1.6f/Screen.height);
		}
	}

}
