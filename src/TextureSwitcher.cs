/*
 * Flipbook animation that picks a texture from elapsed time times framesPerSecond and assigns it
 * as the main or bump texture, looping or ping-ponging, with optional name sorting at start.
 */
using UnityEngine;

public class TextureSwitcher : MonoBehaviour
{
	public bool bumpMap=false;
    public int framesPerSecond = 12;
    public bool repeat = true;
    public bool pingPong = false;
    public Texture[] textures;
    public bool sortAutomatically = false;
  
    void Start()
    {
        if (sortAutomatically)
        {
            System.Array.Sort(textures, delegate(Texture t1, Texture t2)
            {
                return t1.name.CompareTo(t2.name);
            }
            );
        }
    }
  
    void Update()
    {
		int index = (int)(Time.time * framesPerSecond); 
        if (pingPong)
        {
            // Without repeat, updates stop after one cycle, leaving the last assigned texture in
            // place.
            if (index >= textures.Length * 2 && !repeat)
                return;
            // Ping-pong folds the doubled range back: with 4 textures, index 5 maps to 8-5-1=2,
            // giving 0,1,2,3,3,2,1,0.
            index %= textures.Length * 2;
            if (index >= textures.Length)
                index = textures.Length * 2 - index - 1;
        }
        else
        {
            if (index >= textures.Length && !repeat)
                return;
            index %= textures.Length;
            if (index >= textures.Length)
                index = 0;
        }
		
		if(bumpMap==false){
        	renderer.material.SetTexture("_MainTex", textures[index]);
		}else{
			renderer.material.SetTexture("_BumpMap", textures[index]);
		}
        print("img "+index);
    }
}
