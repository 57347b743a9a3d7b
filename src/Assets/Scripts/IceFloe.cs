/*
 * An ice floe obstacle carrying a row of penguins. Eight penguins are created once as children.
 * Each time the floe is placed, a random two to seven of them are shown side by side at a random
 * offset and the rest are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class IceFloe : BobbingObstacle 
{
	public Penguin penguin;
	private List<Penguin> penguins = new List<Penguin>();
	private int numPenguinTotal = 8;
	
	protected override void Awake()
	{
		base.Awake();
		
		//Create max penguins
		for (int i = 0; i < numPenguinTotal; i++){
			Penguin p = (Penguin) Instantiate(penguin);
			p.transform.parent = transform;
			p.transform.localPosition = Vector3.zero;
			penguins.Add(p);
		}
		
		//Determine how many to show
		//Offset so left most is critical
		//Deactivate rest
		int numPenguins = Random.Range(2, numPenguinTotal);
		// Integer Random.Range excludes its top value, so the count is 2 to 7. The x range keeps
		// the row on the floe: with 4 penguins the start lies in -0.8..0, and the last penguin,
		// 0.6 further right, ends at most at 0.6.
		Vector3 curPos = new Vector3(Random.Range(-0.8f, 0.8f - 0.2f * numPenguins), -2f, 0.1f);
		for (int i = 0; i < numPenguins; i++){
			penguins[i].gameObject.SetActive(true);
			penguins[i].transform.localPosition = curPos + 0.2f * i * Vector3.right;
		}
		for (int i = numPenguins; i < numPenguinTotal; i++){
			penguins[i].gameObject.SetActive(false);
		}
	}
	
	public override void UnpackObstacle()
	{
		base.UnpackObstacle();
		
		//Determine how many to show
		//Offset so left most is critical
		//Deactivate rest
		int numPenguins = Random.Range(2, numPenguinTotal);
		Vector3 curPos = new Vector3(Random.Range(-0.8f, 0.8f - 0.2f * numPenguins), -2f, 0.1f);
		for (int i = 0; i < numPenguins; i++){
			penguins[i].gameObject.SetActive(true);
			// Reset lets a reused penguin jump again.
			penguins[i].Reset();
			penguins[i].transform.localPosition = curPos + 0.2f * i * Vector3.right;
		}
		for (int i = numPenguins; i < numPenguinTotal; i++){
			penguins[i].gameObject.SetActive(false);
		}
		AudioManager.manager.IceFloe();
	}
}
