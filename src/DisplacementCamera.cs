/*
 * Renders this camera into a temporary texture sized from the main camera, and releases it when
 * the object is destroyed.
 */
using UnityEngine;

public class DisplacementCamera : MonoBehaviour
{
    public RenderTexture rt;

    [Range(0, 2)]
    public int downsample = 1;

    void Awake()
    {

        // Each shift step halves the size: with a 1920-pixel width, downsample 1 gives 960 and 2
        // gives 480.
        int width = Camera.main.pixelWidth >> downsample;
        int height = Camera.main.pixelHeight >> downsample;

        rt = RenderTexture.GetTemporary(width, height, 0, RenderTextureFormat.Default);
        GetComponent<Camera>().targetTexture = rt;
    }


    void OnDestroy()
    {
        RenderTexture.ReleaseTemporary(rt);
    }

    // Update is called once per frame
    void Update()
    {

    }


}
