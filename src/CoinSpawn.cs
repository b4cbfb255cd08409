using UnityEngine;

public class CoinSpawn : MonoBehaviour
{
    //Spawning the coins
    public GameObject[] coins;
    public Transform spawnpoint;
    private GameObject go;
    private int randomNo;
    // Start is called before the first frame update
    void Start()
    {

        // Range with int arguments excludes the upper bound, so any entry in coins can be picked.
        randomNo = UnityEngine.Random.Range(0, coins.Length);
        go = Instantiate(coins[randomNo], spawnpoint.position, Quaternion.identity);
        go.transform.parent = gameObject.transform;

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
