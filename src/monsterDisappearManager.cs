/*
 * Shows or hides a set of render objects while one designated object is inside this object's
 * trigger. Entering sends showMe and leaving sends hideMe to each entry of myRenderer, and Start
 * applies the initial isActive.
 */
using System;
using UnityEngine;

[Serializable]
public class monsterDisappearManager : MonoBehaviour
{
	public GameObject myCollider;
	public GameObject[] myRenderer;
	public bool isActive;
	public virtual void  Start (){
		setMeActive(isActive);
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  OnTriggerEnter ( Collider coll  ){
		// With no designated collider, trigger events are ignored until setNewMyCollider assigns
		// one.
		if (!myCollider)
		{
			return ;
		}
		if (coll.gameObject == myCollider)
		{
			isActive = true;
			setMeActive(isActive);
		}
	}
	
	public virtual void  OnTriggerExit ( Collider coll  ){
		if (!myCollider)
		{
			return ;
		}
		if (coll.gameObject == myCollider)
		{
			isActive = false;
			setMeActive(isActive);
		}
	}
	
	public virtual void  setNewMyCollider ( GameObject what  ){
		  myCollider = what;
	}
	
	public virtual void  setMeActive ( bool act  ){
		foreach (GameObject go in myRenderer)
		{
			if (act)
			{
				go.SendMessage("showMe",null,SendMessageOptions.DontRequireReceiver) ;
			}
			else
			{
				go.SendMessage("hideMe",null,SendMessageOptions.DontRequireReceiver) ;
			}
		}
	}
	
	public virtual void  Main (){}
}
