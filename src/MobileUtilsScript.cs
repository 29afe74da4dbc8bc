using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
 
public class MobileUtilsScript : MonoBehaviour
{
		int FramesPerSec;
		string fps;
		
		float frequency = 1.0f; 
		GUIStyle guiStyle = new GUIStyle(); //creo el estilo del texto que se superpondrá a la imagen
	
		
	
		void Start()
		{
				StartCoroutine(FPS()); // Llamo a la corrutina 'FPS()'		
		}



		IEnumerator FPS()
		{
				for(;;)
				{
						// Capturo tasa de actualizaciones por segundo
						int lastFrameCount = Time.frameCount;
						float lastTime = Time.realtimeSinceStartup;
				
				
						yield return new WaitForSeconds(frequency);
				
				
						float timeSpan = Time.realtimeSinceStartup - lastTime;
						int frameCount = Time.frameCount - lastFrameCount;
				
						// Muestro la FPS
						fps = string.Format("FPS: {0}", Mathf.RoundToInt(frameCount / timeSpan));
				}
		}



		void OnGUI()
		{	
				guiStyle.fontSize = 40;
				guiStyle.normal.textColor = Color.white;
		
				GUI.Label (new Rect(Screen.width*0.05f,Screen.height*0.05f,Screen.width*0.1f,Screen.height*0.1f), fps, guiStyle);
			
		}
}
