/*
 * Singleton that spawns buildings and their platforms ahead of the current platform.
 * InstantiateBuilding, called on a platform's second collision, enables spawning, though the first
 * call only clears firstTime. Update then spawns one random building per frame and asks
 * PlatformInitiator for a matching platform, until the set counter reaches zero.
 */
using UnityEngine;

public class BuildingController : MonoBehaviour {
    public static BuildingController instance;
    public GameObject[] buildingPrefab;
    float randomCoordinate;
    float midPointOfScreen;
    float currentB2Position;
    public bool instantiateBuilding = true;
    bool currentB2PositionUpdated = true;

    public bool onDraw = true;
    float newMidPoint;
    public bool firstTime ;
    int firt5BuildinsAndPlatforms = 5;
    public float nextMidPointCalculaator;
    public int noOfBuildingPlatformSetTobeIniiated;
    private void Awake() {
        if (instance == null)
        {
            instance = this;
        }
        // Half the screen width in world units, minus 195; newMidPoint adds it back to give the
        // first spawn range's upper bound.
        midPointOfScreen = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, 0, 0)).x - 195f;
        print("midPointOfScreen " + midPointOfScreen);
        float fullScreenWidth = 2 * midPointOfScreen;
        print("fullScreenWidth " + fullScreenWidth);
        newMidPoint = midPointOfScreen + 195f;
    }
    public void InstantiateBuilding(bool value) {
        print("initiate building was called");
        if (firstTime) {
            firstTime = false;
            return;
        }

        instantiateBuilding = value;
        // Example: with the platform at 100 and midPointOfScreen at 300, this gives 345, so
        // buildings spawn between x 250 and 345.
        newMidPoint = currentB2Position + (midPointOfScreen - 55f);
        onDraw = true;
    }
    private void OnDrawGizmos() {
        Gizmos.color = Color.blue;
        Gizmos.DrawLine(new Vector3(0, 500 / 2, 0), new Vector3(10000f , 500 / 2, 0));

        Gizmos.color = Color.blue;
        Gizmos.DrawLine(new Vector3(555f , 500/2, 0), new Vector3(555f, -250f, 0));
    }
    public void SetB2Position(float value) {
        currentB2Position = value;
    }
    float GenerateCordinatesForBuilding() {
        randomCoordinate = Random.Range(currentB2Position + 150f, newMidPoint );
        print(currentB2Position + " and " + newMidPoint);
        return randomCoordinate;
    }
    void Update () {
        if (instantiateBuilding && !firstTime) {
            // With one set left, this refreshes newMidPoint before the last spawn; the flag turns
            // off once the count reaches zero.
            if(noOfBuildingPlatformSetTobeIniiated == 1) {
                InstantiateBuilding(true);
            }

            int random = Random.Range(0, 3);
            Instantiate(buildingPrefab[random], new Vector3(GenerateCordinatesForBuilding(), 77f, 1), transform.rotation);
            PlatformInitiator.instance.SetTheDistanceBWLastPlatformAndBuilding(SendDistance());
            PlatformInitiator.instance.InitiatePlatform(true);
            noOfBuildingPlatformSetTobeIniiated--;
            if(noOfBuildingPlatformSetTobeIniiated <= 0)
            instantiateBuilding = false;

        }
	}
    public float SendDistance() {
        return randomCoordinate - currentB2Position;
    }
}
