/*
 * Shows three alien sprites in turn on a timer: Awake finds and hides them, and each Update lights
 * at most one, chosen by which five-second window the elapsed time falls in.
 */
using UnityEngine;
using System;
using Random = System.Random;


public class BehaviourAncientForestAliens: MonoBehaviour
{

	private bool alienson;
	private float timer;
	private SpriteRenderer alien1;
	private SpriteRenderer alien2;
	private SpriteRenderer alien3;

	void Awake ()
	{
		timer = 0;
		alienson = true;
		alien1 = GameObject.Find("Alien 1").GetComponent<SpriteRenderer>();
		alien2 = GameObject.Find("Alien 2").GetComponent<SpriteRenderer>();
		alien3 = GameObject.Find("Alien 3").GetComponent<SpriteRenderer>();
		alien1.enabled = false;
		alien2.enabled = false;
		alien3.enabled = false;


	}

	void Update(){
		timer += Time.deltaTime;

		// The timer is never reset, so past 19.9 seconds all three stay hidden; at 12 seconds, for
		// example, only alien2 shows.
		if(timer > 5.0 && timer < 9.9){
			alien1.enabled = true;

		}else{
			alien1.enabled = false;
		}
		if(timer > 10.0 && timer < 14.9){
			alien2.enabled = true;

		}else{
			alien2.enabled = false;
		}
		if(timer > 15.0 && timer < 19.9){
			alien3.enabled = true;

		}else{
			alien3.enabled = false;
		}
	}

}
