/*
 * Animates a renderer's material by scrolling its texture offset along X or Y and cycling through
 * Textures, taking one step at most every Duration seconds.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class BAimUV : MonoBehaviour
{

    protected Renderer Render;
    public float TileAnimSpeed = 1;
    public float Duration = 0.2f;
    public bool UseXAsix;
    public Texture2D[] Textures;

    private float _lastUV;
    private int _nowTextureID;

    void Awake()
    {
        Render = GetComponent<Renderer>();
    }

    void Update()
    {
        if (Render == null)
        {
            return;
        }
        // _lastUV starts at 0, so the first step comes once Time.time reaches Duration.
        if ((Time.time - _lastUV) < Duration)
        {
            return;
        }
        _lastUV = Time.time;

        if (UseXAsix)
        {
            if (Render.material != null)
            {
                // Each step moves by the speed times a single frame's deltaTime, not by the time
                // since the last step: speed 1 at 60 fps moves about 0.0167 every 0.2 seconds.
                Render.material.mainTextureOffset += new Vector2(-1 * TileAnimSpeed * Time.deltaTime, 0);
            }
        }
        else
        {
            if (Render.material != null)
            {
                Render.material.mainTextureOffset += new Vector2(0, -1 * TileAnimSpeed * Time.deltaTime);
            }
        }
        if(Textures != null && Textures.Length > 0)
        {
            // The index wraps before use; a null entry is skipped but still takes up its step.
            if(_nowTextureID >= Textures.Length)
            {
                _nowTextureID = 0;
            }
            if(Textures[_nowTextureID] != null)
            {
                Render.material.mainTexture = Textures[_nowTextureID];
            }
            _nowTextureID++;
        }
    }



}
