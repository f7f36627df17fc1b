/*
 * Places scenery and enemies across a square area using Perlin noise. Start picks random noise
 * offsets so each run gives a different layout, then calls GenerateTexture. GenerateTexture walks
 * a grid in steps of 8 and samples the noise at each point. It creates an object wherever the
 * sample falls inside one of several bands. A higher GameController.stage turns on more bands,
 * some of which create several enemies at one point.
 */
using UnityEngine;

public class PerlinNoise : MonoBehaviour {
    public GameObject tree;
    public GameObject tree2;
    public GameObject cactus;
    public GameObject enemy1;
    public GameObject enemy2;
    public GameObject enemy3;
    public GameObject enemy4;

    private GameController gameController;

    /// <summary>
    /// Size of the area in world units; points are centred on the origin, so the default 256 gives
    /// x and y from -128 to 120.
    /// </summary>
    public int width = 256;
    public int height = 256;
    /// <summary>
    /// Noise-space span of the whole area: x / width * scale runs from 0 to just under scale.
    /// </summary>
    public float scale = 20f;

    public float offsetX = 100f;
    public float offsetY = 100f;

    // Use this for initialization
    void Start () {
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

        // Random offsets move the sample window so each run differs; with int arguments the upper
        // bound 999999 is excluded.
        offsetX = Random.Range(0, 999999);
        offsetY = Random.Range(0, 999999);
        Renderer renderer = GetComponent<Renderer>();
        renderer.material.mainTexture  = GenerateTexture();

        

    }
	
	Texture2D GenerateTexture()
    {
        Texture2D texture = new Texture2D(width, height);

        // Steps of 8 over the default 256 by 256 give a 32 by 32 grid of 1024 sample points.
        for (int x = 0; x < width; x+=8)
        {
            for (int y = 0; y < height; y+=8)
            {
                Color color = CalculateColor(x, y);
                // The colour is a grey (s, s, s), so its grayscale equals the noise sample s. The
                // bands are disjoint open ranges, so each point matches at most one, even though
                // every test runs. Example: s = 0.465 falls in the 0.45 to 0.49 band and gets
                // enemy1 at any stage.
                if (color.grayscale > 0.1 && color.grayscale < 0.2)
                {
                   Instantiate(tree, new Vector3( x - width/2, y - height/2 , 0), Quaternion.identity);
                }
                if (color.grayscale > 0.58 && color.grayscale < 0.6)
                {
                    Instantiate(tree2, new Vector3(x - width / 2, y - height / 2, 0), Quaternion.identity);
                }
                if (color.grayscale < 0.05)
                {
                    Instantiate(cactus, new Vector3(x - width / 2, y - height / 2, 0), Quaternion.identity);
                }
 //ground enemy
                if (color.grayscale > 0.45f && color.grayscale < 0.49f)
                {
                    Instantiate(enemy1, new Vector3(x - width / 2, y - height / 2, 0), Quaternion.identity);
                }

                //cute turret
                if (gameController.stage >=1 && color.grayscale > 0.35f && color.grayscale < 0.36f)
                {
                    Instantiate(enemy2, new Vector3(x - width / 2, y - height / 2, 0), Quaternion.identity);
                }
 //big square
                if (gameController.stage >=2 && color.grayscale > 0.4f && color.grayscale < 0.41f)
                {
                    Instantiate(enemy3, new Vector3(x - width / 2, y - height / 2, 0), Quaternion.identity);
                }
 //rare
                if (gameController.stage >=3 && color.grayscale > 0.78f && color.grayscale < 0.79f)
                {
                    Instantiate(enemy1, new Vector3(x - width / 2, y - height / 2, 0), Quaternion.identity);
                }
 //odds
                if (gameController.stage >= 4 && color.grayscale > 0.85f && color.grayscale < 0.86f)
                {
                    Instantiate(enemy2, new Vector3(x - width / 2, y - height / 2, 0), Quaternion.identity);
                }
//more odds
                if (gameController.stage >= 5 && color.grayscale > 0.8f && color.grayscale < 0.81f)
                {
                    Instantiate(enemy3, new Vector3(x - width / 2, y - height / 2, 0), Quaternion.identity);
                }

                if (gameController.stage >= 6 && color.grayscale > 0.9f && color.grayscale < 0.91f)
                {
                    Instantiate(enemy2, new Vector3(x - width / 2, y - height / 2, 0), Quaternion.identity);
                    Instantiate(enemy3, new Vector3(x - width / 2, y - height / 2, 0), Quaternion.identity);
                    Instantiate(enemy4, new Vector3(x - width / 2, y - height / 2, 0), Quaternion.identity);
                }

                if (gameController.stage >= 7 && color.grayscale > 0.5f && color.grayscale < 0.51f)
                {
                    Instantiate(enemy2, new Vector3(x - width / 2, y - height / 2, 0), Quaternion.identity);
                    Instantiate(enemy3, new Vector3(x - width / 2, y - height / 2, 0), Quaternion.identity);
                    Instantiate(enemy4, new Vector3(x - width / 2, y - height / 2, 0), Quaternion.identity);
                    Instantiate(enemy2, new Vector3(x - width / 2, y - height / 2, 0), Quaternion.identity);
                }

                // No band is gated on stage 8 or 9; the next band after stage 7 unlocks at stage
                // 10.
                if (gameController.stage >= 10 && color.grayscale > 0.2f && color.grayscale < 0.21f)
                {
                    Instantiate(enemy3, new Vector3(x - width / 2, y - height / 2, 0), Quaternion.identity);
                    Instantiate(enemy3, new Vector3(x - width / 2, y - height / 2, 0), Quaternion.identity);
                    Instantiate(enemy4, new Vector3(x - width / 2, y - height / 2, 0), Quaternion.identity);
                    Instantiate(enemy2, new Vector3(x - width / 2, y - height / 2, 0), Quaternion.identity);
                    Instantiate(enemy3, new Vector3(x - width / 2, y - height / 2, 0), Quaternion.identity);
                    Instantiate(enemy4, new Vector3(x - width / 2, y - height / 2, 0), Quaternion.identity);
                    Instantiate(enemy2, new Vector3(x - width / 2, y - height / 2, 0), Quaternion.identity);
                }
            }
        }

        texture.Apply();
        return texture;
    }

    Color CalculateColor(int x, int y)
    {
        // The float cast is needed, because integer division would make x / width zero for every x
        // below width. At the defaults, x = 128 gives 128 / 256 * 20 = 10, plus offsetX.
        float xCoord = (float)x / width * scale + offsetX;
        float yCoord = (float)y / height * scale + offsetY;
        float sample = Mathf.PerlinNoise(xCoord, yCoord);
        return new Color(sample, sample, sample);
    }
}
