/*
 * Cycles credit names in a text mesh forever. Each name fades in over 0.75 s, stays for 2 s, then
 * fades out. Names are drawn at random without repeats until every name has been shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreditScroll : MonoBehaviour 
{
	public TextMesh nameDisplay;
	private List<string> names = new List<string>();
	/// <summary>
	/// Names not yet shown in the current round. When it empties it is refilled from names, so with
	/// six names each appears once per six turns, though one round's last name can open the next.
	/// </summary>
	private List<string> pendingNames = new List<string>();
	
	void Start () 
	{
		SetUpNames();
		pendingNames.AddRange(names);
        // Starts fully transparent so nothing shows before the first fade-in.
        nameDisplay.renderer.material.color = Color.clear;
		StartCoroutine(NameCycling());
	}
	
	void SetUpNames()
	{
		names.Add("Alex Sample");
		names.Add("Jordan Example");
		names.Add("Casey Placeholder");
		names.Add("Morgan Demo");
		names.Add("Riley Testperson");
		names.Add("Quinn Fictional");
	}
	
	IEnumerator NameCycling()
	{
		float displayTime = 2f;
		float fadeTime = 0.75f;
		while (true){
			
			if (pendingNames.Count == 0){
				pendingNames.AddRange(names);
			}
			
			int index = Random.Range(0, pendingNames.Count);
			string creditName = pendingNames[index];
			pendingNames.RemoveAt(index);
			Color startColor = new Color(1f, 1f, 1f, 0f);
			Color endColor = new Color(0.95f, 0.95f, 0.95f, 1f);
			nameDisplay.text = creditName;
			float t = 0f;
			while (t < 1f){
				// Dividing by fadeTime makes t reach 1 after about 0.75 s whatever the frame rate.
				t += Time.deltaTime / fadeTime;
                nameDisplay.renderer.material.color = Color.Lerp(startColor, endColor, t);
				yield return 0;
			}
			
			yield return new WaitForSeconds(displayTime);
			
			t = 0f;
			while (t < 1f){
				t += Time.deltaTime / fadeTime;
                nameDisplay.renderer.material.color = Color.Lerp(endColor, startColor, t);
				yield return 0;
			} 
			yield return 0;
		}
	}
}
