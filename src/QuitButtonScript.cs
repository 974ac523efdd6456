/*
 * Exposes Quit, which closes the running application through Application.Quit.
 */
using UnityEngine;

public class QuitButtonScript : MonoBehaviour
{
    public void Quit()
    {
        Application.Quit();
    }
}
