/*
 * Freezes and resumes this object and all its descendants by following the global
 * publicVars.isPaused flag, which Update polls every frame. When the flag turns on, the three
 * lists are emptied and saveObjects walks the hierarchy depth-first. For each Rigidbody it records
 * velocity, angular velocity and the isKinematic flag, then makes the body kinematic, and it sets
 * every animation state's speed to 0. When the flag turns off, myRigidIndex is reset and
 * releaseObjects walks the hierarchy in the same order, reading the lists by index. The saved
 * entries match the right bodies only if the hierarchy is unchanged between the two walks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class pauseObjectController : UnityEngine.MonoBehaviour {
	/// <summary>
	/// True from the frame the hierarchy is frozen until the frame it is released; it turns the
	/// polled isPaused flag into exactly one save and one release per pause.
	/// </summary>
	public bool isPauseSaved;
	
	/// <summary>
	/// Parallel lists in depth-first hierarchy order: entry k of each list belongs to the k-th
	/// Rigidbody visited, so they stay aligned because saveObjects always adds to all three
	/// together.
	/// </summary>
	public UnityScript.Lang.Array myVelocities;
	public UnityScript.Lang.Array myAngularVelocities;
	public UnityScript.Lang.Array myRigids;
	
	/// <summary>
	/// Cursor into the lists during releaseObjects; it is reset to 0 before each release because
	/// the recursion advances it once per Rigidbody.
	/// </summary>
	public int myRigidIndex;

	public pauseObjectController()
	{
		myVelocities = new UnityScript.Lang.Array();
		myAngularVelocities = new UnityScript.Lang.Array();
		myRigids = new UnityScript.Lang.Array();
	}
	
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (publicVars.isPaused)
		{
			if (!isPauseSaved)
			{
				// Fresh lists, so a second pause does not append after the entries of the first.
				myVelocities = new UnityScript.Lang.Array();
				myAngularVelocities = new UnityScript.Lang.Array();
				myRigids = new UnityScript.Lang.Array();
				saveObjects(gameObject);
				isPauseSaved = true;
			}
		}
		else
		{
			if (isPauseSaved)
			{
				myRigidIndex = 0;
				releaseObjects(gameObject);
				isPauseSaved = false;
			}
		}
	}

	public virtual void saveObjects(UnityEngine.GameObject fromWhat)
	{
		if (fromWhat.GetComponent<Rigidbody>())
		{
			myVelocities.Add(fromWhat.GetComponent<Rigidbody>().velocity);
			myAngularVelocities.Add(fromWhat.GetComponent<Rigidbody>().angularVelocity);
			myRigids.Add(fromWhat.GetComponent<Rigidbody>().isKinematic);
			// A kinematic body ignores forces and stays where it is; its earlier flag is kept in
			// myRigids so the release step can tell which bodies to restore.
			fromWhat.GetComponent<Rigidbody>().isKinematic = true;
		}
		if (fromWhat.GetComponent<Animation>())
		{
			System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(fromWhat.GetComponent<Animation>());
			while (enumerator.MoveNext())
			{
				object item = enumerator.Current;
				if (!(item is UnityEngine.AnimationState))
				{
					item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(UnityEngine.AnimationState));
				}
				var state = (UnityEngine.AnimationState)item;
				state.speed = 0;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, state);
			}
		}
		// Children are visited in transform order, the same order releaseObjects uses, which keeps
		// list indices matched.
		var childEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(fromWhat.transform);
		while (childEnumerator.MoveNext())
		{
			object childItem = childEnumerator.Current;
			if (!(childItem is UnityEngine.Transform))
			{
				childItem = Boo.Lang.Runtime.RuntimeServices.Coerce(childItem, typeof(UnityEngine.Transform));
			}
			var child = (UnityEngine.Transform)childItem;
			saveObjects(child.gameObject);
			UnityScript.Lang.UnityRuntimeServices.Update(childEnumerator, child);
		}
	}

	public virtual void releaseObjects(UnityEngine.GameObject fromWhat)
	{
		// With empty lists (nothing saved, or cleared by eraseVelocities) the Rigidbody step is
		// skipped and only animations resume.
		if (myVelocities.length > 0)
		{
			if (fromWhat.GetComponent<Rigidbody>())
			{
				// Bodies that were kinematic before the pause stay kinematic and their stored
				// velocities go unused; the index still advances so later bodies read their own
				// entries.
				if (!Boo.Lang.Runtime.RuntimeServices.ToBool(myRigids[myRigidIndex]))
				{
					fromWhat.GetComponent<Rigidbody>().isKinematic = (bool)myRigids[myRigidIndex];
					fromWhat.GetComponent<Rigidbody>().velocity = (UnityEngine.Vector3)myVelocities[myRigidIndex];
					fromWhat.GetComponent<Rigidbody>().angularVelocity = (UnityEngine.Vector3)myAngularVelocities[myRigidIndex];
				}
				myRigidIndex++;
			}
		}
		if (fromWhat.GetComponent<Animation>())
		{
			System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(fromWhat.GetComponent<Animation>());
			while (enumerator.MoveNext())
			{
				object item = enumerator.Current;
				if (!(item is UnityEngine.AnimationState))
				{
					item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(UnityEngine.AnimationState));
				}
				var state = (UnityEngine.AnimationState)item;
				// Speed is set to 1, not to a value remembered from before the pause.
				state.speed = 1f;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, state);
			}
		}
		var childEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(fromWhat.transform);
		while (childEnumerator.MoveNext())
		{
			object childItem = childEnumerator.Current;
			if (!(childItem is UnityEngine.Transform))
			{
				childItem = Boo.Lang.Runtime.RuntimeServices.Coerce(childItem, typeof(UnityEngine.Transform));
			}
			var child = (UnityEngine.Transform)childItem;
			releaseObjects(child.gameObject);
			UnityScript.Lang.UnityRuntimeServices.Update(childEnumerator, child);
		}
	}

	/// <summary>
	/// Zeros the velocities of direct children only, not deeper descendants or this object, then
	/// empties the saved lists.
	/// </summary>
	public virtual void eraseVelocities()
	{
		var enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(gameObject.transform);
		while (enumerator.MoveNext())
		{
			object item = enumerator.Current;
			if (!(item is UnityEngine.Transform))
			{
				item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(UnityEngine.Transform));
			}
			var child = (UnityEngine.Transform)item;
			if (child.GetComponent<Rigidbody>())
			{
				child.GetComponent<Rigidbody>().velocity = UnityEngine.Vector3.zero;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
				child.GetComponent<Rigidbody>().angularVelocity = UnityEngine.Vector3.zero;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
			}
		}
		myVelocities.Clear();
		myAngularVelocities.Clear();
		myRigids.Clear();
	}
}
