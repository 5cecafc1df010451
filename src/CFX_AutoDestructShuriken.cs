/*
 * Every half second after the object is enabled, checks whether its particle system and its child
 * systems have finished, then deactivates or destroys the object depending on OnlyDeactivate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour {
	public bool OnlyDeactivate;
	
	void OnEnable() {
		StartCoroutine("CheckIfAlive");
	}
	
	IEnumerator CheckIfAlive () {
		ParticleSystem ps = GetComponent<ParticleSystem>();
		while(ps != null) {
			yield return new WaitForSeconds(0.5f);
			if(!ps.IsAlive(true)) {
				if(OnlyDeactivate) {
					this.gameObject.SetActive(false);
				}else{
					GameObject.Destroy(this.gameObject);
				}
				break;
			}
		}
	}
}
