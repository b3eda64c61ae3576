/*
 * On Awake, one texture taken from textures.Random() is shared by every listed renderer;
 * ChangeClothesColor sets two shader colors on this object's renderer.
 */
using UnityEngine;

public class RandomTexture : MonoBehaviour {

	public Texture[] textures;

    public Renderer[] renderers;

	public void Awake()
	{
        Texture texture = textures.Random();
        foreach (var r in renderers)
	        r.material.mainTexture = texture;
	}

    public void ChangeClothesColor(Color color1, Color color2)
    {
        renderer.material.SetColor( "_Color1", color1 );
        renderer.material.SetColor( "_Color2", color2 );
    }
}
