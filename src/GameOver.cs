/*
 * When spawned, this marks the game as over, shows the GameOver-tagged text and destroys every
 * object carrying DestroyMe. After TimeOut seconds it removes itself and sends ShowMenu to the
 * Menu-tagged object.
 */
using UnityEngine;

public class GameOver : MonoBehaviour
{
    private GameObject GameOverText;
    private GameObject Menu;

    private GameManager m_GameManager;


    public float TimeOut = 4f;


    void Start()
    {

        Menu = GameObject.FindGameObjectWithTag("Menu");

        GameOverText = GameObject.FindGameObjectWithTag("GameOver");

        m_GameManager = FindObjectOfType(typeof(GameManager)) as GameManager;

        m_GameManager.isGameOver = true;
        GameOverText.SetActive(true);


        DestroyMe[] array = FindObjectsOfType(typeof(DestroyMe)) as DestroyMe[];

        foreach (DestroyMe destroyMe in array)
        {
            Destroy(destroyMe.gameObject);
        }

        Invoke("Kill", TimeOut);
    }


    void Kill()
    {
        // Destroy takes effect at the end of the frame, so the message below is still sent.
        Destroy(gameObject);
        Menu.SendMessage("ShowMenu");
    }

}
