/*
 * Cycles the attached Animator through four named states, ten seconds each: a coroutine started in
 * Start steps i from 0 to 3 and back to 0, and Update plays the state matching i every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpectatorsAnimation : MonoBehaviour
{

    int i;
	// Use this for initialization
	void Start () {
		
        StartCoroutine(AnimationCycle());

	}
	
    IEnumerator AnimationCycle(){
	    while(true){
            
			// A full cycle lasts 40 seconds.
			i = 0;
			yield return new WaitForSeconds(10f);

            i = 1;
            yield return new WaitForSeconds(10f);

			i = 2;
			yield return new WaitForSeconds(10f);

			i = 3;
			yield return new WaitForSeconds(10f);

	    }
    }

	// Update is called once per frame
	void Update () {
		

		if(i == 0){
		    
			GetComponent<Animator>().Play("GrenadeThrow");
		}

		else if (i == 1)
        {
			
			GetComponent<Animator>().Play("Idle_SexyDance");
        }

		else if (i == 2)
        {
			GetComponent<Animator>().Play("Idle_CrossedArms");
        }

		else if (i == 3)
        {
			GetComponent<Animator>().Play("Idle_HandOnHips");
        }


	}
}
