/*
 * Shows a random selection from showItem each time the object is enabled. OnEnable sets resd, the
 * next Update hides every item and sets Randoms, and the Update after that activates temp randomly
 * chosen items. Picks can repeat, so fewer than temp distinct items may appear.
 */
using UnityEngine;

public class RandomItems : MonoBehaviour 
{
    public GameObject[] showItem;
    public  bool Randoms;
    public int temp;
    public int number;
    public bool resd;
	void Start () 
    {
	
	}


    public void OnEnable()
    {
        Debug.Log("看似很低速复苏的");
        resd = true;
    }

    public void OnDisable()
    {

    }


	// Update is called once per frame
	void Update () 
    {

        if (Randoms)
        {
            for (int i = 0; i < temp; i++)
            {
                number = Random.Range(0, showItem.Length);
                showItem[number].SetActive(true);
                if (i == temp - 1)
                    Randoms = false;
            }
            
        }

        if (resd)
            rest();
	}

    private void rest()
    {
        for (int i= 0; i < showItem.Length; i++)
        {
            showItem[i].SetActive(false);
            if (i == showItem.Length - 1)
            {
                resd = false;
                Randoms = true;
            }
               
        }
    }
}
