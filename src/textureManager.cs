using System;
using UnityEngine;
[Serializable]
public class textureManager : MonoBehaviour
{
	public GameObject theTextureObject;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void changeTexture(int which)
	{
		// The index is looked up in publicVars.myTextureArray and the name is passed to the string
		// overload.
		changeTexture(publicVars.myTextureArray[which]);
	}

	public virtual void changeTexture(string which)
	{
		// Loads the named texture from the lowPoly_Textures folder under Resources and sets it as
		// the material's main texture.
		theTextureObject.renderer.material.mainTexture = (Texture)Resources.Load("lowPoly_Textures/" + which);
	}
}
