/*
 * Fades out a tire-mark mesh. Once done is set, the timer from GameCoreControl.tireMarkTime counts
 * down; after that, each frame lowers every vertex color's alpha, and the object is destroyed when
 * no alpha stays above zero.
 */
using UnityEngine;

public class TireMarkScript : MonoBehaviour {

    [System.NonSerialized]
    public bool done = false;
    float timer;
    float alph;
    Color[] col;
    float delta;
    public bool isSmooth = false;
    public Texture2D smoothTexture;
    public Material rimMaterial;

    void Awake()
    {
        timer = GameCoreControl.tireMarkTime;
        alph = 1;
    }

    void Start()
    {
        if (isSmooth)
            renderer.material.mainTexture = smoothTexture;
    }

    void Update()
    {
        delta = GameCoreControl.delta;

        if (done)
            timer -= delta;

        if(timer <= 0)
        {
            alph = 0;
            col = new Color[GetComponent<MeshFilter>().mesh.colors.Length];
            col = GetComponent<MeshFilter>().mesh.colors;
            for(int i = 0; i < col.Length; i++)
            {
                // Fades by at least 0.002 per frame: a delta of 5 gives 0.005, and a delta of 1
                // gives 0.002.
                col[i].a -= Mathf.Max(0.002f,0.001f*delta);
                if (col[i].a > alph)
                    alph = col[i].a;
            }
            GetComponent<MeshFilter>().mesh.colors = col;
        }
        if (alph <= 0 && done)
            Destroy(gameObject);
    }

}
