/*
 * Loads build index 1 asynchronously after a one-second wait; Start overwrites any sceneID set in
 * the inspector. The coroutine yields once per frame until the load is done.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{

    public int sceneID;

    void Start()
    {
        sceneID = 1;
        StartCoroutine(AcyncLoad());
    }
    IEnumerator AcyncLoad()
    {
        yield return new WaitForSeconds(1);
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneID);
        while (!operation.isDone)
        {
            yield return null;
        }
    }
   
}
