using UnityEngine;

/// <summary>
/// Sits on a group of coins, whose child objects are the coins, and lays them out in a shape.
/// </summary>
public class CoinPatternGenerator : MonoBehaviour
{
    const float coinSpacing = 2.0f;
    const float coinSideStep = 1.0f;

    public GameObject[] Coins()
    {
        var coins = new GameObject[transform.childCount];
        for(var i = 0; i < coins.Length; i++)
        {
            coins[i] = transform.GetChild(i).gameObject;
        }
        return coins;
    }

    /// <summary>
    /// Picks a straight line along z, a diagonal or a zigzag at random, and shows every coin again,
    /// collected or not.
    /// </summary>
    public void GenerateRandomPattern()
    {
        var coins = Coins();
        var pattern = Random.Range(0, 3);
        for(var i = 0; i < coins.Length; i++)
        {
            var x = 0.0f;
            if(pattern == 1)
            {
                x = i * coinSideStep;
            }
            else if(pattern == 2)
            {
                x = (i % 2) * coinSideStep;
            }
            coins[i].transform.localPosition = new Vector3(x, 0.0f, i * coinSpacing);
            coins[i].SetActive(true);
        }
    }
}
