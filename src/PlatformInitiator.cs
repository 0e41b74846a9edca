/*
 * Spawns the next platform ahead of the last building. InitiatePlatform picks one of six random
 * layouts, kept as a single true system_ flag, and arms initiatePlatform; the next Update
 * instantiates a prefab at GenerateCordinates and disarms it. The x coordinate is the last
 * building position plus the configured gap, and the layout decides the height and whether the
 * fixed or a random size-variant prefab is used.
 */
using UnityEngine;

public class PlatformInitiator : MonoBehaviour {

    public static PlatformInitiator instance = null;
    public GameObject b2Prefab;
    public GameObject[] b2SizeVariationPrefab;
    float lastBuildingPosition;
    bool istTime = true;
    public bool initiatePlatform = false;
    public float distanceBWLastPlatformAndBuilding;
    public bool system_0 = false;
    public bool system_1 = false;
    public bool system_2 = false;
    public bool system_3 = false;
    public bool system_4 = false;
    public bool system_5 = false;


    public void SetTheDistanceBWLastPlatformAndBuilding(float value)
    {
        distanceBWLastPlatformAndBuilding = value;
    }

    void GenerateARandomNoForSystem()
    {

        // The integer overload excludes the upper bound, so system is 0 to 5.
        int system = Random.Range(0, 6);

        // On the first call a roll of 0 becomes 1, so the first platform never uses layout 0;
        // later calls accept any of the six.
        if(istTime && system == 0)
        {
            system = 1;
        }
        istTime = false;
        // Each case sets every flag, so exactly one system_ flag is true afterwards.
        switch (system)
        {
            case 0:
                system_0 = true;
                system_1 = false;
                system_2 = false;
                system_3 = false;
                system_4 = false;
                system_5 = false;
                break;
            case 1:
                system_0 = false;
                system_1 = true;
                system_2 = false;
                system_3 = false;
                system_4 = false;
                system_5 = false;
                break;
            case 2:
                system_0 = false;
                system_1 = false;
                system_2 = true;
                system_3 = false;
                system_4 = false;
                system_5 = false;
                break;
            case 3:
                system_0 = false;
                system_1 = false;
                system_2 = false;
                system_3 = true;
                system_4 = false;
                system_5 = false;
                break;
            case 4:
                system_0 = false;
                system_1 = false;
                system_2 = false;
                system_3 = false;
                system_4 = true;
                system_5 = false;
                break;
            case 5:
                system_0 = false;
                system_1 = false;
                system_2 = false;
                system_3 = false;
                system_4 = false;
                system_5 = true;
                break;



        }

       
    }

    public void InitiatePlatform(bool value)
    {
        GenerateARandomNoForSystem();
        initiatePlatform = value;
    }

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
    }

   

    public void SetBuildingPosition(float value)
    {
        lastBuildingPosition = value;
    }

    public Vector3 GenerateCordinates()
    {

        if (system_0)
        {

            print("system 0 true");
            // Example: lastBuildingPosition 300 and a gap of 150 give x 450; layouts 0 and 5 keep
            // y at 0, 1 and 3 pick y in −250 to −20, 2 and 4 pick y in 20 to 140, and z stays 1.
            return new Vector3((lastBuildingPosition + distanceBWLastPlatformAndBuilding), 0, 1);
        }
        else if (system_1)
        {
            print("system 1 true");
            return new Vector3((lastBuildingPosition + distanceBWLastPlatformAndBuilding), Random.Range(-250f,-20f), 1);
        }
        else if (system_2)
        {
            print("system 2 true");
            return new Vector3((lastBuildingPosition + distanceBWLastPlatformAndBuilding), Random.Range(20f, 140f), 1);
        }
        else if (system_3)
        {
            print("system 3 true");
            return new Vector3((lastBuildingPosition + distanceBWLastPlatformAndBuilding), Random.Range(-250f, -20f), 1);
        }
        else if (system_4)
        {
            print("system 4 true");
            return new Vector3((lastBuildingPosition + distanceBWLastPlatformAndBuilding), Random.Range(20f, 140f), 1);
        }
        else if (system_5)
        {
            print("system 5 true");
            return new Vector3((lastBuildingPosition + distanceBWLastPlatformAndBuilding), 0, 1);
        }

        // Reached only before the first InitiatePlatform call, when no flag is set yet.
        print("nothing true");
        return new Vector3(0, 0, 1);
        
    }

    // Update is called once per frame
    void Update()
    {
        if (initiatePlatform)
        {


            // Layouts 0–2 use b2Prefab and 3–5 a random b2SizeVariationPrefab entry; with one flag
            // set, at most one block instantiates per armed frame.
            if (system_0 || system_1 || system_2)
            {
                Instantiate(b2Prefab, GenerateCordinates(), transform.rotation);
                initiatePlatform = false;
            }

            if(system_3 || system_4 || system_5)
            {
                // Integer Random.Range excludes its upper bound, so the index stays within the
                // array; an empty array would throw.
                Instantiate(b2SizeVariationPrefab[Random.Range(0,b2SizeVariationPrefab.Length)], GenerateCordinates(), transform.rotation);
                initiatePlatform = false;
            }

        }
    }
}
