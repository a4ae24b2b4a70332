/*
 * Spawns copies of myCopyObject as children in two rows along negative x. Each copy is sent its
 * index and the shared collider, camera, camera object and description object. Once all copies
 * exist, the collider is moved to x = 8.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class selectionLoadManager : MonoBehaviour
{
	public GameObject myCopyObject;

	public GameObject myCameraCollider;

	public Camera myCamera;

	public GameObject myMonsterDescription;

	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(0.01f);
		// i takes the values 0, 2, …, 98, so 50 columns and 100 copies. The column x is 0.5 * i *
		// -1.3. Index 2 therefore sits at -1.3 and index 98 at -63.7, on the X camera's 1.3 snap
		// grid.
		for (int i = 0; i < 99; i += 2)
		{
			// Even indices go in the upper row at y 1.2.
			GameObject monster = (GameObject)Instantiate(myCopyObject, new Vector3(0.5f * i * -1.3f, 1.2f, 0f), gameObject.transform.rotation);
			monster.SendMessage("initMonster", i, SendMessageOptions.DontRequireReceiver);
			monster.transform.parent = transform;
			monster.SendMessage("setNewMyCollider", myCameraCollider, SendMessageOptions.DontRequireReceiver);
			monster.SendMessage("setCamera", myCamera, SendMessageOptions.DontRequireReceiver);
			monster.SendMessage("setInterface", myCamera.gameObject, SendMessageOptions.DontRequireReceiver);
			monster.SendMessage("setMonsterDescription", myMonsterDescription, SendMessageOptions.DontRequireReceiver);
			// The odd index i + 1 goes below, at y -0.1, in the same column.
			monster = (GameObject)Instantiate(myCopyObject, new Vector3(0.5f * i * -1.3f, -0.1f, 0f), gameObject.transform.rotation);
			monster.SendMessage("initMonster", i + 1, SendMessageOptions.DontRequireReceiver);
			monster.transform.parent = transform;
			monster.SendMessage("setNewMyCollider", myCameraCollider, SendMessageOptions.DontRequireReceiver);
			monster.SendMessage("setCamera", myCamera, SendMessageOptions.DontRequireReceiver);
			monster.SendMessage("setInterface", myCamera.gameObject, SendMessageOptions.DontRequireReceiver);
			monster.SendMessage("setMonsterDescription", myMonsterDescription, SendMessageOptions.DontRequireReceiver);
		}
		Vector3 colliderPos = myCameraCollider.transform.position;
		colliderPos.x = 8f;
		myCameraCollider.transform.position = colliderPos;
	}

	public virtual void Update()
	{
	}
}
