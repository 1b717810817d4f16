/*
 * Shows the studio credit, then the music credit, then destroys itself about eleven seconds after
 * starting.
 */
using UnityEngine;

public class CopyrightLogic : MyMgr
{
	void Start ()
	{
		textMesh.text = "(c) 2014 Example\nDevelopers";
		
		delay(2f,()=>{
			textManager.ShowText(3f);
			delay(4f,()=>{
				textMesh.text = "music by Jordan Vale";
				textManager.ShowText(3f);
			
				Destroy(gameObject,5f);
			});
		});
	}
}
