/*
 * Rolls two dice from a prefab at DiceSpawnPoint and reads their faces once they settle. RollDice
 * creates new dice only after DestroyDice has removed the old ones, then activates them with
 * impulse force and torque, switches to the dice camera and sets the named Player's diceRolled.
 * LateUpdate copies the face values each frame while both dice exist and none is rolling.
 * DiceValues and GetValues return the last values read. The dice list is static, so every DiceRoll
 * instance shares it.
 */
using UnityEngine;
using System.Collections.Generic;

public class DiceRoll : MonoBehaviour
{
    public float rollSpeed = 0.25f;
    public GameObject die;
    public bool roll;
    private GameObject diceSpawnPoint;
    private int dieOneValue;
    private int dieTwoValue;
    private bool diceDestroyed;
    private float forceDelta;
    /// <summary>
    /// Static and shared; Start clears it.
    /// </summary>
    static List<GameObject> dice = new List<GameObject>(2);

    // Use this for initialization
    void Start()
    {
        // Sets global gravity for every rigidbody; Die_d6.Start sets the same value.
        Physics.gravity = new Vector3(0.0f, -0.981f, 0.0f);
        dieOneValue = 0;
        dieTwoValue = 0;
        diceSpawnPoint = GameObject.Find("DiceSpawnPoint");
        dice.Clear();
        // Starting as true lets the first RollDice create dice.
        diceDestroyed = true;
        forceDelta = 0.1f;
    }

    public void RollDice(string pName)
    {
        if (die != null && diceSpawnPoint != null && diceDestroyed)
        {
            for (int i = 0; i < 2; i++)
            {
                GameObject newDie = (GameObject)Instantiate(die, diceSpawnPoint.transform.position, Quaternion.identity);
                newDie.name = "d6";
                // Dice stay inactive until the launch step below.
                newDie.SetActive(false);
                newDie.transform.Rotate(new Vector3(Random.value * 360, Random.value * 360, Random.value * 360));
                newDie.rigidbody.AddRelativeForce(Vector3.forward * 20000);
                dice.Add(newDie);

            }
            roll = true;
            diceDestroyed = false;
        }
        // The launch step runs in the same call, right after the dice are created.
        if (roll && dice.Count == 2)
        {
            for (int i = 0; i < 2; i++)
            {
                dice[i].SetActive(true);
                dice[i].rigidbody.AddForce(forceDelta * Force(), ForceMode.Impulse);
                dice[i].rigidbody.AddTorque(Torque(dice[i].transform), ForceMode.Impulse);
            }

            roll = false;
            GameObject.Find("Cameras").GetComponent<CameraManager>().ActivateCamera("dice", this.transform, false);
            // The player's GameObject must be named pName.
            GameObject.Find(pName).GetComponent<Player>().diceRolled = true;
        }
    }

    public void DiceValues(out int die1, out int die2)
    {
        die1 = dieOneValue;
        die2 = dieTwoValue;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (dice.Count == 2 && !IsRolling())
        {
            // Values are read again every frame after the dice settle and persist until the next
            // read.
            GetValues();
        }
    }

    // check if the dice are still rolling
    public bool IsRolling()
    {
        int rollingCount = 0;
        for (int i = 0; i < dice.Count; i++)
        {
            // Destroyed dice are skipped.
            if (dice[i] == null)
            {
                continue;
            }
            if (dice[i].GetComponent<Die_d6>().rolling)
            {
                ++rollingCount;
            }
        }
        return rollingCount > 0;
    }

    private void GetValues()
    {
        // A missing die keeps its previous value.
        if (dice[0] != null)
        {
            dieOneValue = dice[0].GetComponent<Die_d6>().value;
        }
        if (dice[1] != null)
        {
            dieTwoValue = dice[1].GetComponent<Die_d6>().value;
        }
    }

    public void GetValues(out int die1, out int die2)
    {
        die1 = dieOneValue;
        die2 = dieTwoValue;
    }

    public void DestroyDice()
    {
        for (int i = 0; i < dice.Count; i++)
        {
            Destroy(dice[i]);
        }
        dice.Clear();
        diceDestroyed = true;
    }

    /// <summary>
    /// Returns true from creation until DestroyDice clears the list.
    /// </summary>
    public bool AreDiceAlive()
    {
        if (dice.Count == 0)
        {
            return false;
        }
        return true;
    }

    Vector3 Force()
    {
        Vector3 under = new Vector3(2.0f + Random.value * 7.0f, 0.5f + Random.value * 4.0f, -2.0f - Random.value * 3.0f);

        // Lerp with t = 1 returns under itself, scaled to length 3–5 and negated.
        Vector3 tmp = Vector3.Lerp(diceSpawnPoint.transform.position, under, 1).normalized * (-3.0f - Random.value * 2.0f);
        // The integer Random.Range excludes its maximum and returns -1 or 0, so each horizontal
        // component is either flipped or removed.
        tmp.x *= Random.Range(-1, 1);
        tmp.z *= Random.Range(-1, 1);
        return tmp;
    }

    Vector3 Torque(Transform local)
    {
        // Each torque axis lies between -5 × scale magnitude and 0.
        return new Vector3(-5.0f * Random.value * local.localScale.magnitude, -5.0f * Random.value * local.localScale.magnitude, -5.0f * Random.value * local.localScale.magnitude);
    }
}
