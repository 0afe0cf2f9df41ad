/*
 * Enabling shows only the first entry of Gobjects plus JetGui; disabling hides every non-null
 * entry of Gobjects but leaves JetGui as it is.
 */
using UnityEngine;

public class EnableDisable : MonoBehaviour
{
    public GameObject[] Gobjects;
    public GameObject JetGui;


    void OnEnable()
    {
        if (Gobjects.Length > 0)
        {
			Gobjects [0].SetActive (true);



        }

        if (JetGui)
            JetGui.SetActive(true);

    }

    void OnDisable()
    {

        if (Gobjects.Length > 0)
        {

            foreach (GameObject Gob in Gobjects)
            {
                if (Gob)
                    Gob.SetActive(false);
            }
        }

    }


}
